/*
 * Shows a single background panel, plays a bundled opening movie, and moves to the start scene
 * when the movie's completion callback fires.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class MovieScene : AbstractVFScene {
	private class BackGroundTexture : AbstractVFTexture {
		protected override string Name {
			get {
				return "OutsideMask";
			}
		}
	}

	private const string MovieName = "doubt_op_nologo.mp4";
	
	private enum Depth {
		Background,
	}
	
	/// <summary>
	/// One static texture instance shared by every MovieScene, with the Name OutsideMask.
	/// </summary>
	private static readonly IVFTexture BackGround = new BackGroundTexture();

	/// <summary>
	/// Rebuilt on every read: one background panel holding one textured object.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList {
		get {
			IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
			
			panelList.Add(CreateBackgroundPanel());
			
			return panelList;
		}
	}
	
	private IVFPanelBuilder CreateBackgroundPanel() {
		VFPanelBuilder panelBuilder = new VFPanelBuilder();

		panelBuilder.NameAndDepth = PanelDepth.Background;
		
		panelBuilder.Children.Add(CreateBackgroundBuilder());

		return panelBuilder;
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder() {
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();

		goBuilder.NameAndDepth = Depth.Background;
		
		goBuilder.Texture = BackGround;
		
		return goBuilder;
	}

	public override void Init() {

		bool isShowTitle = true;

		// On first run, the flag is cleared so that later launches play the movie with the title
		// shown; this launch plays it with isShowTitle false.
		if(UserPrefs.InitFlag == true) {
			//Push登録の処理を行う遷移前にかきたかったが、権限画面出て、表示がずれてガク死するので、遷移後
			LocalPushHelper.SetInstallAfterPush();
			
			UserPrefs.InitFlag = false;

			isShowTitle = false;
		}

		// The completion callback ignores its bool argument and always moves to the start scene.
		MovieHelper.CreateMovieForLocal(MovieName, isShowTitle,
		delegate(bool dic) {
			Scene.Start.Move();
		});
	}
}
