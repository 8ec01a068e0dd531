/*
 * Create fetches the slots through SaveSlotDao, and its callback clears the shared IsDestroy flag
 * before building and creating the panel. The panel's IsDestroy hook reads that flag, so
 * ClosePanel only sets it and leaves the teardown to the panel builder. The background height and
 * the slot positions both come from the slot count, which keeps the list centred above the story
 * map button.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// セーブスロットの選択。サーバーのスロットを並べ、スロットの開始ボタンでそのストーリーを始める。
/// ストーリーマップボタンでストーリーマップへ、マスクのタップで閉じる。
/// </summary>
public static class SaveSlotBuildHelper
{
	private const float SlotHeight = 90f;

	/// <summary>
	/// One flag for every panel this class builds; a true left over from the last close is cleared
	/// in Create's callback before the next panel is built.
	/// </summary>
	private static bool IsDestroy;

	/// <summary>
	/// Depths of the parts, counted from zero; StoryName also serves as the depth of each slot
	/// container.
	/// </summary>
	private enum Depth
	{
		Mask,
		Background,
		Charm,
		StoryName,
		StartButton,
		StoryMapButton,
	}

	public static void Create()
	{
		new SaveSlotDao(slotList => {
			IsDestroy = false;
			CreatePanel(slotList).Create();
		}).Execute();
	}

	public static void ClosePanel()
	{
		IsDestroy = true;
	}

	private static IVFPanelBuilder CreatePanel(IList<SaveSlotDto> slotList)
	{
		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.CommonPopup;
		panel.Children.Add(new VFButtonBuilder
		{
			NameAndDepth = Depth.Mask,
			Sprite = SaveSlotAtlas.MaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight,
			OnClick = ClosePanel,
		});
		var background = new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Width = 400,
			Height = (int)(SlotHeight * slotList.Count + 160f),
		};
		background.Children.Add(new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Charm,
			Sprite = SaveSlotAtlas.BackgroundCharm,
			LocalPosition = new VFPosition(-146.5f, background.Height / 2f, 0f),
		});
		// Centres the rows: with three slots top is 90*2/2+40 = 130, so the rows sit at 130, 40
		// and -50.
		float top = SlotHeight * (slotList.Count - 1) / 2f + 40f;
		for (int i = 0; i < slotList.Count; i++)
		{
			background.Children.Add(CreateSlotBuilder(slotList[i], i, top - SlotHeight * i));
		}
		// The button sits 50 above the background's bottom edge, so a 430-high background puts it
		// at y = -165.
		background.Children.Add(new VFButtonBuilder
		{
			NameAndDepth = Depth.StoryMapButton,
			Sprite = SaveSlotAtlas.StoryMapButton,
			LocalPosition = new VFPosition(0f, -background.Height / 2f + 50f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = () => {
				// Setting the flag before the scene move lets the panel go away.
				ClosePanel();
				SceneMoveUtil.StoryMapSceneMove();
			},
		});
		panel.Children.Add(background);
		// The lambda reads the static flag each time it is asked, not the value it had at build
		// time.
		panel.IsDestroy += () => IsDestroy;
		return panel;
	}

	private static IVFGameObjectBuilder CreateSlotBuilder(SaveSlotDto dto, int index, float y)
	{
		var slot = new VFGameObjectBuilder();
		slot.Name = "SaveSlot" + index;
		slot.Depth = (int)Depth.StoryName;
		slot.LocalPosition = new VFPosition(0f, y, 0f);
		slot.Children.Add(new VFLabelBuilder
		{
			NameAndDepth = Depth.StoryName,
			Message = new VFMessage(dto.StoryName),
			Font = ResourceFont.MainFont,
			FontSize = 18,
			FontColor = Color.black,
			Width = 340,
			Height = 30,
			LocalPosition = new VFPosition(0f, 20f, 0f),
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ShrinkContent,
		});
		// Each button keeps its own dto, so it starts that slot's story.
		slot.Children.Add(new VFButtonBuilder
		{
			NameAndDepth = Depth.StartButton,
			Sprite = SaveSlotAtlas.StartButton,
			LocalPosition = new VFPosition(0f, -20f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = () => StoryManager.SelectStoryStart(dto.StoryId),
		});
		return slot;
	}
}
