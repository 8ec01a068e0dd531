using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// HTTP DAO whose reply is a JSON array, checked by the site's CheckArrayDaoResultCorrect.
	/// </summary>
	public abstract class AbstractVFHttpConnectArrayDao<T> : AbstractVFHttpConnectDao<VFJsonArray, T>
	{
		protected AbstractVFHttpConnectArrayDao(Action<T> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
			: base(callback, errorDelegate)
		{
		}

		protected override VFJsonArray Parse(string text)
		{
			return new VFJsonArray(text);
		}

		protected override bool IsResultCorrect(VFJsonArray json, VFAsyncTaskOperation operation)
		{
			var check = VFSettingManager.Delegate.CheckArrayDaoResultCorrect;
			return check == null || check(json, operation);
		}
	}
}
