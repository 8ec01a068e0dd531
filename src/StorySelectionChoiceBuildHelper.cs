/*
 * Builds the objects for a story choice screen: a panel with a question bar, a label and an OK
 * button, a drum scroll of choice texts, a room background, a looping animation and a full-screen
 * white flash. The drum writes the picked index into SelectedAnswerIndex. The OK button then plays
 * that choice's sound and switches status to Flash. The flash's Update fades the white layer out
 * and then runs flashEndAction, which swaps in the choice's animation, stops the drum, stores the
 * choice id and continues the story. Create must run before CreateBuilderList, which reads the
 * stored DTOs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class StorySelectionChoiceBuildHelper
{
	private const float WaitTime = 0.3f;

	private readonly IVFTexture Flash = new FlashTexture();

	private StorySelectionDto SelectionDto;
	private IList<StorySelectionChoiceDto> ChoiceDtoList;

	/// <summary>
	/// -1 means nothing is picked yet. The OK button ignores clicks until DrumSelected sets an
	/// index, and flashEndAction uses that index into ChoiceDtoList.
	/// </summary>
	public int SelectedAnswerIndex = -1;
	/// <summary>
	/// Read by the looping animation's IsDestroy hook. It is set true when the flash ends and set
	/// back to false by the follow-up animation's callback.
	/// </summary>
	private bool DestorySwf = false;

	/// <summary>
	/// Values used as NameAndDepth for children: the room layers take the lowest values and the OK
	/// button and flash the highest.
	/// </summary>
	private enum Depth
	{
		RoomBackground = 0,
		RoomBustup = 1,
		ChoiceBackground = 10,
		Choices = 11,
		QuestionBackground = 12,
		ChoiceTextLabel = 13,
		OKButton = 14,
		ShotFlash = 15
	}

	/// <summary>
	/// Idle until an accepted OK click switches it to Flash; flashEndAction returns it to Idle, so
	/// the fade and the story continuation run once per click.
	/// </summary>
	private enum Status
	{
		Idle,
		Flash,
	}
	private StorySelectionChoiceBuildHelper.Status status;

	public StorySelectionChoiceBuildHelper ()
	{
	}

	public IList<IVFGameObjectBuilder> Create (StorySelectionDto dto, IList<StorySelectionChoiceDto>  choiceDtoList)
	{
		SelectionDto = dto;
		ChoiceDtoList = choiceDtoList;

		return CreateBuilderList ();
	}

	public IList<IVFGameObjectBuilder> CreateBuilderList ()
	{
		status = StorySelectionChoiceBuildHelper.Status.Idle;

		// Runs from the flash Update once the fade completes. SelectedAnswerIndex is at least 0
		// here, because only a click with a picked index starts the flash.
		Action flashEndAction = () => {
			status = StorySelectionChoiceBuildHelper.Status.Idle;
			DestorySwf = true;

			//初期Swf破棄
			CreateAfterSwfPanelBuilder().Create();
			//ドラム停止
			UIScrollView view = DrumScrollBuildHelper.scroll.gameObject.GetComponent<UIScrollView>();
			view.enabled = false;

			SessionManager.Story.ChoiceNumber = ChoiceDtoList[SelectedAnswerIndex].StorySelectionChoiceId;
			// The indicator is hidden only for the duration of ContinueStory and shown again right
			// after.
			SessionManager.Story.IsShowIndicator = false;
			StoryManager.ContinueStory ();
			SessionManager.Story.IsShowIndicator = true;
		};

		var list = new List<IVFGameObjectBuilder>();

		list.Add (CreatePanelBuilder ());
		IList<IVFMessage> questions = new List<IVFMessage>();
		foreach ( StorySelectionChoiceDto dto in ChoiceDtoList) {
			questions.Add (dto.ChoiceText);
		}
		// Choice texts go in ChoiceDtoList order, so the index DrumSelected receives maps back to
		// the matching DTO.
		list.Add (DrumScrollBuildHelper.Create (questions, new VFPosition(0, -186, 0) , DrumSelected));

		list.Add (CreateRoomBackgroundBuilder ());
		list.Add (CreateSwfPanelBuilder ());
		list.Add (CreateCameraFlashBuilder(flashEndAction));

		return list;
	}

	private void DrumSelected(int result)
	{
		SelectedAnswerIndex = result;		
	}

	private IVFGameObjectBuilder CreatePanelBuilder ()
	{
		var builder = new VFPanelBuilder ();
		builder.NameAndDepth = PanelDepth.StorySelectionObjects;

		builder.Children.Add (CreateChoiceBackgroundBuilder ());
		builder.Children.Add (CreateChoiceQuestionBackgroundBuilder ());
		builder.Children.Add (CreateChoiceOKButtonBuilder ());
		builder.Children.Add (CreateChoiceQuestionLabelBuilder (SelectionDto.Question));

		return builder;
	}

	private IVFGameObjectBuilder CreateChoiceBackgroundBuilder ()
	{
		var builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = StorySelectionChoiceBuildHelper.Depth.ChoiceBackground;
		builder.Sprite = StorySelectionAtlas.ChoicePanelBackground;
		builder.Position = new VFPosition (0, -192, 0);

		return builder;
	}

	private IVFGameObjectBuilder CreateChoiceQuestionBackgroundBuilder ()
	{
		var builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = StorySelectionChoiceBuildHelper.Depth.QuestionBackground;
		builder.Sprite = StorySelectionAtlas.ChoicePanelQuestionBackground;
		// -175 / 2f is -87.5; the question label uses the same y so its text sits on this bar.
		builder.Position = new VFPosition (0, -175 / 2f, 0);
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = VFSettingManager.Config.BaseWidth;

		return builder;
	}

	private IVFGameObjectBuilder CreateChoiceQuestionLabelBuilder (IVFMessage question)
	{
		var builder = new VFLabelBuilder ();
		builder.NameAndDepth = StorySelectionChoiceBuildHelper.Depth.ChoiceTextLabel;
		builder.Position = new VFPosition	(30, -175 / 2f, 0);
		builder.Message = question;
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 22;
		builder.FontColor = Color.white;

		// Fixed 360x50 box; ShrinkContent scales long questions down to fit inside it.
		builder.Width = 360;
		builder.Height = 50;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ShrinkContent;

		return builder;
	}

	private IVFGameObjectBuilder CreateChoiceOKButtonBuilder ()
	{
		// Captured by both delegates below. The first accepted click clears it, so IsEnabled then
		// reports the button as disabled and a second flash cannot start.
		bool isEnabled = true;

		var builder = new VFButtonBuilder ();
		builder.NameAndDepth = StorySelectionChoiceBuildHelper.Depth.OKButton;

		if (SessionManager.Story.IsDisplayEventSelectionChoice) builder.Sprite = StorySelectionAtlas.EventChoicePanelOKButton;
		else											        builder.Sprite = StorySelectionAtlas.ChoicePanelOKButton;
		// Cleared right after use so the event sprite applies only to this one build.
		SessionManager.Story.IsDisplayEventSelectionChoice = false;

		builder.Position = new VFPosition (0, -299.5f, 0);
		builder.OnClick = builder.OnClick + delegate {
			if(SelectedAnswerIndex > -1)
			{
				IVFResourceSE se = new VFSE(ChoiceDtoList[SelectedAnswerIndex].SeFileName, VFDownloadDirectory.Persistent);
				se.Play ();

				status = StorySelectionChoiceBuildHelper.Status.Flash;
				isEnabled = false;

				//TDチュートリアルはここで案内終了
				if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD07) {
					StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD07WaitTutorialFinish);

					//---Adjust用
					AdjustSettings.TrackEventTutorialEnd();
				}
			}
		};
		builder.IsEnabled = builder.IsEnabled + delegate() {
			return isEnabled;
		};

		return builder;
	}

	private IVFGameObjectBuilder CreateRoomBackgroundBuilder ()
	{
		var builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = StorySelectionChoiceBuildHelper.Depth.RoomBackground;
		builder.Texture = SelectionDto.BgFileName;
		builder.LocalPosition = new VFPosition (0, 0, 0);

		return builder;
	}

	private IVFGameObjectBuilder CreateSwfPanelBuilder ()
	{
		VFLwfBuilder builder = new VFLwfBuilder ();
		builder.NameAndDepth = PanelDepth.StorySelectionSwf;
		builder.Lwf = new VFResourceLwf (SelectionDto.SwfFileName, VFDownloadDirectory.Persistent);
		// Loops until DestorySwf becomes true, which the IsDestroy hook reports.
		builder.IsRepeat = true;
		builder.LocalPosition = new VFPosition (0, 20, 0);
		builder.IsDestroy = builder.IsDestroy + delegate() {
			return DestorySwf;
		};
		return builder;
	}
	private IVFGameObjectBuilder CreateAfterSwfPanelBuilder ()
	{
		VFLwfBuilder builder = new VFLwfBuilder ();
		builder.NameAndDepth = PanelDepth.StorySelectionSwf;
		// Plays the chosen DTO's animation once, in the same panel slot and position as the
		// looping one it replaces.
		builder.Lwf = new VFResourceLwf (ChoiceDtoList[SelectedAnswerIndex].SwfFileName, VFDownloadDirectory.Persistent);
		builder.IsRepeat = false;
		builder.LocalPosition = new VFPosition (0, 20, 0);
		// Resets DestorySwf when this one-shot animation reports back through its callback.
		builder.Callback = builder.Callback + delegate() {
			DestorySwf = false;
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateCameraFlashBuilder (Action flashEndAction)
	{
		UITexture texture = null;
		float waitTime = 0.0f;
		float progressRate = 0.0f;
		VFPosition position = new VFPosition(VFPositionType.Center, null, 0f);

		var builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = PanelDepth.StorySelectionChoiceFlash;
		builder.LocalPosition = position;
		builder.Texture = Flash;
		builder.Width = VFSettingManager.Config.BaseWidth;
		builder.Height = VFSettingManager.Config.BaseHeight;
		builder.HasBoxCollider = false;

		// Takes the created UITexture and hides it, so the white layer stays invisible until the
		// flash starts.
		builder.AddSetting = builder.AddSetting + delegate(GameObject gameObject) {
			texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0f;
		}; 

		builder.Update = builder.Update + delegate() {
			if( status == StorySelectionChoiceBuildHelper.Status.Flash ){
				if( waitTime < WaitTime ){
					waitTime += Time.deltaTime;

					// With 0.1 s frames, waitTime reaches 0.1, 0.2 and 0.3, giving alpha of about
					// 0.67, 0.33 and 0. Once waitTime is no longer below WaitTime, the counters
					// reset and flashEndAction runs.
					progressRate = waitTime / WaitTime;

					texture.alpha = 1.0f - progressRate;
				}else{
					waitTime = 0.0f;
					progressRate = 0.0f;
					flashEndAction();
				}
			}
		};

		return builder;
	}

	/// <summary>
	/// Names the texture used as the full-screen flash layer, sized to the configured base width
	/// and height.
	/// </summary>
	private class FlashTexture : AbstractVFTexture
	{
		protected override string Name {
			get {
				return "whiteBG";
			}
		}
	}
}
