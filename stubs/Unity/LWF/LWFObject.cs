// Stand-in for the LWF runtime's LWFObject component: Load always succeeds and draws nothing; each Update runs one
// frame of the animation, so its end is reached on the first frame after loading.
using System;
using UnityEngine;

public class LWFObject : MonoBehaviour
{
	public LWF.LWF lwf;

	public void Load(string path, string texturePrefix = "", string fontPrefix = "", float zOffset = 0f, float zRate = 1f,
		int renderQueueOffset = 0, object camera = null, object texturePath = null, bool autoUpdate = true,
		bool useAdditionalColor = false, object lwfLoadCallback = null, object lwfDestroyCallback = null,
		object lwfDataCallback = null, Func<string, byte[]> lwfDataLoader = null,
		Func<string, Texture> textureLoader = null, Action<Texture> textureUnloader = null)
	{
		lwf = new LWF.LWF();
	}

	public virtual void Update()
	{
		if (lwf != null) lwf.Exec();
	}
}
