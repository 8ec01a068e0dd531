using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Shows the feelings of one run of Feeling rows, one at a time. A tap anywhere shows the next;
/// after the last one the panel goes and the callback runs.
/// </summary>
public class FeelingSearchEffect : ISearchEffect
{
	/// <summary>
	/// Filled by FeelingSearchEffectDao, one entry per Feeling row, in row order.
	/// </summary>
	public IList<IVFMessage> FeelingList
	{
		get { return _FeelingList; }
	}

	private IList<IVFMessage> _FeelingList = new List<IVFMessage>();

	public bool IsMaskDestroy
	{
		get { return false; }
	}

	private int Index;

	private bool IsDestroy;

	public void Create(Action callback)
	{
		if (FeelingList.Count == 0)
		{
			callback();
			return;
		}
		CreatePanel(callback).Create();
	}

	private IVFPanelBuilder CreatePanel(Action callback)
	{
		Index = 0;
		IsDestroy = false;

		VFPanelBuilder builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.FeelingPopup;
		builder.Children.Add(CreateMessageBuilder());
		builder.Children.Add(CreateButtonBuilder());
		builder.IsDestroy = () => IsDestroy;
		builder.AfterDestroy = callback;
		return builder;
	}

	private IVFGameObjectBuilder CreateMessageBuilder()
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.FeelingMessage;
		builder.Width = 452;
		builder.Message = FeelingList[0];
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.FontColor = Color.white;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.UpdateText = () => FeelingList[Index];
		return builder;
	}

	private IVFGameObjectBuilder CreateButtonBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.FeelingButton;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.OnClick = () =>
		{
			if (Index < FeelingList.Count - 1)
			{
				Index++;
			}
			else
			{
				IsDestroy = true;
			}
		};
		return builder;
	}

	private enum Depth
	{
		FeelingMessage,
		FeelingButton
	}
}
