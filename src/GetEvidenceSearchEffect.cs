/*
 * Plays the popup for a gained piece of evidence. An icon frame eases from StartY to y = 0 while
 * growing and fading in, a tape strip is revealed across it, it holds, then it slides back and
 * fades out. Create builds one panel whose first child depends on Type: the frame at once, or a
 * camera icon (tap, then a white flash) or a save button, each of which builds the frame when it
 * goes away. All stages share CurrentStatus and Timer. The panel is destroyed once CurrentStatus
 * reaches Destroy, and then runs the callback and the tutorial steps.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public class GetEvidenceSearchEffect : ISearchEffect
{
	private const float WaitTime = 1f;
	private const float DestinationTime = 0.4f;
	private const int Height = 305;
	private const int Width = 305;
	private const float TargetY = 0f;
	/// <summary>
	/// The frame's start height in Open and its end height in Close.
	/// </summary>
	private static readonly float StartY = ScreenUtil.BodyAreaBottom - ScreenUtil.FooterHeight / 2f;
	/// <summary>
	/// Close moves at this fixed rate, so the trip from 0 back to StartY takes 0.4 s, the same
	/// length as the Open ease; e.g. StartY = -500 gives 1250 units per second.
	/// </summary>
	private readonly float Speed = (0f - StartY) / 0.4f;
	private static readonly IVFTexture Flash = new FlashTexture();
	/// <summary>
	/// Stage of the whole popup. The builders' update and click handlers read or write it, and the
	/// panel and button destroy checks are keyed on it.
	/// </summary>
	private Status CurrentStatus;
	/// <summary>
	/// Seconds since the current phase began. It is reset when the frame is built and whenever
	/// Close starts, and each Update turns it into progressRate as Timer / 0.4.
	/// </summary>
	private float Timer;

	public int EvidenceId { get; set; }

	public IVFTexture IconTexture { get; set; }

	public bool IsTapClose { get; set; }

	public bool IsScreenShot { get; set; }

	public Scene.Name? CallerScene { get; set; }

	public GetEvidenceType Type { get; set; }

	public bool IsMaskDestroy => false;

	public void Create(Action callback)
	{
		CreatePanelBuilder(callback).Create();
	}

	private IVFGameObjectBuilder CreatePanelBuilder(Action callback)
	{
		CurrentStatus = Status.Open;
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder((IVFComponent)null);
		vFPanelBuilder.NameAndDepth = PanelDepth.GetEvidencePopup;
		// Only the frame's Close phase sets Destroy. The camera and save stages never set it, so
		// the panel stays open through them.
		vFPanelBuilder.IsDestroy += () => CurrentStatus == Status.Destroy;
		vFPanelBuilder.AfterDestroy += delegate
		{
			// An evidence id of 0 or below skips the gain-state update. The callback runs before
			// the tutorial steps are advanced.
			if (EvidenceId > 0)
			{
				EvidenceBarBuildHelper.UpdateGainState(EvidenceId);
			}
			if (callback != null)
			{
				callback();
			}
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
			{
				StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00Popup4);
			}
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
			{
				StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02Arrow3);
			}
		};
		// The status chosen here keeps the frame-driven stages idle until the camera icon or save
		// button is tapped and the frame is built.
		switch (Type)
		{
		case GetEvidenceType.Nothing:
			CurrentStatus = Status.Open;
			vFPanelBuilder.Children.Add(CreateGetEvidenceBuilder());
			break;
		case GetEvidenceType.ScreenShot:
			CurrentStatus = Status.ScreenShot;
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD11)
			{
				StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD11Popup1);
			}
			vFPanelBuilder.Children.Add(CreateCameraIconBuilder());
			break;
		case GetEvidenceType.SaveImage:
			CurrentStatus = Status.SaveImage;
			vFPanelBuilder.Children.Add(CreateSaveButtonBuilder());
			break;
		}
		return vFPanelBuilder;
	}

	private IVFGameObjectBuilder CreateGetEvidenceBuilder()
	{
		// One shared object: UpdatePosition changes it in place and returns it each frame.
		VFPosition position = new VFPosition(0f, StartY, 0f);
		float waitTime = 0f;
		GameObject frame = null;
		UITexture uiTexture = null;
		Timer = 0f;
		float progressRate = 0f;
		float distanceY = 0f - StartY;
		// Captures the created object so the update delegates can read its scale and set its
		// alpha.
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
		{
			frame = gameObject;
			uiTexture = gameObject.GetComponent<UITexture>();
		});
		// Starts at scale 0; the Open branch of UpdateScale grows it with progressRate.
		vFGameObjectBuilder.LocalScale = Vector3.zero;
		vFGameObjectBuilder.NameAndDepth = Depth.Frame;
		if (IconTexture != null)
		{
			vFGameObjectBuilder.Texture = IconTexture;
		}
		vFGameObjectBuilder.LocalPosition = position;
		vFGameObjectBuilder.Height = 305;
		vFGameObjectBuilder.Width = 305;
		vFGameObjectBuilder.UpdatePosition += delegate
		{
			switch (CurrentStatus)
			{
			case Status.Open:
				if (progressRate < 1f)
				{
					// Y = StartY + distanceY·(1 − sin((1 − p)·90°)), slow at first and fastest
					// near the end. With StartY = -500: p = 0 gives -500, p = 0.5 gives about
					// -353.6, and p = 1 gives 0.
					position.Y = StartY + (distanceY - distanceY * Mathf.Sin((1f - progressRate) * 90f * ((float)Math.PI / 180f)));
				}
				else
				{
					// Snaps to the target and hands over to the tape, which is built as a child of
					// the frame. From here the tape's update moves the status to Wait.
					position.Y = 0f;
					CurrentStatus = Status.TapeOn;
					CreateGetEvidenceTapeBuilder().Create(frame);
				}
				break;
			case Status.Wait:
				// With tap-to-close the frame stays in Wait until a click. Otherwise it holds for
				// one second, counted from its first frame in Wait.
				if (!IsTapClose)
				{
					if (!(waitTime < 1f))
					{
						// Both are reset so the Close scale and alpha start from full size and
						// full opacity.
						Timer = 0f;
						progressRate = 0f;
						CurrentStatus = Status.Close;
					}
					else
					{
						waitTime += Time.deltaTime;
					}
				}
				break;
			case Status.Close:
				// Linear slide at Speed. The last step snaps to StartY, and Destroy then ends the
				// panel.
				if (position.Y > StartY)
				{
					position.Y -= Time.deltaTime * Speed;
				}
				else
				{
					position.Y = StartY;
					CurrentStatus = Status.Destroy;
				}
				break;
			}
			return position;
		};
		vFGameObjectBuilder.UpdateScale += delegate
		{
			switch (CurrentStatus)
			{
			case Status.Open:
			{
				Vector3 localScale = frame.transform.localScale;
				// Scale is (p, p, 0) until x reaches 1, then it stays at one.
				return (!(localScale.x < 1f)) ? Vector3.one : new Vector3(progressRate, progressRate);
			}
			case Status.TapeOn:
				return Vector3.one;
			case Status.Wait:
				return Vector3.one;
			case Status.Close:
				// Shrinks to 1 − p on x and y; once x is 0 or below it is pinned at zero.
				return (!(frame.transform.localScale.x > 0f)) ? Vector3.zero : (Vector3.one - new Vector3(progressRate, progressRate));
			default:
				return Vector3.zero;
			}
		};
		vFGameObjectBuilder.Update += delegate
		{
			// progressRate is taken before Timer advances, so it lags one frame. At 60 fps it
			// reaches 1 after about 25 frames.
			progressRate = Timer / 0.4f;
			Timer += Time.deltaTime;
		};
		vFGameObjectBuilder.Update += delegate
		{
			switch (CurrentStatus)
			{
			case Status.Open:
				if (uiTexture.alpha < 1f)
				{
					// Fades in with progressRate, in step with the scale.
					uiTexture.alpha = progressRate * 1f;
				}
				else
				{
					uiTexture.alpha = 1f;
				}
				break;
			case Status.TapeOn:
				uiTexture.alpha = 1f;
				break;
			case Status.Wait:
				uiTexture.alpha = 1f;
				break;
			case Status.Close:
				// Fades out over the same 0.4 s as the shrink and slide.
				uiTexture.alpha = 1f - progressRate * 1f;
				break;
			default:
				uiTexture.alpha = 0f;
				break;
			}
		};
		if (IsTapClose)
		{
			// Tap-to-close adds a button the size of the frame over it.
			vFGameObjectBuilder.Children.Add(CreateButtonBuilder());
		}
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder((IVFComponent)null);
		vFButtonBuilder.NameAndDepth = Depth.Button;
		vFButtonBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
		vFButtonBuilder.Height = 305;
		vFButtonBuilder.Width = 305;
		vFButtonBuilder.OnClick += delegate
		{
			// Restarting Timer makes Close begin from progressRate 0 on the next Update. The
			// button responds only in Wait and is removed once Close begins.
			Timer = 0f;
			CurrentStatus = Status.Close;
		};
		vFButtonBuilder.IsDestroy += () => CurrentStatus == Status.Close;
		vFButtonBuilder.IsEnabled += () => CurrentStatus == Status.Wait;
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateGetEvidenceTapeBuilder()
	{
		// Width step per frame in clip units. It grows every frame, so the reveal speeds up.
		float speed = 19f;
		float waitTime = 0f;
		UIPanel uiPanel = null;
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder((IVFComponent)null);
		vFPanelBuilder.NameAndDepth = PanelDepth.GetEvidenceTape;
		vFPanelBuilder.Children.Add(CreateTapeImageBuilder());
		vFPanelBuilder.AddSetting += delegate(GameObject gameObject)
		{
			uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.clipSoftness = Vector2.zero;
			uiPanel.clipping = UIDrawCall.Clipping.SoftClip;
			// The clip region is (centre x, centre y, width, height). Width 0 centred at -152.5,
			// half the 305 frame width, puts the edge at the frame's left side, so nothing shows
			// at first.
			uiPanel.baseClipRegion = new Vector4(-152.5f, 0f, 0f, 80f);
		};
		vFPanelBuilder.Update += delegate
		{
			waitTime += Time.deltaTime;
			// The reveal starts after one second.
			if (!(waitTime < 1f))
			{
				if (uiPanel.baseClipRegion.z >= 299f)
				{
					// Once the region is at least 299 wide, it is pinned to 299 wide and centred
					// at 0.
					uiPanel.baseClipRegion = new Vector4(0f, 0f, 299f, 80f);
				}
				else
				{
					// Setting Wait on each growth step is what starts the frame's hold. So the
					// frame's Wait timer runs while the tape still grows.
					CurrentStatus = Status.Wait;
					// The step grows by 2·e^t; the first step after 1 s is about 19 + 5.44 =
					// 24.44. Moving the centre by half the width gain keeps the left edge at
					// -152.5, so the tape unrolls rightward.
					speed += (float)Math.Exp(waitTime) * 2f;
					uiPanel.baseClipRegion += new Vector4(speed / 2f, 0f, speed, 0f);
				}
			}
		};
		return vFPanelBuilder;
	}

	private IVFGameObjectBuilder CreateTapeImageBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder((IVFComponent)null);
		vFButtonBuilder.NameAndDepth = Depth.Tape;
		vFButtonBuilder.Sprite = GetEvidenceAtlas.Tape;
		vFButtonBuilder.Hover = Color.white;
		vFButtonBuilder.Pressed = Color.white;
		// Tapping the tape also starts Close, but only while in Wait.
		vFButtonBuilder.OnClick += delegate
		{
			Timer = 0f;
			CurrentStatus = Status.Close;
		};
		vFButtonBuilder.IsEnabled += () => CurrentStatus == Status.Wait;
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateCameraIconBuilder()
	{
		UIButton uiButton = null;
		bool isDestroy = false;
		float totalSpriteTime = 1.7f;
		float waitTime = 0f;
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder((IVFComponent)null);
		vFButtonBuilder.NameAndDepth = Depth.CapCameraIcon;
		vFButtonBuilder.LocalPosition = new VFPosition(190f, -290f, 0f);
		vFButtonBuilder.Sprite = GetEvidenceAtlas.CameraIcon;
		vFButtonBuilder.Hover = Color.white;
		vFButtonBuilder.Pressed = Color.white;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			uiButton = gameObject.GetComponent<UIButton>();
			uiButton.pressedSprite = GetEvidenceAtlas.CameraIconPressed.SpriteName;
		};
		// Blink cycle. While the button is held, null is returned. For 0.2 s after each reset null
		// is returned. At 1.7 s the pressed sprite is returned once and the count restarts; at
		// other times the normal sprite is returned.
		vFButtonBuilder.UpdateSprite += delegate
		{
			waitTime += Time.deltaTime;
			if (uiButton.state == UIButtonColor.State.Pressed)
			{
				return null;
			}
			if (waitTime < 0.2f)
			{
				return null;
			}
			if (waitTime >= totalSpriteTime)
			{
				waitTime = 0f;
				return GetEvidenceAtlas.CameraIconPressed;
			}
			return GetEvidenceAtlas.CameraIcon;
		};
		vFButtonBuilder.SE = ResourceSE.GetEvidence;
		vFButtonBuilder.OnClick += delegate
		{
			// The flash is attached to the icon's parent and the icon flags itself for removal;
			// the flash in turn builds the frame.
			CreateCameraFlashBuilder().Create(vFButtonBuilder.Parent);
			isDestroy = true;
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD11)
			{
				StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD11WaitTutorialFinish);
			}
		};
		vFButtonBuilder.IsDestroy = () => isDestroy;
		return vFButtonBuilder;
	}

	private IVFGameObjectBuilder CreateCameraFlashBuilder()
	{
		UITexture texture = null;
		float waitTime = 0f;
		float progressRate = 0f;
		bool isDestroy = false;
		VFPosition vFPosition = new VFPosition(VFPositionType.Center);
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder((IVFComponent)null);
		vFGameObjectBuilder.NameAndDepth = Depth.ShotFlash;
		vFGameObjectBuilder.LocalPosition = vFPosition;
		vFGameObjectBuilder.Texture = Flash;
		vFGameObjectBuilder.Width = VFSettingManager.Config.BaseWidth;
		vFGameObjectBuilder.Height = VFSettingManager.Config.BaseHeight;
		vFGameObjectBuilder.HasBoxCollider = false;
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
		{
			texture = gameObject.GetComponent<UITexture>();
			texture.type = UIBasicSprite.Type.Sliced;
			texture.alpha = 0f;
		};
		// Fades the full-screen white texture from about 1 to 0 over one second, then flags itself
		// for destruction.
		vFGameObjectBuilder.Update += delegate
		{
			if (!(waitTime >= 1f))
			{
				waitTime += Time.deltaTime;
				progressRate = waitTime / 1f;
				texture.alpha = 1f - progressRate;
			}
			else
			{
				isDestroy = true;
			}
		};
		vFGameObjectBuilder.IsDestroy += () => isDestroy;
		// The frame starts from Open under the flash's parent only after the flash is gone.
		vFGameObjectBuilder.AfterDestroy += delegate
		{
			CurrentStatus = Status.Open;
			CreateGetEvidenceBuilder().Create(vFGameObjectBuilder.Parent);
		};
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateSaveButtonBuilder()
	{
		UIButton uiButton = null;
		bool isDestroy = false;
		float totalSpriteTime = 1.7f;
		float waitTime = 0f;
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder((IVFComponent)null);
		vFButtonBuilder.NameAndDepth = Depth.SaveButton;
		vFButtonBuilder.LocalPosition = new VFPosition(193f, -296f, 0f);
		// A null CallerScene or any scene other than StoryChat uses the SNS sprites and SNS
		// tutorial step. The tutorial number is set while the builder is assembled.
		if (CallerScene == Scene.Name.StoryChat)
		{
			vFButtonBuilder.Sprite = GetEvidenceAtlas.ButtonStoryChatSave;
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
			{
				StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02Arrow2);
			}
		}
		else
		{
			vFButtonBuilder.Sprite = GetEvidenceAtlas.ButtonStorySnsSave;
			if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
			{
				StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00SaveImage);
			}
		}
		vFButtonBuilder.Hover = Color.white;
		vFButtonBuilder.Pressed = Color.white;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			uiButton = gameObject.GetComponent<UIButton>();
			if (CallerScene == Scene.Name.StoryChat)
			{
				uiButton.pressedSprite = GetEvidenceAtlas.ButtonStoryChatSavePressed.SpriteName;
			}
			else
			{
				uiButton.pressedSprite = GetEvidenceAtlas.ButtonStorySnsSavePressed.SpriteName;
			}
		};
		// Same blink cycle as the camera icon, with sprites picked by CallerScene.
		vFButtonBuilder.UpdateSprite += delegate
		{
			waitTime += Time.deltaTime;
			if (uiButton.state == UIButtonColor.State.Pressed)
			{
				return null;
			}
			if (waitTime < 0.2f)
			{
				return null;
			}
			if (waitTime >= totalSpriteTime)
			{
				waitTime = 0f;
				return (CallerScene == Scene.Name.StoryChat) ? GetEvidenceAtlas.ButtonStoryChatSavePressed : GetEvidenceAtlas.ButtonStorySnsSavePressed;
			}
			if (CallerScene == Scene.Name.StoryChat)
			{
				return GetEvidenceAtlas.ButtonStoryChatSave;
			}
			return GetEvidenceAtlas.ButtonStorySnsSave;
		};
		vFButtonBuilder.OnClick += delegate
		{
			isDestroy = true;
		};
		vFButtonBuilder.IsDestroy = () => isDestroy;
		// After the tap, advances the matching tutorial step, then builds the frame from Open
		// under the button's parent.
		vFButtonBuilder.AfterDestroy += delegate
		{
			if (CallerScene == Scene.Name.StoryChat)
			{
				if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
				{
					StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02WaitAnimationEvidenceGet);
				}
			}
			else if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
			{
				StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00WaitAnimationEvidenceGet);
			}
			CurrentStatus = Status.Open;
			CreateGetEvidenceBuilder().Create(vFButtonBuilder.Parent);
		};
		return vFButtonBuilder;
	}

	private class FlashTexture : AbstractVFTexture
	{
		protected override string Name => "whiteBG";
	}

	/// <summary>
	/// Stage order: ScreenShot or SaveImage while waiting for a tap, then Open, TapeOn, Wait, Close
	/// and Destroy.
	/// </summary>
	private enum Status
	{
		ScreenShot,
		SaveImage,
		Open,
		TapeOn,
		Wait,
		Close,
		Destroy
	}

	private enum Depth
	{
		CapCameraIcon,
		SaveButton,
		ShotFlash,
		Frame,
		Name,
		Icon,
		Button,
		Tape
	}
}
