/*
 * A downloadable resource that carries the version DownloadHelper stores once it has downloaded.
 */
using LANNEZO.Core;

public class DownloadResource : VFResource
{
	public DownloadResource(string name, IVFLocalDirectory localDir, IVFServerDirectory serverDir, int version)
		: base(name, localDir, serverDir)
	{
		Version = version;
	}

	public int Version { get; private set; }
}
