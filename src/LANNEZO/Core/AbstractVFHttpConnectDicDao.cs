using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// HTTP DAO whose reply is a JSON object, checked by the site's CheckDictionaryDaoResultCorrect.
	/// </summary>
	public abstract class AbstractVFHttpConnectDicDao<T> : AbstractVFHttpConnectDao<VFJsonDictionary, T>
	{
		protected AbstractVFHttpConnectDicDao(Action<T> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
			: base(callback, errorDelegate)
		{
		}

		protected override VFJsonDictionary Parse(string text)
		{
			return new VFJsonDictionary(text);
		}

		protected override bool IsResultCorrect(VFJsonDictionary json, VFAsyncTaskOperation operation)
		{
			var check = VFSettingManager.Delegate.CheckDictionaryDaoResultCorrect;
			return check == null || check(json, operation);
		}
	}
}
