/*
 * Defines a texture resource whose location is always the persistent download directory.
 */
using UnityEngine;
using LANNEZO.Core;

public class DlTexture : VFTexture
{
	public DlTexture(string name) : base(name, VFDownloadDirectory.Persistent, null)
	{
	}
}
