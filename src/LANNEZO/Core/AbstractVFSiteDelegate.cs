/*
 * Hooks a site supplies, read through VFSettingManager.Delegate.
 */
using System;

namespace LANNEZO.Core
{
	public abstract class AbstractVFSiteDelegate : IVFSiteDelegate
	{
		public abstract Action SceneInit { get; }
		/// <summary>
		/// The HTTP DAOs treat a null check as passing; returning false stops the DAO without
		/// calling either callback.
		/// </summary>
		public abstract Func<VFJsonDictionary, VFAsyncTaskOperation, Boolean> CheckDictionaryDaoResultCorrect { get; }
		public abstract Func<VFJsonArray, VFAsyncTaskOperation, Boolean> CheckArrayDaoResultCorrect { get; }
		/// <summary>
		/// Used when a DAO has no error delegate of its own; the retry count starts at 0.
		/// </summary>
		public abstract Action<VFAsyncTaskOperation, int, Exception> HandleOperationalAsyncTaskError { get; }
		public abstract Action<Exception> HandleError { get; }
		public abstract Action<Action> OnBackKeyEvent { get; }
	}
}
