/*
 * Shows a level-up popup: a full-screen mask, a background texture that plays a rotate animation
 * and carries an OK button, a "Lv." label and a zero-padded level number, plus a level-up effect
 * prefab. Create stores the file name and level before building, since the builders read them; the
 * level and the prefab's OtokoZukanAnimationController are static, so they are shared with any
 * other instance. When the background animation ends, the controller is given the number label and
 * plays its level-up. Pressing OK marks the popup for closing, the panel is destroyed on its next
 * Update, and the close action then runs.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class OtokoZukanLvUpBuildHelper
{
	private enum Depth
	{
		Mask,
		Background,
		LvCount,
		OKButton
	}

	private enum Status
	{
		Idle,
		OpenAnime,
		CloseAnime
	}

	private string BackgroundFileName;

	private bool IsPanelDestroy;

	/// <summary>
	/// Static so the static CreatePrefabBuilder can read it; each Create overwrites it.
	/// </summary>
	private static int AfterLvCount;

	/// <summary>
	/// Set by the prefab's setup and kept from the last popup until the next prefab replaces it.
	/// </summary>
	private static OtokoZukanAnimationController controller;

	private OtokoZukanLvUpBuildHelper.Status AnimeStatus;

	private GameObject UILabelCount;

	public void Create(string popupFileName, int afterLvCount, Action otokoZukanPopupCloseAction)
	{
		this.BackgroundFileName = popupFileName;
		OtokoZukanLvUpBuildHelper.AfterLvCount = afterLvCount;
		this.CreatePanel(otokoZukanPopupCloseAction).Create(null);
	}

	private IVFPanelBuilder CreatePanel(Action otokoZukanPopupCloseAction)
	{
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.OtokoZukanLvUpPopup;
		// Read through a lambda, so setting IsPanelDestroy later is what destroys the panel.
		vFPanelBuilder.IsDestroy = (() => this.IsPanelDestroy);
		vFPanelBuilder.AfterDestroy = delegate
		{
			otokoZukanPopupCloseAction();
		};
		vFPanelBuilder.Children.Add(this.CreateMaskBuilder());
		vFPanelBuilder.Children.Add(this.CreateLvUpPopupBuilder());
		vFPanelBuilder.Children.Add(OtokoZukanLvUpBuildHelper.CreatePrefabBuilder());
		// The panel starts fully opaque.
		float alpha = 1f;
		UIPanel uiPanel = null;
		vFPanelBuilder.AddSetting += delegate(GameObject gameObject)
		{
			uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.alpha = alpha;
		};
		this.AnimeStatus = OtokoZukanLvUpBuildHelper.Status.OpenAnime;
		vFPanelBuilder.Update += delegate
		{
			// Closing waits for the panel's Update after the OK click rather than happening inside
			// the click itself.
			if (this.AnimeStatus == OtokoZukanLvUpBuildHelper.Status.CloseAnime)
			{
				this.IsPanelDestroy = true;
			}
		};
		return vFPanelBuilder;
	}

	private IVFGameObjectBuilder CreateLvUpPopupBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.Texture = new DlTexture(this.BackgroundFileName);
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
		vFGameObjectBuilder.NameAndDepth = OtokoZukanLvUpBuildHelper.Depth.Background;
		vFGameObjectBuilder.Animation = new PopupRotateAnimation();
		vFGameObjectBuilder.OnAnimationEnd = delegate
		{
			// Unity's bool test also fails for a destroyed controller, so a missing effect skips
			// the level-up animation instead of throwing.
			if (OtokoZukanLvUpBuildHelper.controller)
			{
				OtokoZukanLvUpBuildHelper.controller.LvBeforeLabel = this.UILabelCount;
				OtokoZukanLvUpBuildHelper.controller.PlayLevelUp();
			}
		};
		vFGameObjectBuilder.Children.Add(this.CreateOKButtonBuilder());
		vFGameObjectBuilder.Children.Add(this.CreateLvLabelBuilder());
		vFGameObjectBuilder.Children.Add(this.CreateLvCountLabelBuilder());
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateMaskBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = OtokoZukanLvUpBuildHelper.Depth.Mask;
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
		vFGameObjectBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
		vFGameObjectBuilder.Height = ScreenUtil.MaskHeight;
		vFGameObjectBuilder.Width = ScreenUtil.MaskWidth;
		vFGameObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreatePrefabBuilder()
	{
		VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
		{
			UIPanel component = gameObject.GetComponent<UIPanel>();
			component.depth = 89;
			OtokoZukanLvUpBuildHelper.controller = gameObject.GetComponent<OtokoZukanAnimationController>();
			// Padded to three digits: 7 gives 007, 42 gives 042, and 1234 stays 1234.
			OtokoZukanLvUpBuildHelper.controller.AfterText = OtokoZukanLvUpBuildHelper.AfterLvCount.ToString().PadLeft(3, '0');
		});
		vFPrefabBuilder.Name = "OtokoZukanLvUpEffect";
		vFPrefabBuilder.Prefab = new OtokoZukanLvUpEffectPrefab();
		return vFPrefabBuilder;
	}

	private IVFGameObjectBuilder CreateLvLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = OtokoZukanLvUpBuildHelper.Depth.LvCount,
			Message = new VFMessage("Lv."),
			Font = ResourceFont.MainFont,
			FontSize = 60,
			FontColor = Color.white,
			Width = 133,
			Height = 95,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ResizeHeight,
			LocalPosition = new VFPosition(-92f, 11f, 0f)
		};
	}

	private IVFGameObjectBuilder CreateLvCountLabelBuilder()
	{
		// The created label is kept so OnAnimationEnd can hand it to the controller as
		// LvBeforeLabel; the same padding as the controller's AfterText is used for its text.
		return new VFLabelBuilder(delegate(GameObject gameObject)
		{
			this.UILabelCount = gameObject;
		})
		{
			NameAndDepth = OtokoZukanLvUpBuildHelper.Depth.LvCount,
			Message = new VFMessage(OtokoZukanLvUpBuildHelper.AfterLvCount.ToString().PadLeft(3, '0')),
			Font = ResourceFont.MainFont,
			Style = FontStyle.Bold,
			FontSize = 100,
			FontColor = Color.white,
			Width = 265,
			Height = 95,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ResizeHeight,
			LocalPosition = new VFPosition(51f, 31f, 0f)
		};
	}

	private IVFGameObjectBuilder CreateOKButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.Sprite = PopUpAtlas.ButtonPopupOK;
		vFButtonBuilder.LocalPosition = new VFPosition(0f, -142f, 0f);
		vFButtonBuilder.NameAndDepth = OtokoZukanLvUpBuildHelper.Depth.OKButton;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		vFButtonBuilder.OnClick += delegate
		{
			this.AnimeStatus = OtokoZukanLvUpBuildHelper.Status.CloseAnime;
		};
		return vFButtonBuilder;
	}
}
