using LANNEZO.Core;
using UnityEngine;
using System.IO;

public class ResourceStill : AbstractVFTexture
{
	protected override string Name {
		get
		{
			return _Name;
		}
	}

	private string _Name;

	protected override IVFServerDirectory ServerDir {
		get
		{
			return _ServerDir;
		}
	}

	private IVFServerDirectory _ServerDir;

	public ResourceStill( string name , IVFServerDirectory serverDir )
	{
		this._Name = name;
		this._ServerDir = serverDir;
	}

	private class StillDirectory : AbstractVFLocalDirectory
	{
		#if UNITY_ANDROID
		private const string AppFolder = "brightlane";
		private const string DoubtFolder = "ダウト";
		public StillDirectory () : base ()
		{
		}
		protected override IVFLocalDirectory Parent {
			get {
				return null;
			}
		}
        
		protected override string Name {
			get {
				var path = new AndroidJavaClass("android.os.Environment");
				var storageDir = path.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
				var file = new AndroidJavaObject("java.io.File", storageDir, string.Empty);
				string externalStorageDirectory = file.Call<string>("getPath");
                
				string AddCaptureFilePath = externalStorageDirectory + "/" + AppFolder + "/" + DoubtFolder;

				if (!Directory.Exists(AddCaptureFilePath))
				{
				Directory.CreateDirectory(AddCaptureFilePath);
				}
                
				path.Dispose();
				storageDir.Dispose();
				file.Dispose();

				return AddCaptureFilePath;
			}
		}
		public override bool IsDownload {
			get {
				return true;
			}
		}
		#endif
	}

	protected override IVFLocalDirectory LocalDir 
	{
		get 
		{
			#if UNITY_ANDROID
			if (_LocalDir != null) 
			{
				return _LocalDir;
			}
			
			_LocalDir = new StillDirectory ();
			
			return _LocalDir;
			#else
			return VFResourceDirectory.SpriteStill;
			#endif
		}
	}

	#if UNITY_ANDROID
	//外部ストレージに保存用フォルダを追加
	static IVFLocalDirectory _LocalDir;
	#endif
}
