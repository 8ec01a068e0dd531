using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Common flow of the HTTP DAOs. Execute shows the loading indicator (IsShowIndicator), sends
	/// the Cgi through WWW in a coroutine on VFSceneManager.SceneController, waits at most
	/// Config.ConnectTimeout milliseconds, hides the indicator (IsHideIndicator), parses the reply,
	/// lets the site check it, then hands GetResult's value to the callback and true to Execute's
	/// callback. A failure goes to the error delegate (the constructor's, else the site's
	/// HandleOperationalAsyncTaskError) with an operation: Retry sends again with the retry count
	/// one higher, Finish ends with false to Execute's callback, FinishAndMove moves to a scene.
	/// </summary>
	public abstract class AbstractVFHttpConnectDao<TJson, T> : AbstractVFAsyncTask
	{
		private readonly Action<T> Callback;
		private readonly Action<VFAsyncTaskOperation, int, Exception> ErrorDelegate;
		private Action<bool> ExecuteCallback;
		private int RetryCount;

		private string Url;
		private string Request;
		private string Response;
		private TJson Json;
		private Exception CaughtException;

		protected AbstractVFHttpConnectDao(Action<T> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
		{
			Callback = callback;
			ErrorDelegate = errorDelegate;
		}

		protected abstract IVFCgi Cgi { get; }

		protected virtual bool IsShowIndicator {
			get { return true; }
		}

		protected virtual bool IsHideIndicator {
			get { return true; }
		}

		protected abstract T GetResult(TJson json);

		/// <summary>Parses the reply text.</summary>
		protected abstract TJson Parse(string text);

		/// <summary>The site's check of a parsed reply.</summary>
		protected abstract bool IsResultCorrect(TJson json, VFAsyncTaskOperation operation);

		public override void Execute(Action<bool> param = null)
		{
			ExecuteCallback = param;
			RetryCount = 0;
			Run();
		}

		protected override void OnPreExecute()
		{
			if (IsShowIndicator) {
				VFLoadingIndicator.Show();
			}
		}

		private void Run()
		{
			OnPreExecute();
			VFSceneManager.SceneController.StartCoroutine(Connect());
		}

		private IEnumerator Connect()
		{
			IVFCgi cgi = Cgi;
			Url = cgi.Url;
			Response = null;
			CaughtException = null;

			var encoded = new VFJsonDictionary();
			if (cgi.Params != null) {
				foreach (var param in cgi.Params) {
					string value = param.Value == null ? string.Empty : VFJsonDictionary.AsString(param.Value);
					encoded[param.Key] = cgi.EncryptType.Encrypt(value);
				}
			}
			Request = RequestText(encoded);

			WWW www;
			if (cgi.IsPost) {
				var form = new WWWForm();
				foreach (var param in encoded) {
					form.AddField(param.Key, (string)param.Value);
				}
				www = new WWW(Url, form);
			} else {
				www = new WWW(encoded.Count == 0 ? Url : Url + (Url.Contains("?") ? "&" : "?") + Request);
			}

			var stopwatch = Stopwatch.StartNew();
			while (!www.isDone && stopwatch.ElapsedMilliseconds < VFSettingManager.Config.ConnectTimeout) {
				yield return null;
			}

			if (!www.isDone) {
				CaughtException = new VFHttpConnectException("Timeout after " + VFSettingManager.Config.ConnectTimeout + "ms", Url, Request, null);
			} else if (!string.IsNullOrEmpty(www.error)) {
				Response = www.text.Length == 0 ? null : www.text;
				CaughtException = new VFHttpConnectException(www.error, Url, Request, Response);
			} else {
				Response = www.text;
				DoInBackground();
			}
			www.Dispose();

			if (IsHideIndicator) {
				VFLoadingIndicator.Hide();
			}

			var result = OnPostExecute();
			if (result && ExecuteCallback != null) {
				ExecuteCallback(true);
			}
		}

		protected override void DoInBackground()
		{
			try {
				Json = Parse(Response);
			} catch (Exception e) {
				CaughtException = new VFHttpConnectException("Invalid JSON: " + e.Message, Url, Request, Response);
			}
		}

		protected override Boolean OnPostExecute()
		{
			var operation = CreateOperation();
			if (CaughtException != null) {
				HandleError(operation, CaughtException);
				return false;
			}

			if (!IsResultCorrect(Json, operation)) {
				return false;
			}

			T result;
			try {
				result = GetResult(Json);
			} catch (Exception e) {
				HandleError(operation, e);
				return false;
			}

			if (Callback != null) {
				Callback(result);
			}
			return true;
		}

		private void HandleError(VFAsyncTaskOperation operation, Exception e)
		{
			var errorDelegate = ErrorDelegate ?? VFSettingManager.Delegate.HandleOperationalAsyncTaskError;
			errorDelegate(operation, RetryCount, e);
		}

		private VFAsyncTaskOperation CreateOperation()
		{
			var operation = new VFAsyncTaskOperation();
			operation.Retry = () => {
				RetryCount++;
				Run();
			};
			operation.Finish = () => {
				if (ExecuteCallback != null) {
					ExecuteCallback(false);
				}
			};
			operation.FinishAndMove = (scene) => scene.Move();
			return operation;
		}

		private static string RequestText(VFJsonDictionary encoded)
		{
			var sb = new StringBuilder();
			foreach (var param in encoded) {
				if (sb.Length > 0) {
					sb.Append('&');
				}
				sb.Append(Uri.EscapeDataString(param.Key)).Append('=').Append(Uri.EscapeDataString((string)param.Value));
			}
			return sb.ToString();
		}
	}
}
