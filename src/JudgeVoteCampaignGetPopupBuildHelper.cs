/*
 * Builds a stamp-card popup and then plays a timed sequence on it. Create stores the DTO, builds a
 * panel holding a mask, the stamp board, an effect prefab and a close button, and starts
 * AnimationCoroutine on the scene controller. The coroutine stamps each newly obtained stamp in
 * turn. Per-frame Update delegates on the builders read and write the shared AnimeStatus and
 * balloon flags to open, close and remove balloons. Closing the popup destroys the panel, and the
 * caller's callback runs after that.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class JudgeVoteCampaignGetPopupBuildHelper
{
	public delegate bool DestroyStatus(bool status);

	/// <summary>
	/// Shared animation phase. The coroutine sets OpenAnime and CloseAnime, and the current balloon
	/// root's Update scales from it and writes Idle back when an open finishes.
	/// </summary>
	private enum Status
	{
		Idle,
		OpenAnime,
		CloseAnime,
		FadeoutAnime
	}

	/// <summary>
	/// Members take values 0 to 10 in declared order and are handed to NameAndDepth, so reordering
	/// them changes the value each widget is given.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Icon,
		Label,
		StampBoardStamp,
		OKButton,
		CloseButton,
		Stamp,
		Balloon,
		BalloonIcon,
		BalloonLabel
	}

	private JudgeVoteCampaignDto Dto;

	/// <summary>
	/// Filled in by the board builder's AddSetting callback. The coroutine parents the new stamps,
	/// balloons and highlight under it.
	/// </summary>
	private GameObject StampBoardObject;

	private GameObject StampObject;

	private Status AnimeStatus;

	/// <summary>
	/// Read every frame by the first and third balloon builders; once true, that balloon shrinks to
	/// zero scale.
	/// </summary>
	private bool TalkBalloon1Destroy;

	private bool TalkBalloon3Destroy;

	public void Create(JudgeVoteCampaignDto dto, Action afterClosePopup)
	{
		Dto = dto;
		CreatePanelBuilder(afterClosePopup).Create();
		// The coroutine first reads StampBoardObject only after its opening 2.5-second wait.
		VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
	}

	/// <summary>
	/// Timeline: a 2.5 s wait, then for each obtained stamp a stamp drop, 1 s, balloon open, 2.5 s,
	/// balloon close and 0.5 s. With three obtained stamps that is 2.5 + 3 × 4 = 14.5 s before the
	/// next-stamp hint.
	/// </summary>
	private IEnumerator AnimationCoroutine()
	{
		yield return new WaitForSeconds(2.5f);
		TalkBalloon1Destroy = true;
		int i = 0;
		while (i < Dto.GetStampList.Count)
		{
			// StampIndex is 1-based, so a StampIndex of 3 takes the position and icon from
			// StampList[2].
			int getStampIndex = Dto.GetStampList[i].StampIndex - 1;
			VFPosition stampPosition = Dto.StampList[getStampIndex].StampPosition;
			IVFGameObjectBuilder stampBuilder = CreateAnimationStampBuilder(stampPosition);
			stampBuilder.Create(StampBoardObject);
			yield return new WaitForSeconds(1f);
			AnimeStatus = Status.OpenAnime;
			// Each pass builds a fresh balloon root with its own captured angle and scale. The
			// root opens while AnimeStatus is OpenAnime and marks itself for destruction once the
			// CloseAnime shrink reaches zero.
			CreateTalkBalloon2RootBuilder(Dto.StampList[getStampIndex].StampIcon, Dto.GetStampList[i].StampCaption).Create(StampBoardObject);
			yield return new WaitForSeconds(2.5f);
			AnimeStatus = Status.CloseAnime;
			yield return new WaitForSeconds(0.5f);
			int num = i + 1;
			i = num;
		}
		// A NextStampIndex of zero skips the hint balloon and highlight. Any other value is used
		// as the StampList index without subtracting 1.
		if (Dto.NextStampIndex != 0)
		{
			CreateTalkBalloon3RootBuilder(Dto.StampList[Dto.NextStampIndex].StampIcon, Dto.NextStampCaption).Create(StampBoardObject);
			yield return new WaitForSeconds(1f);
			// The highlight is removed when the lambda reads TalkBalloon3Destroy as true.
			CreateIconHiliteBuilder(() => TalkBalloon3Destroy, Dto.StampList[Dto.NextStampIndex].StampPosition).Create(StampBoardObject);
		}
	}

	private VFPanelBuilder CreatePanelBuilder(Action afterClosePopup)
	{
		// isExist is shared by the close button and IsDestroy. A click sets it false, IsDestroy
		// then reports true so the panel is destroyed, and AfterDestroy calls afterClosePopup.
		bool isExist = true;
		Action close = delegate
		{
			isExist = false;
		};
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.MyPagePopup;
		vFPanelBuilder.Children.Add(CreateMaskBuilder());
		vFPanelBuilder.Children.Add(CreateStampBoardBuilder());
		vFPanelBuilder.Children.Add(CreatePrefabBuilder());
		vFPanelBuilder.Children.Add(CreateCloseButton(close));
		vFPanelBuilder.IsDestroy += () => !isExist;
		vFPanelBuilder.AfterDestroy += delegate
		{
			afterClosePopup();
		};
		// Fade-in: alpha starts at 0 and rises by 0.1 per update while below 1, reaching full
		// opacity after about ten updates.
		float alpha = 0f;
		UIPanel uiPanel = null;
		vFPanelBuilder.AddSetting += delegate(GameObject gameObject)
		{
			uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.alpha = alpha;
		};
		vFPanelBuilder.Update += delegate
		{
			if (alpha < 1f)
			{
				alpha += 0.1f;
				uiPanel.alpha = alpha;
			}
		};
		return vFPanelBuilder;
	}

	private VFGameObjectBuilder CreateMaskBuilder()
	{
		// Covers the whole display so the popup sits over a centred, screen-sized mask.
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center),
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth
		};
	}

	private IVFGameObjectBuilder CreateStampBoardBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.Texture = Dto.GetPopupBackgroundFileName;
		vFGameObjectBuilder.LocalPosition = new VFPosition(0f, 30f, 0f);
		vFGameObjectBuilder.NameAndDepth = Depth.Background;
		UITexture uiTexture = null;
		// The board starts fully transparent. Only the FadeoutAnime branch below changes its alpha
		// afterwards.
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
		{
			StampBoardObject = gameObject;
			uiTexture = StampBoardObject.GetComponent<UITexture>();
			uiTexture.alpha = 0f;
		};
		vFGameObjectBuilder.Animation = new PopupRotateAnimation();
		float alpha = 1f;
		vFGameObjectBuilder.Update += delegate
		{
			switch (AnimeStatus)
			{
			// Lowers alpha by 0.2 per update, from 1 to 0 in five steps; once alpha is no longer
			// above zero the phase returns to Idle. OpenAnime and CloseAnime leave the board
			// untouched.
			case Status.FadeoutAnime:
				if (alpha > 0f)
				{
					alpha -= 0.2f;
					uiTexture.alpha = alpha;
				}
				else
				{
					AnimeStatus = Status.Idle;
				}
				break;
			case Status.Idle:
				break;
			}
		};
		vFGameObjectBuilder.Children.Add(CreateCampaignLimitDateLabelBuilder());
		// Draws every slot's own icon first; stamps added below sit above them at the Stamp depth.
		for (int i = 0; i < Dto.StampList.Count; i++)
		{
			vFGameObjectBuilder.Children.Add(CreateStampBoardStampBuilder(Dto.StampList[i]));
		}
		// Requires at least one GetStampList entry. Slots before the first newly obtained one are
		// drawn already stamped: a first StampIndex of 4 stamps StampList[0] to StampList[2].
		for (int j = 1; j < Dto.GetStampList[0].StampIndex; j++)
		{
			vFGameObjectBuilder.Children.Add(CreateStampBuilder(Dto.StampList[j - 1]));
		}
		vFGameObjectBuilder.Children.Add(CreateTalkBalloon1Builder(new VFPosition(62f, 180f, 0f)));
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateStampBuilder(JudgeVoteCampaignStampDto dto)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = dto.StampPosition;
		vFGameObjectBuilder.Texture = TicketUseBeginnerTexture.GetStamp;
		vFGameObjectBuilder.NameAndDepth = Depth.Stamp;
		vFGameObjectBuilder.Width = 64;
		vFGameObjectBuilder.Height = 66;
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateStampBoardStampBuilder(JudgeVoteCampaignStampDto dto)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = dto.StampPosition;
		vFGameObjectBuilder.Texture = dto.StampIcon;
		vFGameObjectBuilder.NameAndDepth = Depth.StampBoardStamp;
		vFGameObjectBuilder.Width = 64;
		vFGameObjectBuilder.Height = 66;
		return vFGameObjectBuilder;
	}

	/// <summary>
	/// Drops a stamp from five times size. Each update lowers angle by 3 and sets progress =
	/// sin(angle), scale = 5 × progress + 0.8 and alpha = 1.5 − progress. The first frame gives
	/// angle 87, scale ≈ 5.79 and alpha ≈ 0.50. At angle 0 after 30 updates, scale is 0.8; on the
	/// next update it snaps to 1.
	/// </summary>
	private IVFGameObjectBuilder CreateAnimationStampBuilder(VFPosition stampPosition)
	{
		float startScale = 5f;
		float animeSpeed = 3f;
		float angle = 90f;
		float scale = startScale;
		float progress = 1f;
		UITexture stampSprite = null;
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = stampPosition;
		vFGameObjectBuilder.Texture = TicketUseBeginnerTexture.GetStamp;
		vFGameObjectBuilder.NameAndDepth = Depth.Stamp;
		vFGameObjectBuilder.LocalScale = new Vector3(scale, scale, 1f);
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
		{
			StampObject = gameObject;
			stampSprite = StampObject.GetComponent<UITexture>();
			// Hidden until the first Update sets alpha from progress.
			stampSprite.alpha = 0f;
		};
		vFGameObjectBuilder.Update += delegate
		{
			angle -= animeSpeed;
			if (progress > 0f)
			{
				progress = Mathf.Sin(angle * ((float)Math.PI / 180f));
				scale = startScale * progress + 0.8f;
				stampSprite.alpha = 1f - progress + 0.5f;
			}
			else
			{
				scale = 1f;
			}
		};
		// Hands the scale computed in Update to the builder each frame.
		vFGameObjectBuilder.UpdateScale += () => new Vector3(scale, scale);
		return vFGameObjectBuilder;
	}

	private static VFButtonBuilder CreateCloseButton(Action close)
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.CloseButton;
		vFButtonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
		vFButtonBuilder.Position = new VFPosition(5f, -380f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_02;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		vFButtonBuilder.OnClick += delegate
		{
			// Only flips the captured isExist flag; the actual destruction comes from the panel's
			// IsDestroy check.
			close();
		};
		return vFButtonBuilder;
	}

	private static IVFGameObjectBuilder CreatePrefabBuilder()
	{
		VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
		{
			UIPanel component = gameObject.GetComponent<UIPanel>();
			// Gives the effect prefab's own UIPanel depth 92, so its draw order is set apart from
			// the popup panel's depth.
			component.depth = 92;
		});
		LoginBonusEffectPrefab loginBonusEffectPrefab = new LoginBonusEffectPrefab();
		vFPrefabBuilder.Name = "LoginBonusEffect";
		vFPrefabBuilder.Prefab = loginBonusEffectPrefab;
		vFPrefabBuilder.LocalPosition = new VFPosition(0f, 62f, 0f);
		return vFPrefabBuilder;
	}

	/// <summary>
	/// Stays at full size until TalkBalloon1Destroy is set. It then loses 5 degrees per update and
	/// scales by sin(angle), from 90 degrees to zero over 18 updates, then stays at 0.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloon1Builder(VFPosition stampPosition)
	{
		float startScale = 1f;
		float animeSpeed = 5f;
		float angle = 90f;
		float scale = startScale;
		float progress = 1f;
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
		{
			UIWidget component = gameObject.GetComponent<UIWidget>();
			// With a bottom-left pivot, the balloon's bottom-left corner sits on the transform
			// origin, so scaling collapses the balloon toward that corner.
			component.pivot = UIWidget.Pivot.BottomLeft;
		});
		vFGameObjectBuilder.LocalPosition = stampPosition;
		vFGameObjectBuilder.Texture = TicketUseBeginnerTexture.TalkBalloon1;
		vFGameObjectBuilder.NameAndDepth = Depth.Balloon;
		vFGameObjectBuilder.Update += delegate
		{
			if (TalkBalloon1Destroy)
			{
				angle -= animeSpeed;
				if (progress > 0f)
				{
					progress = Mathf.Sin(angle * ((float)Math.PI / 180f));
					scale = startScale * progress;
				}
				else
				{
					scale = 0f;
				}
			}
		};
		vFGameObjectBuilder.UpdateScale += () => new Vector3(scale, scale);
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateTalkBalloon2Builder(VFPosition stampPosition, IVFTexture stampIcon, string stampCaption)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = stampPosition;
		vFGameObjectBuilder.Texture = TicketUseBeginnerTexture.TalkBalloon2;
		vFGameObjectBuilder.NameAndDepth = Depth.Balloon;
		vFGameObjectBuilder.Children.Add(CreateTalkBalloonIconBuilder(stampIcon));
		vFGameObjectBuilder.Children.Add(CreateTalkBalloonLabelBuilder(stampCaption));
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateTalkBalloon3Builder(VFPosition stampPosition, IVFTexture stampIcon, string stampCaption)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = stampPosition;
		vFGameObjectBuilder.Texture = TicketUseBeginnerTexture.TalkBalloon3;
		vFGameObjectBuilder.NameAndDepth = Depth.Balloon;
		vFGameObjectBuilder.Children.Add(CreateTalkBalloonIconBuilder(stampIcon));
		vFGameObjectBuilder.Children.Add(CreateTalkBalloonLabelBuilder(stampCaption));
		return vFGameObjectBuilder;
	}

	/// <summary>
	/// The root is positioned at (-74, 162) and its balloon child at (134, 18) under it, so scaling
	/// the root scales the balloon about the root's origin.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloon2RootBuilder(IVFTexture stampIcon, string stampCaption)
	{
		float startScale = 1f;
		float animeSpeed = 5f;
		float angle = 0f;
		float scale = startScale;
		float progress = 0f;
		bool isExist = true;
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = new VFPosition(-74f, 162f, 0f);
		vFGameObjectBuilder.Name = "Balloon2Root";
		vFGameObjectBuilder.IsDestroy += () => !isExist;
		vFGameObjectBuilder.Update += delegate
		{
			switch (AnimeStatus)
			{
			case Status.OpenAnime:
				// Opening adds 5 degrees per update: after 18 updates angle is 90 and progress is
				// 1. The next update snaps scale to 1 and writes Idle back to the shared status.
				angle += animeSpeed;
				if (progress < 1f)
				{
					progress = Mathf.Sin(angle * ((float)Math.PI / 180f));
					scale = startScale * progress;
					break;
				}
				scale = 1f;
				progress = 1f;
				angle = 90f;
				AnimeStatus = Status.Idle;
				break;
			case Status.Idle:
				break;
			case Status.CloseAnime:
				// Closing mirrors opening from 90 down to 0. Once progress is no longer positive,
				// scale is 0 and isExist false, so IsDestroy removes this root.
				angle -= animeSpeed;
				if (progress > 0f)
				{
					progress = Mathf.Sin(angle * ((float)Math.PI / 180f));
					scale = startScale * progress;
					break;
				}
				scale = 0f;
				isExist = false;
				break;
			}
		};
		vFGameObjectBuilder.UpdateScale += () => new Vector3(scale, scale);
		vFGameObjectBuilder.Children.Add(CreateTalkBalloon2Builder(new VFPosition(134f, 18f, 0f), stampIcon, stampCaption));
		return vFGameObjectBuilder;
	}

	/// <summary>
	/// Appears through AppearScaleAnimation, then holds until TalkBalloon3Destroy is set, after
	/// which it shrinks the same way as the first balloon.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloon3RootBuilder(IVFTexture stampIcon, string stampCaption)
	{
		float startScale = 1f;
		float animeSpeed = 5f;
		float angle = 90f;
		float scale = startScale;
		float progress = 1f;
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = new VFPosition(-74f, 162f, 0f);
		vFGameObjectBuilder.Name = "Balloon3Root";
		vFGameObjectBuilder.Animation = new AppearScaleAnimation();
		vFGameObjectBuilder.Update += delegate
		{
			if (TalkBalloon3Destroy)
			{
				angle -= animeSpeed;
				if (progress > 0f)
				{
					progress = Mathf.Sin(angle * ((float)Math.PI / 180f));
					scale = startScale * progress;
				}
				else
				{
					scale = 0f;
				}
			}
		};
		vFGameObjectBuilder.UpdateScale += () => new Vector3(scale, scale);
		vFGameObjectBuilder.Children.Add(CreateTalkBalloon3Builder(new VFPosition(134f, 18f, 0f), stampIcon, stampCaption));
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateTalkBalloonIconBuilder(IVFTexture icon)
	{
		return new VFGameObjectBuilder
		{
			LocalPosition = new VFPosition(-61f, 1f, 0f),
			Texture = icon,
			NameAndDepth = Depth.BalloonIcon
		};
	}

	private IVFGameObjectBuilder CreateTalkBalloonLabelBuilder(string message)
	{
		// "[b]" is NGUI bold markup, so every caption is drawn bold.
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.BalloonLabel,
			LocalPosition = new VFPosition(45f, 1f, 0f),
			Message = new VFMessage("[b]" + message),
			Width = 200,
			Height = 40,
			Font = ResourceFont.MainFont,
			FontColor = SiteSettings.SiteColorMain,
			FontSize = 18,
			Alignment = NGUIText.Alignment.Center
		};
	}

	/// <summary>
	/// Pulses the highlight's alpha. Angle starts at 15 and gains 3.5 per update, and alpha =
	/// sin(angle), peaking at 1 near 90 degrees. After angle passes 160 (at 162, alpha ≈ 0.31) it
	/// resets to 20, so alpha stays at about 0.3 or higher.
	/// </summary>
	private static IVFGameObjectBuilder CreateIconHiliteBuilder(Func<bool> destroy, VFPosition position)
	{
		float angle = 15f;
		UITexture effectTexture = null;
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.LocalPosition = position;
		vFGameObjectBuilder.Texture = TicketUseBeginnerTexture.IconHilite;
		vFGameObjectBuilder.NameAndDepth = Depth.BalloonIcon;
		vFGameObjectBuilder.Width = 74;
		vFGameObjectBuilder.Height = 70;
		vFGameObjectBuilder.IsDestroy += destroy;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
		{
			effectTexture = gameObject.GetComponent<UITexture>();
			effectTexture.alpha = 1f;
		};
		vFGameObjectBuilder.Update += delegate
		{
			angle += 3.5f;
			effectTexture.alpha = Mathf.Sin(angle * ((float)Math.PI / 180f));
			if (angle > 160f)
			{
				angle = 20f;
			}
		};
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateCampaignLimitDateLabelBuilder()
	{
		// Shows the campaign limit date in white, centred, in up to four lines.
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.Label,
			LocalPosition = new VFPosition(0f, 62f, 0f),
			Message = new VFMessage(Dto.JudgeVoteBonusLimitDate),
			FontSize = 20,
			Width = 400,
			Height = 77,
			MaxLine = 4,
			Alignment = NGUIText.Alignment.Center,
			FontColor = StringUtil.HexToColor("#ffffff")
		};
	}
}
