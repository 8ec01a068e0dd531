/*
 * Builds a single popup announcing that an event has ended. An animated downloaded background
 * carries the event's banner, a message with the end date, and a button back to my page. The
 * banner file name and the end date both come from SessionManager.Event. The button clears the
 * event-scene flag, resets two preference stores, and then moves to the my-page scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベント終了画面.
/// </summary>
public class EventFinishScene : AbstractVFScene
{
	/// <summary>
	/// パネルの奥行き値.
	/// </summary>
	private enum Depth
	{
		/// <summary>背景.</summary>
		Background,

		/// <summary>Banner.</summary>
		Banner,

		/// <summary>ラベル.</summary>
		Label,

		/// <summary>ボタン.</summary>
		Button,
	}

	/// <summary>
	/// パネル情報を返す.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			var builders = new List<IVFPanelBuilder>();

            builders.Add(CreatePanelBuilder());

			return builders;
		}
	}

	/// <summary>
	/// パネルビルダーを生成する.
	/// </summary>
	/// <returns>パネルビルダー.</returns>
	private IVFPanelBuilder CreatePanelBuilder()
	{
		var panelBuilder = new VFPanelBuilder();
		// The one panel sits at the PopupControl depth; no header or footer panels are added.
		panelBuilder.NameAndDepth = PanelDepth.PopupControl;

		panelBuilder.Children.Add(CreateBackgroundBuilder());

		return panelBuilder;
	}

	/// <summary>
	/// 背景のビルダーを生成する.
	/// </summary>
	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
		builder.Texture = new DlTexture("bg_event_end_popup.png");
		// PopupAnimation drives how the background and all three of its children appear.
		builder.Animation = new PopupAnimation();
		builder.LocalPosition = new VFPosition(0f, 26f, 0f);

		builder.Children.Add(CreateEventBannarBuilder());
		builder.Children.Add(CreateEventFinishLabelBuilder());
		builder.Children.Add(CreateButtonBuilder());

		return builder;
	}

	/// <summary>
	/// イベントバナーのビルダーを生成する.
	/// </summary>
	private IVFGameObjectBuilder CreateEventBannarBuilder()
	{
		var builder = new VFGameObjectBuilder();
		// The file name embeds CloseEventId. For example, an id of 12 gives
		// "bg_event_end_status_popup_logo_12.png", so each closed event needs its own logo file.
		builder.Texture = new DlTexture("bg_event_end_status_popup_logo_" + SessionManager.Event.CloseEventId + ".png");
        builder.NameAndDepth = Depth.Banner;
		builder.LocalPosition = new VFPosition(0, 223, 0);

		return builder;
	}

	/// <summary>
	/// イベント終了のラベルを生成する.
	/// </summary>
	private IVFGameObjectBuilder CreateEventFinishLabelBuilder()
	{
		var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
		builder.Width = 350;
		builder.Height = 100;
		builder.FontSize = 18;
		builder.LocalPosition = new VFPosition(0f, 40f, 0f);

		// DateTime.Parse uses the current culture and throws if EventEndDate is null or not a
		// recognizable date, which would stop the label from being built.
		var endDate = DateTime.Parse(SessionManager.Event.EventEndDate);
		// The format gives month and day without leading zeros and a 24-hour hour without a
		// leading zero, plus two-digit minutes. The result fills the first placeholder of the
		// EventFinish message.
		builder.Message = new VFMessage(string.Format(Message.EventFinish.Message, endDate.ToString("M月d日 H:mm")));

		return builder;
	}

	/// <summary>
	/// 決定ボタンのビルダーを生成する.
	/// </summary>
	/// <returns>決定ボタンビルダー</returns>
	private IVFGameObjectBuilder CreateButtonBuilder()
	{
		var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
		builder.Texture = new DlTexture("button_popup_mypage_large.png");
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.LocalPosition = new VFPosition(0f, -250f, 0f);
		builder.OnClick += () =>
		{
			// Cleared before the scene move, so the destination sees the event scene as no longer
			// displayed.
			SessionManager.Event.IsEventSceneDisplay = false;

			StorySnsPrefs.ResetPrefs();
			EvidenceBarPrefs.ResetPrefs();

            // マイページ画面への暗転
            SceneMoveUtil.MyPageSceneMoveFromEvent();
		};
		return builder;
	}
}
