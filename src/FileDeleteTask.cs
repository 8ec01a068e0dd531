using System;
using LANNEZO.Core;

/// <summary>
/// Deletes one downloaded file. The result is true once the file is gone; the optional callback
/// receives the resource and that result.
/// </summary>
public class FileDeleteTask : AbstractVFAsyncTask
{
	private readonly DeleteResource Resource;
	private readonly Action<DeleteResource, bool> Callback;

	public FileDeleteTask(DeleteResource resource, Action<DeleteResource, bool> callback = null)
	{
		Resource = resource;
		Callback = callback;
	}

	protected override void DoInBackground()
	{
		Resource.Delete();
	}

	protected override bool OnPostExecute()
	{
		bool result = !Resource.IsExist;
		if (Callback != null)
		{
			Callback(Resource, result);
		}
		return result;
	}
}
