using System;

namespace LANNEZO.Core
{
	/// <summary>
	/// A task in three steps: OnPreExecute, DoInBackground, OnPostExecute. Execute runs them in
	/// order and hands OnPostExecute's result to the callback.
	/// </summary>
	public abstract class AbstractVFAsyncTask : IVFDao
	{
		protected AbstractVFAsyncTask()
		{
		}

		protected virtual void OnPreExecute()
		{
		}

		protected abstract void DoInBackground();

		protected abstract Boolean OnPostExecute();

		public virtual void Execute(Action<bool> param = null)
		{
			OnPreExecute();
			DoInBackground();
			var result = OnPostExecute();
			if (param != null) {
				param(result);
			}
		}
	}
}
