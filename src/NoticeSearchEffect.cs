/*
 * Shows a notice bar that slides down, holds for one second, slides back and then runs the
 * callback. The panel's Update moves one VFPosition object through Open, Wait and Close. The
 * background returns that same object as its position each frame. The panel is destroyed at
 * Destroy.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public class NoticeSearchEffect : ISearchEffect
{
	private const float WaitTime = 1f;
	private const float Speed = 80f;
	private const int Height = 50;
	/// <summary>
	/// Counter shared by all notices; each read of ObjectDepth returns it and then increments it,
	/// so each built object gets a depth one above the last.
	/// </summary>
	private static int _ObjectDepth;
	private readonly float StartY = ScreenUtil.BodyAreaTop + 25f;
	/// <summary>
	/// The bar travels from 25 above BodyAreaTop to 23 below it: 48 units at 80 per second, about
	/// 0.6 s each way.
	/// </summary>
	private readonly float TargetY = ScreenUtil.BodyAreaTop - 25f + 2f;

	public IVFSprite Icon { get; set; }

	public IVFMessage Text { get; set; }

	private static int ObjectDepth => _ObjectDepth++;

	public bool IsMaskDestroy => true;

	public void Create(Action callback = null)
	{
		CreateBuilder(callback).Create();
	}

	private IVFGameObjectBuilder CreateBuilder(Action callback)
	{
		// These are locals, so each notice keeps its own animation state.
		Status status = Status.Open;
		float waitTime = 0f;
		VFPosition position = new VFPosition(0f, StartY, 0f);
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder((IVFComponent)null);
		vFPanelBuilder.NameAndDepth = PanelDepth.NoticeBar;
		vFPanelBuilder.Update += delegate
		{
			switch (status)
			{
			case Status.Open:
				if (position.Y > TargetY)
				{
					position.Y -= Time.deltaTime * 80f;
				}
				else
				{
					position.Y = TargetY;
					status = Status.Wait;
				}
				break;
			case Status.Wait:
				if (!(waitTime >= 1f))
				{
					waitTime += Time.deltaTime;
				}
				else
				{
					status = Status.Close;
				}
				break;
			case Status.Close:
				if (position.Y < StartY)
				{
					position.Y += Time.deltaTime * 80f;
				}
				else
				{
					position.Y = StartY;
					status = Status.Destroy;
				}
				break;
			}
		};
		vFPanelBuilder.IsDestroy += () => status == Status.Destroy;
		vFPanelBuilder.AfterDestroy += delegate
		{
			if (callback != null)
			{
				callback();
			}
		};
		vFPanelBuilder.Children.Add(CreateBackgroundBuilder(position));
		return vFPanelBuilder;
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder(VFPosition position)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder((IVFComponent)null);
		vFGameObjectBuilder.Name = ObjectName.Background.ToString();
		vFGameObjectBuilder.Depth = ObjectDepth;
		vFGameObjectBuilder.Texture = NoticeTexture.NoticeBar;
		vFGameObjectBuilder.LocalPosition = position;
		vFGameObjectBuilder.Height = 50;
		vFGameObjectBuilder.Width = VFSettingManager.Config.BaseWidth;
		// Returns the object the panel's Update changes, so the bar follows the slide.
		vFGameObjectBuilder.UpdatePosition += () => position;
		vFGameObjectBuilder.Children.Add(CreateMessageBuilder());
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateIconBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder((IVFComponent)null);
		vFGameObjectBuilder.Name = ObjectName.Icon.ToString();
		vFGameObjectBuilder.Depth = ObjectDepth;
		vFGameObjectBuilder.Sprite = Icon;
		vFGameObjectBuilder.LocalPosition = new VFPosition(VFPositionType.Left);
		vFGameObjectBuilder.Height = 50;
		vFGameObjectBuilder.Width = 50;
		return vFGameObjectBuilder;
	}

	private IVFGameObjectBuilder CreateMessageBuilder()
	{
		VFLabelBuilder vFLabelBuilder = new VFLabelBuilder((IVFComponent)null);
		vFLabelBuilder.Name = ObjectName.Message.ToString();
		vFLabelBuilder.Depth = ObjectDepth;
		vFLabelBuilder.LocalPosition = new VFPosition(40f, 0f, 0f);
		vFLabelBuilder.Height = 50;
		// The width leaves 50 for an icon-sized slot plus 10 of margin.
		vFLabelBuilder.Width = VFSettingManager.Config.BaseWidth - 50 - 10;
		vFLabelBuilder.Message = Text;
		vFLabelBuilder.Font = ResourceFont.MainFont;
		vFLabelBuilder.FontSize = 18;
		vFLabelBuilder.FontColor = Color.white;
		vFLabelBuilder.Alignment = NGUIText.Alignment.Left;
		vFLabelBuilder.MaxLine = 0;
		return vFLabelBuilder;
	}

	private enum Status
	{
		Open,
		Wait,
		Close,
		Destroy
	}

	private enum ObjectName
	{
		Background,
		Icon,
		Message
	}
}
