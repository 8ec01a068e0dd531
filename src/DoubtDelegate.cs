/*
 * Supplies the framework's callbacks for scene setup, server result checks, error handling and the
 * back key. Errors are reported through ErrorSendHelper and turned into a popup. The popup is a
 * retry, back-to-top, disk-shortage, data-broken or generic error popup, chosen by the exception
 * type and, for connection errors, the retry count.
 */
using LANNEZO.Core;
using UnityEngine;
using System;
using LANNEZO.Sqlite;

public class DoubtDelegate : AbstractVFSiteDelegate {

	public override Action SceneInit { 
		get { return MaskBuildHelper.Create; } 
	}

	public override Func<VFJsonDictionary, VFAsyncTaskOperation, bool> CheckDictionaryDaoResultCorrect { 
		get { return DaoHelper.CheckCommonData; } 
	}

	public override Func<VFJsonArray, VFAsyncTaskOperation, bool> CheckArrayDaoResultCorrect { 
		// Array results are always accepted; only dictionary results are checked, by
		// DaoHelper.CheckCommonData.
		get { return (jsonArray, operation) => true; } 
	}

	public override Action<VFAsyncTaskOperation, int, Exception> HandleOperationalAsyncTaskError { 
		get { return (operation, retryCount, e) => {
			if (e is VFHttpConnectException) {
				// Retry counts up to 5 send a report and show a retry popup. At retryCount 6 the
				// user gets the back-to-top popup and no report is sent. Null request or response
				// text is reported as NULL.
				if (retryCount <= 5) {
					var hce = (VFHttpConnectException)e;
					ErrorSendHelper.SendErrorMessage(VFStringUtil.ConcatNewLine("URL: ", hce.Url, "RetryCount: ", retryCount, "Message: ", e.Message, "Request: ", hce.Request ?? "NULL", "Response: ", hce.Response ?? "NULL"));
					ErrorPopupBuildHelper.CreateRetryPopup(operation);
				} else {
					ErrorPopupBuildHelper.CreateErrorAndBackToTopPopup(operation);
				}
			} else if(e is VFDiskSpaceShortageException) {
			    ErrorSendHelper.SendErrorMessage("DiskSpaceShortage " + e);
				ErrorPopupBuildHelper.CreateDiskShortagePopup(operation);
			} else {
				ErrorSendHelper.SendErrorMessage("UnexpectedErrorInConnection " + e);
				ErrorPopupBuildHelper.CreateUnexpectedErrorPopup(operation);
			}
		}; }
	}

	public override Action<Exception> HandleError { 
		get { return e => {
			if (e is VFSqliteException) {
				ErrorSendHelper.SendErrorMessage("SqliteBroken " + e);
				ErrorPopupBuildHelper.CreateDataBrokenPopup();
			} else if (e is VFResourceNotFoundException) {
				var rnfe = (VFResourceNotFoundException)e;
				ErrorSendHelper.SendErrorMessage(rnfe.Resource.Path + " is NotFound " + e);
				ErrorPopupBuildHelper.CreateDataBrokenPopup();
			} else {
				Debug.LogException(e);
				ErrorSendHelper.SendErrorMessage("UnexpectedError " + e);
				ErrorPopupBuildHelper.CreateUnexpectedErrorPopup();
			}
		}; }
	}
	
	public override Action<Action> OnBackKeyEvent { 
		get { return closeAction => {
			StoryManager.CheckFastOrAutoForwardAndStop();
			// Delegates run in the order they were added, so the popup's original close action
			// runs first and story forwarding resumes after it. Because closeAction is a local
			// parameter, the caller's own delegate is unchanged.
			closeAction += () => StoryManager.CheckAndContinueForward();
			BackKeyPopupBuildHelper.Create(closeAction);
		}; }
	}
}
