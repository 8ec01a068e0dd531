/*
 * Loads one atlas and exposes four named sprites from it as static read-only fields, resolved once
 * when the class initializes.
 */
using LANNEZO.Core;

public class DoubtPartEndInfoAtlas
{
	public DoubtPartEndInfoAtlas()
	{
	}

	/// <summary>
	/// Static initializers run in textual order, so this atlas must stay above the sprite fields;
	/// moved below them, it would still be null when GetSprite is called.
	/// </summary>
	static LANNEZO.Core.IVFResourceAtlas ResourceAtlas = new LANNEZO.Core.VFAtlas( "ReleaseHurdlePopup", ResourceDirectory.ChapterStartPopupAtlas, null );
	
	/// <summary>
	/// ストーリー途中から開始する	
	/// </summary>
	static public readonly LANNEZO.Core.IVFSprite BackToStoryButton = ResourceAtlas.GetSprite( "button_releasehurdle_back_story.png" );
	/// <summary>
	/// ストーリー最初から開始
	/// </summary>
	static public readonly LANNEZO.Core.IVFSprite StartStoryButton = ResourceAtlas.GetSprite( "button_releasehurdle_start_story.png" );

	/// <summary>
	/// ストーリーマップに戻る
	/// </summary>
	static public readonly LANNEZO.Core.IVFSprite BackToStoryMapButton = ResourceAtlas.GetSprite( "button_releasehurdle_back_storymap.png" );
	
	/// <summary>
	/// ボタンの背景
	/// </summary>
	static public readonly LANNEZO.Core.IVFSprite ButtonBackground = ResourceAtlas.GetSprite( "object_releasehurdle_button_base_slice.png" );
}
