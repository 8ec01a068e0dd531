/*
 * Shows a modal item-get popup: a full-screen mask behind a background texture that holds an icon,
 * a one-line caption and an OK button. Create stores the file names and caption in fields before
 * building, because the child builder methods read those fields while constructing. Pressing OK
 * sets the status to CloseAnime. The panel's per-frame Update then raises IsPanelDestroy, the
 * panel's IsDestroy check returns true, and AfterDestroy runs the caller's close action.
 */
using UnityEngine;
using LANNEZO.Core;
using System;

public class LimitedLoginBonusItemGetPopupBuildHelper
{
	private string GotBonusBackgroundFileName;
	private string GotCoinIconFileName;
	private Status AnimeStatus = Status.Idle;
	private bool IsPanelDestroy = false;
	private string CommentBody;

	//ポップアップを出現させるメソッド
	public void Create(string popupFileName, string iconFileName, string commentBody, Action itemGetPopupCloseAction)
	{
		GotBonusBackgroundFileName = popupFileName;
		GotCoinIconFileName = iconFileName;
		CommentBody = commentBody;
		CreatePanel(itemGetPopupCloseAction).Create();
	}

	/// <summary>
	/// パネル作成
	/// </summary>
	private IVFPanelBuilder CreatePanel(Action itemGetPopupCloseAction)
	{
		var panel = new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.LoginBonusPopup,
			IsDestroy = () => IsPanelDestroy,
			AfterDestroy = () =>
			{
				// The close action runs only after this panel is destroyed. The stamp board's
				// callback, for example, lets the board tear itself down only once this popup is
				// gone.
				itemGetPopupCloseAction();
			},
			Children =
				{
					CreateMaskBuilder(),
					CreateItemGetPopupBuilder(),
				}
		};

		var alpha = 1f;
		UIPanel panelComponent = null;

		// AddSetting receives the realised game object. The panel alpha is set to 1 there, so the
		// popup is fully opaque from its first frame.
		panel.AddSetting += (gameObject) =>
		{
			panelComponent = gameObject.GetComponent<UIPanel>();
			panelComponent.alpha = alpha;
		};
		AnimeStatus = Status.OpenAnime;

		panel.Update += () =>
		{
			// Polled every frame. The OK click only changes the status; the flag that IsDestroy
			// reads is raised here on the next Update.
			if (AnimeStatus == Status.CloseAnime)
			{
				IsPanelDestroy = true;
			}
		};
		return panel;
	}

	/// <summary>
	/// ポップアップの製作
	/// </summary>
	private IVFGameObjectBuilder CreateItemGetPopupBuilder()
	{
		var itemGetPopup = new VFGameObjectBuilder
		{
			Texture = new DlTexture(GotBonusBackgroundFileName),
			LocalPosition = new VFPosition(0, 0, 0),
			NameAndDepth = Depth.Background,
			Animation = new PopupRotateAnimation(),
			Children =
						{
								CreateGetCoinNumberBuilder(),
								CreateGetItemNameLabel(),
								CreateOKButtonBuilder(),
						}
		};

		return itemGetPopup;
	}

	/// <summary>
	/// 取得したコインを貼り付け
	/// </summary>
	private IVFGameObjectBuilder CreateGetCoinNumberBuilder()
	{
		// The icon sits 18 units above the background's center. The caption is at 104 and the OK
		// button at -308, all relative to the background.
		var GetCoinNumberTEXTURE = new VFGameObjectBuilder
		{
			Texture = new DlTexture(GotCoinIconFileName),
			LocalPosition = new VFPosition(0, 18, 0),
			NameAndDepth = Depth.Background,
		};

		return GetCoinNumberTEXTURE;
	}
	/// <summary>
	/// OKボタン作成
	/// </summary>
	private IVFGameObjectBuilder CreateOKButtonBuilder()
	{
		var OKBUTTON = new VFButtonBuilder
		{
			Sprite = PopUpAtlas.ButtonPopupOK,
			LocalPosition = new VFPosition(0, -308, 0),
			NameAndDepth = Depth.OKButton,
		};
		OKBUTTON.AddSetting += (gameObject) =>
		{
			//ボタンエフェクト
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		OKBUTTON.OnClick += () =>
		{
			AnimeStatus = Status.CloseAnime;
		};
		return OKBUTTON;
	}

	/// <summary>
	/// コインのラベルを貼り付け
	/// </summary>
	private VFLabelBuilder CreateGetItemNameLabel()
	{
		// The caption gets NGUI's [b] bold tag and is limited to one line in a 400 by 60 box. The
		// pink vertical gradient and shadow offset are set in AddSetting, directly on the UILabel
		// component.
		var label = new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			LocalPosition = new VFPosition(0, 104, 0),
			Message = new VFMessage("[b]" + CommentBody),
			Height = 60,
			Width = 400,
			Font = ResourceFont.MainFont,
			FontSize = 26,
			MaxLine = 1,
			Effect = UILabel.Effect.Shadow,
			EffectColor = StringUtil.HexToColor("#B3B3B3"),
			FontColor = Color.white,
		};
		label.AddSetting += (gameObject) =>
		{
			var label2 = gameObject.GetComponent<UILabel>();
			label2.applyGradient = true;
			label2.gradientTop = StringUtil.HexToColor("#FF54B3");
			label2.gradientBottom = StringUtil.HexToColor("#E3007E");
			label2.effectDistance = new Vector2(2f, 3.2f);
		};
		return label;
	}
	/// <summary>
	/// 背景を暗くして、他のパネルのボタンを押せないようにする
	/// </summary>
	private IVFGameObjectBuilder CreateMaskBuilder()
	{
		// No texture or sprite is given. The object is only sized to the configured base screen
		// width and height, so it spans the whole layout behind the popup.
		var maskBuilder = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			LocalPosition = new VFPosition(0, 0, 0),
			Height = VFSettingManager.Config.BaseHeight,
			Width = VFSettingManager.Config.BaseWidth,
		};
		return maskBuilder;
	}

	/// <summary>重なり順</summary>
	enum Depth
	{
		/// <summary>Mask</summary>
		Mask,

		/// <summary>Background</summary>
		Background,

		/// <summary>Label</summary>
		Label,

		/// <summary>OKButton</summary>
		OKButton,
	}

	/// <summary>画面状態</summary>
	enum Status
	{
    //アイドル状態
    Idle,
    //開くアニメ状態
    OpenAnime,
    //閉じるアニメ状態
    CloseAnime,
	}
}
