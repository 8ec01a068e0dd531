using System;
using System.Collections;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Downloads one resource from its Url through WWW in a coroutine on
	/// VFSceneManager.SceneController, saves it, and unpacks it with the first type of
	/// Config.DownloadUnzipTypeList that takes it (a zip is unpacked beside itself). FileSize and
	/// ReadSize, then UnzipProgressCount and UnzipTotalCount report progress. A failure goes to the
	/// error delegate (the given one, else the site's HandleOperationalAsyncTaskError): Retry loads
	/// again, Finish ends with false. The file is fetched whole, whether or not isChaptered.
	/// </summary>
	public class VFDownloadDao : AbstractVFAsyncTask
	{
		private readonly IVFResource Resource;
		private readonly Action<IVFResource, bool> Callback;
		private readonly Action<VFAsyncTaskOperation, int, Exception> ErrorDelegate;
		private readonly bool IsShowIndicator;
		private readonly bool IsHideIndicator;
		private Action<bool> ExecuteCallback;
		private int RetryCount;
		private byte[] Bytes;
		private Exception CaughtException;

		public VFDownloadDao(IVFResource resource, Action<IVFResource, bool> callback,
			Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null,
			bool isShowIndicator = false, bool isHideIndicator = false, bool isChaptered = true)
		{
			Resource = resource;
			Callback = callback;
			ErrorDelegate = errorDelegate;
			IsShowIndicator = isShowIndicator;
			IsHideIndicator = isHideIndicator;
		}

		public int FileSize { get; private set; }
		public int ReadSize { get; private set; }
		public int UnzipTotalCount { get; private set; }
		public int UnzipProgressCount { get; private set; }

		public override void Execute(Action<bool> param = null)
		{
			ExecuteCallback = param;
			RetryCount = 0;
			Run();
		}

		private void Run()
		{
			OnPreExecute();
			VFSceneManager.SceneController.StartCoroutine(Download());
		}

		protected override void OnPreExecute()
		{
			CaughtException = null;
			if (IsShowIndicator) {
				VFLoadingIndicator.Show();
			}
		}

		private IEnumerator Download()
		{
			var url = Resource.Url;
			var www = new WWW(url);
			while (!www.isDone) {
				yield return null;
			}
			if (!string.IsNullOrEmpty(www.error)) {
				CaughtException = new VFHttpConnectException(www.error, url, null, www.text);
			} else {
				Bytes = www.bytes;
				DoInBackground();
			}
			www.Dispose();

			if (IsHideIndicator) {
				VFLoadingIndicator.Hide();
			}
			if (OnPostExecute() && ExecuteCallback != null) {
				ExecuteCallback(true);
			}
		}

		/// <summary>Saves and unpacks the downloaded bytes.</summary>
		protected override void DoInBackground()
		{
			try {
				if (!Resource.CanSave(Bytes)) {
					throw new VFDiskSpaceShortageException(Resource, Bytes.Length);
				}
				Resource.Save(Bytes);
				FileSize = Bytes.Length;
				ReadSize = Bytes.Length;
				foreach (var unzipType in VFSettingManager.Config.DownloadUnzipTypeList) {
					if (unzipType.Unzip(Resource, (progress, total) => {
						UnzipProgressCount = progress;
						UnzipTotalCount = total;
					})) {
						break;
					}
				}
			} catch (Exception e) {
				CaughtException = e;
			}
		}

		protected override Boolean OnPostExecute()
		{
			if (CaughtException != null) {
				var operation = new VFAsyncTaskOperation();
				operation.Retry = () => {
					RetryCount++;
					Run();
				};
				operation.Finish = () => Finish(false);
				operation.FinishAndMove = (scene) => scene.Move();
				var errorDelegate = ErrorDelegate ?? VFSettingManager.Delegate.HandleOperationalAsyncTaskError;
				errorDelegate(operation, RetryCount, CaughtException);
				return false;
			}
			if (Callback != null) {
				Callback(Resource, true);
			}
			return true;
		}

		private void Finish(bool result)
		{
			if (Callback != null) {
				Callback(Resource, result);
			}
			if (ExecuteCallback != null) {
				ExecuteCallback(result);
			}
		}
	}
}
