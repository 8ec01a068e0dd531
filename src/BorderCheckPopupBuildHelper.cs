/*
 * Builds and shows a modal popup listing rank and value pairs fetched by BorderCheckDao. Create
 * runs the DAO, whose callback passes the resulting dictionary to CreatePanel, so the panel is
 * built only inside that callback. The panel holds a full-screen mask and a background whose
 * texture, close button and knight position switch between a middle and a large layout once there
 * are more than three entries. Each entry becomes a frame with a rank label, a unit label and a
 * value label, stacked vertically in ascending key order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class BorderCheckPopupBuildHelper
{
	public static void Create()
	{
		// Nothing is built until the DAO calls back with its dictionary; Execute starts that
		// request.
		var dao = new BorderCheckDao(dic => {
			CreatePanel(dic).Create();
        });
		dao.Execute();
	}

	static IVFGameObjectBuilder CreatePanel(IDictionary<int, int> dic)
	{
		//ポップアップフラグ
		var isExist = true;
		//閉じるボタンがクリックされた時の処理
		Action close = () => {
			isExist = false;
		};

		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.CommonPopup;
		builder.Children.Add(CreateMask());
		builder.Children.Add(CreateBackground(close, dic));
		// IsDestroy reads the same captured flag that the close action clears, so the panel stays
		// until the close button is clicked.
		builder.IsDestroy += () => { return !isExist; };
		return builder;
	}

	static VFGameObjectBuilder CreateMask()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        // The mask extends 50 units past each edge of the configured base width and height.
        builder.Height = VFSettingManager.Config.BaseHeight + 100;
        builder.Width = VFSettingManager.Config.BaseWidth + 100;
		return builder;
	}

	static VFGameObjectBuilder CreateBackground(Action close, IDictionary<int, int> dic)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Background;
		builder.LocalPosition = new VFPosition(0, 11f, 0);
		builder.Animation = new PopupAnimation();

		// A null dictionary or one with up to three entries uses the middle texture; four or more
		// use the large texture, with the close button and knight placed further out.
		if(dic == null || dic.Count <= 3)
		{
			builder.Texture = EventRankingTexture.BorderCheckPopupMiddle;
			builder.Children.Add(CreateCloseButton(close, -287f));
			builder.Children.Add(CreateCharmKnigtRightBuilder(223f));
		}
		else
		{
			builder.Texture = EventRankingTexture.BorderCheckPopupLarge;
			builder.Children.Add(CreateCloseButton(close, -318f));
			builder.Children.Add(CreateCharmKnigtRightBuilder(258f));
        }

		// With no data, the background is returned with only the close button and knight.
		if(dic == null)
		{
			return builder;
		}

		var i = 0;
		// Frames are spread over a span of 245 (middle) or 372 (large), centred on -13.5 or -17.5;
		// the first sits half the span minus half a step above the centre and each next one is one
		// offset lower. For 3 entries the offset is about 81.67, giving Y of 68.17, -13.5 and
		// -95.17. An empty dictionary makes the float offset infinite, but the loop then adds
		// nothing.
		if(dic.Count <= 3)
		{
			var offset = 245.0f / dic.Count;
			// Copying into a SortedDictionary orders entries by ascending key, so the smallest key
			// is drawn at the top.
			foreach (var pair in new SortedDictionary<int,int>(dic))
			{
				builder.Children.Add(CreateMotedoFrameBuilder(-13.5f + offset / 2 * (dic.Count - 1)- i * offset, pair.Key, pair.Value));
				i++;
			}
		}
		else
		{
			var offset = 372.0f / dic.Count;
			foreach(var pair in new SortedDictionary<int,int>(dic))
			{
				// For 4 entries the offset is 93, giving Y of 122, 29, -64 and -157.
				builder.Children.Add(CreateMotedoFrameBuilder(-17.5f + offset / 2 * (dic.Count - 1) - i * offset, pair.Key, pair.Value));
				i++;
			}
		}
		return builder;
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	/// <returns>The close button.</returns>
	static VFButtonBuilder CreateCloseButton(Action action, float positionY)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CloseButton;
		builder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
		// positionY comes from the layout chosen in CreateBackground.
		builder.LocalPosition = new VFPosition(5f, positionY, 0);
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.SE =  ResourceSE.SE_02;
		builder.OnClick += action;
		return builder;
	}

	/// <summary>
	/// 右にいる騎士
	/// </summary>
	/// <returns>The charm knigt right builder.</returns>
	static VFGameObjectBuilder CreateCharmKnigtRightBuilder(float positionY)
	{
		// The pivot is set to Top after the game object exists, so positionY places the knight's
		// top edge.
		var builder = new VFGameObjectBuilder(gameObject => {
			var gameObjectWidget = gameObject.GetComponent<UIWidget>();
			gameObjectWidget.pivot = UIWidget.Pivot.Top;
		});
		builder.NameAndDepth = PopupDepth.Charm;
		builder.Texture = EventRankingTexture.Charm;
		builder.Position = new VFPosition(146.5f, positionY, 0);
		builder.Animation = new CharmRightAnimation();
		return builder;
	}

	/// <summary>
	/// The dictionary key is shown as the rank and the value as motedo, each in its own child
	/// label.
	/// </summary>
	static VFGameObjectBuilder CreateMotedoFrameBuilder(float positionY, int rank, int motedo)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.MotedoFrame;
		builder.Texture = EventRankingTexture.BorderMotedoFrame;
		builder.LocalPosition = new VFPosition(-1f, positionY, 0);
		builder.Children.Add(CreateMotedoLabelBuilder(motedo));
		builder.Children.Add(CreateRankLabelBuilder(rank));
		return builder;
	}

	static VFLabelBuilder CreateRankLabelBuilder(int rank)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.RankLabel;
		builder.Message = new VFMessage("[b]" + rank);
		builder.FontSize = 28;
		builder.Height = 28;
		builder.Width = 10;
		builder.SpacingX = 1;
		builder.FontColor = StringUtil.HexToColor("#845C13");
		builder.Effect = UILabel.Effect.Shadow;
		builder.EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.1f);
		builder.LocalPosition = new VFPosition(-9.5f, 31f, 0);
		builder.Alignment = NGUIText.Alignment.Center;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		// builder.Width is read when the setting runs, so the unit label is placed at 10 * 0.5 +
		// 28 = 33 on X unless Width changes before then.
		builder.AddSetting += gameObject => CreateRankUnitLabelBuilder(builder.Width * 0.5f + 28).Create(gameObject);
		builder.AddSetting += gameObject => 
		{
			var widget = gameObject.GetComponent<UILabel>();
			//影
			widget.effectDistance = new Vector2(2f, 2f);
		};
		return builder;
	}

	static VFLabelBuilder CreateRankUnitLabelBuilder(float positionX)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.RankLabel;
		builder.Message = Message.RankUnit;
		builder.FontSize = 20;
		builder.Height = 20;
		builder.Width = 20;
		builder.Effect = UILabel.Effect.Shadow;
		builder.EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.3f);
		builder.LocalPosition = new VFPosition(positionX, -2f, 0);
		builder.Alignment = NGUIText.Alignment.Center;
		builder.LocalScale = new Vector3(2f, 2f);
		builder.AddSetting += (gameObject) => 
		{
			var widget = gameObject.GetComponent<UILabel>();
			//影
			widget.effectDistance = new Vector2(2f, 2f);
		};
		return builder;
	}

	static VFLabelBuilder CreateMotedoLabelBuilder(int motedo)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.MotedoLabel;
		builder.Message = new VFMessage(motedo.ToString());
		builder.FontSize = 20;
		builder.Height = 20;
		builder.Width = 100;
		builder.LocalPosition = new VFPosition(70f, -2f, 0);
		builder.Alignment = NGUIText.Alignment.Center;
		builder.Overflow = UILabel.Overflow.ShrinkContent;
		return builder;
	}

	enum Depth
	{
		Mask,
		Base,
		Background,
		MotedoFrame,
		RankLabel,
		MotedoLabel,
		CloseButton
	}
}
