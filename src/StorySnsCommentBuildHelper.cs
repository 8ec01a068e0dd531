/*
 * Builds the comment blocks shown under a story SNS post and lays them out top to bottom as each
 * builder's AddSetting callback runs. Static fields act as a shared cursor: _BottomPositionY
 * tracks how far below the post the next block starts, and BlockBackgroundHeight accumulates the
 * current block's height as its name, body and date labels are placed. The callbacks must
 * therefore run in the order CreateBuilderList emits them, and Reset must precede a fresh list.
 * Each block's background also runs a per-frame state machine. While searching, it pauses
 * scrolling at a comment with an effect set, shows a full-screen mask, then plays that effect
 * once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LANNEZO.Core;

public class StorySnsCommentBuildHelper {

	private const float SpaceHeight = 5;
	private const float WaitTime = 0.5f;

	private static float _BottomPositionY;
	public  static float BottomPositionY{
		// The offset is added to the post helper's bottom, read live, so every placement follows
		// the current post height.
		get { return StorySnsPostBuildHelper.BottomPositionY + _BottomPositionY; }
	}
	private static float BlockBackgroundHeight;

	private enum Status{
		Disable,
		Standby,
		Wait,
		Execute
	}
	private enum Depth{
		/// <summary>
		/// These values serve as each part's NameAndDepth and are distinct, from the background at
		/// 0 up to the mask button at 6.
		/// </summary>
		CommentBackground = 0,
		CommentIcon = 1,
		CommentNameButton = 2,
		CommentNameLabel = 3,
		CommentBodyLabel = 4,
		CommentDateLabel = 5,
		CommentMaskButton = 6,
	}

	public static IList<IVFGameObjectBuilder> CreateBuilderList(IList<StorySnsCommentDto> dtoList) {
		var builderList = new List<IVFGameObjectBuilder>();
		// Each comment yields icon, name, optional body, date, then background. The name label
		// must come before body and date because it resets BlockBackgroundHeight, and the
		// background comes last because it consumes that height and moves the cursor down.
		foreach (var dto in dtoList) {
			builderList.Add(CreateIconBuilder(dto.Icon));
			builderList.Add(CreateNameLabelBuilder(dto.Name, dto.TimelineId));
			if (!string.IsNullOrEmpty(dto.Body)) {
				builderList.Add(CreateBodyLabelBuilder(dto.Body));
			}
			builderList.Add(CreateDateLabelBuilder(dto.Date));
			builderList.Add(CreateBlockBackgroundBuilder(dto));
		}
		return builderList;
	}

	public static void Reset() {
		// Without this, a second list would start below the previous list's last block.
		_BottomPositionY = 0;
		BlockBackgroundHeight = 0;
	}

	#region private

	private static IVFGameObjectBuilder CreateIconBuilder(IVFTexture icon) {
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.CommentIcon;
		builder.Texture = icon;
		builder.Width = 60;
		builder.Height = 60;
		builder.AddSetting += (gameObject) => {
			// Centres the 60-high icon in a 70-high band under the cursor, that is, 35 below
			// BottomPositionY.
			float y = BottomPositionY - (builder.Height + SpaceHeight*2) / 2;
			builder.LocalPosition = new VFPosition(-170, y);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateNameLabelBuilder(string name, int? timelineId) {
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.CommentNameLabel;
		builder.Message = new VFMessage(StringUtil.ReplaceUserName(name));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 18;
		builder.FontColor = StringUtil.HexToColor("#126c87");
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		// インタラクティブ設定
		builder.AddSetting += (gameObject) => {
			if (timelineId.HasValue) {
				var sceneDto = new StorySnsSceneDto();
				sceneDto.HeaderTitle = Message.StorySnsHeaderTimeline;
				sceneDto.Type = StorySnsType.Timeline;
				sceneDto.TimelineId = timelineId;
				// The button gets the label's width, so tapping the name opens that timeline;
				// names without a timeline ID get no button.
				var nameButtonBuilder = CreateButtonNameBuilder(sceneDto, builder.Width);
				nameButtonBuilder.Create(gameObject);
			}
			float y = BottomPositionY - SpaceHeight*2 - builder.Height*builder.LocalScale.y/2;
			builder.LocalPosition = new VFPosition(-130 + builder.Width*builder.LocalScale.x/2, y);
			// Starts a new block height. A 20-high label at scale 1 sets it to 30 and sits 20
			// below the cursor.
			BlockBackgroundHeight = builder.Height*builder.LocalScale.y + SpaceHeight*2;
        };
		return builder;
	}

	private static IVFGameObjectBuilder CreateButtonNameBuilder(StorySnsSceneDto dto, int width) {
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CommentNameButton;
		builder.Width = width;
		builder.Height = 30;
		builder.OnClick = () => {
			StorySnsMoveHelper.ToLink(dto);
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateBodyLabelBuilder(string body) {
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.CommentBodyLabel;
		builder.Message = new VFMessage(StringUtil.ReplaceUserName(body));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 20;
		builder.FontColor = Color.gray;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Width = 340;
		builder.MaxLine = 100;
		builder.Overflow = UILabel.Overflow.ResizeHeight;
		builder.AddSetting += (gameObject) => {
			// Stacks under what the block already holds. Continuing the example, a 40-high body
			// sits 60 below the cursor and grows the height from 30 to 80.
			float y = BottomPositionY - BlockBackgroundHeight - builder.Height*builder.LocalScale.y/2 - SpaceHeight*2;
			builder.LocalPosition = new VFPosition(40, y);
			BlockBackgroundHeight += builder.Height*builder.LocalScale.y + SpaceHeight*2;
        };
		return builder;
	}
	
	private static IVFGameObjectBuilder CreateDateLabelBuilder(string date) {
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.CommentDateLabel;
		builder.Message = new VFMessage(date);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.FontColor = Color.gray;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.Overflow = UILabel.Overflow.ResizeFreely;
		builder.AddSetting += (gameObject) => {
			// A 16-high date then sits 98 below the cursor and brings the height to 106.
			float y = BottomPositionY - BlockBackgroundHeight - builder.Height*builder.LocalScale.y/2 - SpaceHeight*2;
			builder.LocalPosition = new VFPosition(-130 + builder.Width*builder.LocalScale.x/2, y);
			BlockBackgroundHeight += builder.Height*builder.LocalScale.y + SpaceHeight*2;
        };
		return builder;
	}

	private static IVFGameObjectBuilder CreateBlockBackgroundBuilder(StorySnsCommentDto commentDto) {
		// The closures below capture these locals, so each comment block keeps separate state.
		float executeDistance = 0;
		float waitTime = 0;
		var status = Status.Standby;
		// Maskの削除条件
		Func<bool> isMaskDestroy = () => {
			// The mask panel is removed once the block leaves Wait, whether by timeout or by a tap
			// on the mask.
			return !(status == Status.Wait);
		};
		// Maskのクリックイベント
		Action clickMaskAction = () => {
			status = Status.Execute;
		};
		// 演出のないコメントは演出をスキップ
		if (!SessionManager.StorySns.IsSearch || commentDto.EffectSetId == 0) {
			status = Status.Disable;
		}

		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.CommentBackground;
		builder.Sprite = StorySnsAtlas.PostBackground;
		builder.AddSetting += (gameObject) => {
			// 背景サイズと付着物位置変更
			var sprite = gameObject.GetComponent<UISprite>();
			sprite.type = UIBasicSprite.Type.Sliced;
			// Size is the accumulated height plus 20, so a height of 106 gives a 440 by 126 sprite
			// and collider, centred 53 below the cursor.
			sprite.SetDimensions(440, (int)BlockBackgroundHeight + 20);
			var boxCollider = gameObject.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(440, BlockBackgroundHeight + 20);
			float y = BottomPositionY - BlockBackgroundHeight/2;
			builder.LocalPosition = new VFPosition(0, y);
			// The cursor drops by the block height plus 25, for example 131 for a 106-high block.
			// executeDistance then follows from y: with y = -300 on a 960-high display it is 96 -
			// 180 + 53 = -31.
			_BottomPositionY -= BlockBackgroundHeight + SpaceHeight*2 + 15;
			// 実行可能距離計算：ヘッダー下端位置 - 画面上端からのコメント中心位置 + コメント高さ(中心からなので2で割る)
			executeDistance = 96 - (y + ScreenUtil.DisplayHeight/2) + BlockBackgroundHeight/2;
		};
		builder.Update = () => {
			switch (status) {
				case Status.Disable:
					break;
				case Status.Standby:
					// 演出スキップinを有効にする距離までスクロールしているか
					if (StorySnsScrollBuildHelper.PositionY - (-4f) >= executeDistance) {
						StorySnsScrollBuildHelper.Stop();
						// 演出前ウェイトに移行
						status = Status.Wait;
						var maskPanelBuilder = CreateMaskPanelBuilder(isMaskDestroy, clickMaskAction);
						maskPanelBuilder.Create();
					}
					break;
				// 数秒待ったら演出有効Maskを削除し、演出を実行する。実行後は操作不可にしておく
				case Status.Wait:
					// Accumulates frame time up to 0.5 s, about 30 frames at 60 fps, and the
					// switch to Execute costs one more frame.
					if (waitTime < WaitTime) {
						waitTime += Time.deltaTime;
					}
					else {
						status = Status.Execute;
					}
					break;
				case Status.Execute:
					// 検索中でない、または実行済みなら演出のスキップを行う
					if (!SessionManager.StorySns.IsSearch || StorySnsPrefs.IsSaved(commentDto.EffectSetId)) {
						status = Status.Disable;
						StorySnsScrollBuildHelper.Start();
						return;
					}
					// コメントから演出セットの取得を行う
					if (commentDto.EffectSetId != 0) {
						var builderSearchEffect = new SearchEffectBuilder();
						builderSearchEffect.EffectSetId = commentDto.EffectSetId;
						builderSearchEffect.Sqlite = ResourceSqlite.StorySns;
						// Scrolling resumes only from this callback, so it stays stopped until the
						// effect set reports completion.
						builderSearchEffect.Callback += () => {
							StorySnsPrefs.Save(commentDto.EffectSetId);
							Debug.Log(commentDto.EffectSetId + "のイベント実行を保存しました。");
							// 演出完了後スクロールを再開する
							StorySnsScrollBuildHelper.Start();
						};
						Debug.Log("演出セットID"+builderSearchEffect.EffectSetId + "をセットする");
						builderSearchEffect.Create();
					}
					// Disable is set right after starting the effect, so the block never starts it
					// twice, even before the callback fires.
					status = Status.Disable;
					break;
			}
		};
		return builder;
	}

	private static IVFPanelBuilder CreateMaskPanelBuilder(Func<bool> isDestroy, Action onClick) {
		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.PopupMask;
		builder.IsDestroy += isDestroy;
		builder.Children.Add(CreateMaskButtonBuilder(onClick));
		return builder;
	}

	private static IVFGameObjectBuilder CreateMaskButtonBuilder(Action onClick) {
        var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CommentMaskButton;
		builder.LocalPosition = new VFPosition(0, 0);
		// The button covers the whole display, so any tap ends the wait early.
		builder.Height = (int)ScreenUtil.DisplayHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.OnClick += onClick;
        return builder;
	}
	
	#endregion
}
