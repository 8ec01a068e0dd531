/*
 * Builds a modal popup for one unacquired file entry. Create stores the given DTO in a static
 * field, then builds a panel with two children: a full-screen mask, and a background object. The
 * background holds the icon, number label, rarity stars, two condition labels and the close
 * button. The label and icon builders read that static Dto while the panel is built, so it must be
 * set first. Closing is done through a shared static flag: the close button sets it, the panel's
 * IsDestroy callback reports it, and AfterDestroy clears it.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class EventStorymapUnGainOtokoFilePopup
{
	/// <summary>
	/// These values are passed to NameAndDepth on each child. All four text labels share the same
	/// value, comment.
	/// </summary>
	enum Depth
	{
		Mask,
		[Comment ("背景")]
		PopupBackground,
		[Comment ("閉じるボタン")]
		CloseButton,
		RankIcon,
		UngainOtokoFileIcon,
		StoryIcon,
		comment,
	}

	/// <summary>
	/// Becomes true when the close button is clicked. It goes back to false after destruction, so a
	/// later popup does not start out already marked for removal.
	/// </summary>
	private static bool IsPopupMaskPanelDestroy;

	/// <summary>
	/// Only one popup's data is held at a time; a later Create call replaces it.
	/// </summary>
	private static OtokoFileDto Dto;
	
	public static void Create(OtokoFileDto otokoFileDto)
	{
		// This assignment must come before the builder calls below, because they dereference Dto
		// while building the child tree.
		Dto = otokoFileDto;
		CreatePanelBuilder ().Create ();
	}
	
	private static IVFPanelBuilder CreatePanelBuilder ()
	{
		var panelBuilder = new VFPanelBuilder ();
		panelBuilder.IsDestroy += () => IsPopupMaskPanelDestroy;
		// Without this reset, the flag would stay true after the first close, and the next popup's
		// IsDestroy would report true at once.
		panelBuilder.AfterDestroy += () => IsPopupMaskPanelDestroy = false;
		panelBuilder.NameAndDepth = PanelDepth.EventStorymapUnGainOtokoFilePopup;
		// The mask is added before the background, so the blocking layer exists beneath the popup
		// content.
		panelBuilder.Children.Add (CreateCommonMask ());
		panelBuilder.Children.Add (CreatePopupBackgroundBuilder());
		
		return panelBuilder;
	}
	
	private static IVFGameObjectBuilder CreatePopupBackgroundBuilder ()
	{
		var overlayBuilder = new VFGameObjectBuilder
		{
			Position = new VFPosition(0 , 0, 0),
			Texture  = EventStorymapDetailTexture.UngainOtokofilePopupBackground,
			NameAndDepth = Depth.PopupBackground,
			Children = 
			{
				CreateUnGainOtokoFileIcon(),
				CreateUnGainOtokoFileNoLabel(),  
				CreateUnGainOtokoFileRarityLabel(),
				CreateUnGainOtokoFileGetConditionTitle(),
				CreateUnGainOtokoFileGetConditionCaption(),
				CreateCloseButton (),
			},
			Animation = new PopupAnimation(),
		};
		return overlayBuilder;
	}

	private static VFLabelBuilder CreateUnGainOtokoFileNoLabel()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.comment,
			Message = new VFMessage(Dto.FileNumber.ToString("000")),
			FontSize = 28,
			Width = 100,
			FontColor = Color.black,
			LocalPosition = new VFPosition(86,37,0),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
		};
	}

	private static VFLabelBuilder CreateUnGainOtokoFileRarityLabel()
	{
		StringBuilder sb = new StringBuilder();
		// Appends one star per rarity point: rarity 3 gives "★★★". A rarity of zero or less leaves
		// the label empty.
		for(int i = 0 ; i < Dto.Rarity; ++i)
		{
			sb.Append("★");
		}

		return new VFLabelBuilder
		{
			NameAndDepth = Depth.comment,
			Message = new VFMessage(sb.ToString()),
			FontSize = 22,
			Width = 200,
			FontColor = SiteSettings.SiteColorMain,
			LocalPosition = new VFPosition(160,-3,0),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
		};
	}
	
	private static VFLabelBuilder CreateUnGainOtokoFileGetConditionTitle()
	{
		// The title and the caption share a width of 265 and an x of 39. They sit 27 units apart
		// vertically, at y -95 and y -122.
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.comment,
			Message = Dto.GetConditionTitle,
			FontSize = 16,
			Width = 265,
			LocalPosition = new VFPosition(39, -95, 0),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
			FontColor = SiteSettings.SiteColorMain
		};
	}
	private static VFLabelBuilder CreateUnGainOtokoFileGetConditionCaption()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = Depth.comment,
			Message = Dto.GetConditionCaption,
			FontSize = 16,
			Width = 265,
			FontColor = Color.black,
			LocalPosition = new VFPosition(39, -122, 0),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ClampContent,
		};
	}
	
	//画面をタッチさせないためのマスク
	private static VFGameObjectBuilder CreateCommonMask ()
	{
		return new VFGameObjectBuilder
		{
			Sprite = PopUpAtlas.CommonMaskBackground,
			NameAndDepth = Depth.Mask,
			Position = new VFPosition(0, 0, 0),
			Height = ScreenUtil.MaskHeight,
			Width =  ScreenUtil .MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced,
		};
	}
	
	//-- ボタン --
	//ボタンタップ時の処理
	private static VFButtonBuilder CreateCloseButton ()
	{
		// The click handler only sets the flag. The panel itself is removed through the IsDestroy
		// callback wired up in CreatePanelBuilder.
		var builder = new VFButtonBuilder 
		{ 
			//閉じる背景ボタン
			NameAndDepth = Depth.CloseButton,
			Sprite  = PopUpAtlas.ButtonPopupClose, 
			LocalPosition = new VFPosition (0,-205,0), 
			SE = ResourceSE.SE_02,
		};
		//ポップアップを消す処理が走る
		builder.OnClick += () => IsPopupMaskPanelDestroy = true;
		return builder;
	}
	
	private static VFButtonBuilder CreateUnGainOtokoFileIcon()
	{
		var builder =  new VFButtonBuilder
		{
			NameAndDepth = Depth.UngainOtokoFileIcon,
			LocalPosition = new VFPosition(-101,13,0),
			Texture = new DlTexture("icon_unacquired_otokofile_rarity_"+Dto.Rarity+".png"),
		};
		
		return builder;
	}
}
