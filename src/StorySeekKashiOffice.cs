/*
 * Builds the room data for the confectionery office scene as two angles of items, each with a
 * texture, a Depth value, a position and a comment search effect. Create replaces the static
 * EvidenceIdList, and some item factories append evidence IDs to it as a side effect while the
 * angles are built. Only after that is the filled list handed to EvidenceBarBuildHelper. The
 * design item also owns a child button. Its click queues a comment and a get-evidence effect, then
 * sets a captured flag that the button's IsDestroy delegate reports.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 菓子店のオフィスDTO定数クラス
/// </summary>
public static class StorySeekKashiOffice {
	// ======================
	// 以下Enum
	// ======================
	private enum Depth {
        /// <summary>
        /// Values are implicit and follow declaration order, so BgKashiLeft is 0 and design2 is 14.
        /// Each value is assigned as NameAndDepth, so inserting or reordering members changes the
        /// value every later member carries.
        /// </summary>
        BgKashiLeft, //【背景】菓子オフィス左

        BgKashiRight, //【背景】菓子オフィス右
		
		Dustbox, //【アイテム】ゴミ箱
		
		Hole1, //【アイテム】穴1
		
		Hole2, //【アイテム】穴2
		
		Hole3, //【アイテム】穴3
		
		Hole4, //【アイテム】穴4
		
		Poster, //【アイテム】ポスター
		
		WhiteBoard, //【アイテム】ホワイトボード
		
		Book, //【アイテム】本
		
		PC, //【アイテム】PC
		
		Design, //【アイテム】デザイン
		
		Magazine, //【アイテム】雑誌
		
		BgDesign, //【背景】デザイン拡大時
		
		design2, //【ボタン】設計図
	};
	
	// ======================
	// 以下const
    // ======================
    private const int EvidenceIdHole = 13;
    /// <summary>
    /// EvidenceIdHole above is shared by all four hole items, while these three each belong to one
    /// item. Because of the order the factories run in, the list handed to the evidence bar ends up
    /// as 14, 13, 16, 15.
    /// </summary>
    private const int EvidenceIdDustbox = 14;
	private const int EvidenceIdDesign = 15;
	private const int EvidenceIdWhiteBoard = 16;

	// ======================
	// 以下変数         ※データ保持用
	// ======================
	private static List<int> EvidenceIdList = new List<int>(); //証拠アイテムIDのリスト

    /// <summary>
    /// 菓子店のオフィスのRoomDtoを生成する。
    /// </summary>
    public static StorySeekRoomDto Create() {
        // A new list is created instead of clearing the old one, so a list handed to the evidence
        // bar by an earlier Create call is not modified by this code. This must run before
        // CreateHomeDtoList, because the item factories add to this field.
        EvidenceIdList = new List<int>();
        StorySeekRoomDto dto = new StorySeekRoomDto();

        // Building both angles fills EvidenceIdList as a side effect, in the order the item
        // factories run.
        dto.HomeDtoList = CreateHomeDtoList();
        // With StartIndex 0 the first angle added by CreateHomeDtoList is selected, which is the
        // left main angle.
        dto.IsLoop = false;
        dto.StartIndex = 0;

        // This runs only after the angles are built, so the list passed here already holds all
        // four IDs, 14, 13, 16, 15, in creation order.
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);

        return dto;
    }

	/// <summary>
	/// The order of Add fixes each angle's index: 0 is the left main angle and 1 is the right angle
	/// with the design sheet.
	/// </summary>
	private static IList<StorySeekHomeAngleDto> CreateHomeDtoList() {
		IList<StorySeekHomeAngleDto> dtoList = new List<StorySeekHomeAngleDto>();
        dtoList.Add(CreateHomeLeftHomeDto());
        dtoList.Add(CreateHomeRightHomeDto());

        return dtoList;
	}
	
	//【アングル2枚目】 設計図
	private static StorySeekHomeAngleDto CreateHomeRightHomeDto() {
		// On the right angle the book, magazine and PC only show comments, while the design item
		// also registers evidence and carries the child button.
		StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto();
		
		dto.Texture = StorySeekKashiOfficeTexture.BgKashiRight;
		dto.NameAndDepth = Depth.BgKashiRight;

        dto.ChildrenItems.Add(CreateBookDto());
        dto.ChildrenItems.Add(CreateMagazineDto());

		dto.ChildrenItems.Add(CreatePcDto());
		
		dto.ChildrenItems.Add(CreateDesignDto());
		
		return dto;
	}

    //【本】
    private static StorySeekItemDto CreateBookDto() {
        // A comment-only item: no EvidenceId is set and nothing is added to EvidenceIdList.
        StorySeekItemDto dto = new StorySeekItemDto();
        
        dto.Texture = StorySeekKashiOfficeTexture.Book;
        dto.NameAndDepth = Depth.Book;
        dto.Position = new VFPosition(38f, 176f, 0f);
        dto.IsTakeOut = false;
        
		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Book));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

    //【雑誌】
    private static StorySeekItemDto CreateMagazineDto() {
        // Same comment-only pattern as the book, with its own position and the Magazine message.
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Magazine;
        dto.NameAndDepth = Depth.Magazine;
        dto.Position = new VFPosition(80f, -118f, 0f);
        dto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Magazine));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

    //【パソコン】
    private static StorySeekItemDto CreatePcDto() {
        // Same comment-only pattern as the book and magazine, with the Pc message.
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Pc;
        dto.NameAndDepth = Depth.PC;
		dto.Position = new VFPosition(-17f, -18f, 0f);
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Pc));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

	//【紙】
	private static StorySeekItemDto CreateDesignDto() {
		// The item's own search effects hold only the Design1 comment. The get-evidence effect for
		// this item is built in the child button's OnClick instead.
		StorySeekItemDto dto = new StorySeekItemDto();
		
		dto.Texture = StorySeekKashiOfficeTexture.Design;
		dto.NameAndDepth = Depth.Design;
		dto.Position = new VFPosition(-137f, -205f, 0f);
		dto.Rotation = 15f;
        dto.IsTakeOut = false;

        // Adding here puts 15 in the evidence bar list, even though the GetEvidenceSearchEffect
        // for it is only created when the child button is clicked.
        EvidenceIdList.Add(EvidenceIdDesign);
        dto.EvidenceId = EvidenceIdDesign;

		// The same ID is passed on, so the item and the button's click handler refer to one
		// evidence entry.
		dto.ChildrenOthers.Add(CreateDesignBuilder(EvidenceIdDesign));

		dto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
		CommentSearchEffect commentEffect = new CommentSearchEffect();
		commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Design1));
		searchEffectList.Add(commentEffect);
		dto.SearchEffectList = searchEffectList;
		
		return dto;
	}

	//【デザイン紙】
	private static IVFGameObjectBuilder CreateDesignBuilder(int evidenceId) {
		//※データ保持用
		bool isDestroy = false;
		
		// The local isDestroy is captured by both the OnClick and IsDestroy delegates below. Each
		// call of this method gets its own flag, so separate buttons built by it do not share
		// state.
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.Texture = StorySeekKashiOfficeTexture.Reciept;
		builder.NameAndDepth = Depth.design2;
		builder.LocalPosition = new VFPosition(168f, 164f, 0f);
		// A z angle of -15 is the negative of the Rotation of 15 set on the parent item in
		// CreateDesignDto.
		builder.LocalEulerAngles = new Vector3(0f, 0f, -15f);
		// All three tint states are white, so no color change is configured for pressed or hover.
		builder.Normal = Color.white;
		builder.Pressed = Color.white;
		builder.Hover = Color.white;
		// The sliced mask from CreateDesignBackgroundBuilder becomes a child of this button.
		builder.Children.Add(CreateDesignBackgroundBuilder());
		builder.OnClick += delegate {

            // A fresh effect list and effect objects are built on every click, so repeated clicks
            // do not reuse one another's effects.
            SearchEffectBuilder searchEffect = new SearchEffectBuilder();
            IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

			CommentSearchEffect commentEffect = new CommentSearchEffect();
			commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Design2));

			GetEvidenceSearchEffect getEffect = new GetEvidenceSearchEffect();
            getEffect.EvidenceId = evidenceId;
			// Both flags are false for the evidence effect created by this click.
			getEffect.IsTapClose = false;
            getEffect.IsScreenShot = false;  
			// The callback writes into the same getEffect object that is put in the list below, so
			// the icon is set on that effect whenever the callback runs.
			StorySeekGetEvidenceDao dao = new StorySeekGetEvidenceDao(ResourceSqlite.Evidence,
			                                                          delegate(IVFTexture texture) {
				getEffect.IconTexture = texture;

			                                                          },
			                                                          evidenceId);
			dao.Execute(null);
            
            // The comment is added first and the get-evidence effect second, so the Design2
            // comment comes before the evidence effect in the list.
            searchEffectList.Add(commentEffect);
			searchEffectList.Add(getEffect);
            searchEffect.SearchEffectList = searchEffectList;
			
			// This is set before Create, and nothing resets it, so from the first click on the
			// IsDestroy delegate keeps returning true.
			isDestroy = true;
            searchEffect.Create();
			
		};
		// This reads the captured variable itself, so it sees the change made inside OnClick.
		builder.IsDestroy += delegate() {
			return isDestroy;
		};
		return builder;
	}
	
	//【デザイン拡大時の背景】
	private static IVFGameObjectBuilder CreateDesignBackgroundBuilder() {
		// A sliced mask sprite sized by ScreenUtil's mask width and height, placed 17 to the right
		// of its parent button's origin.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.Sprite = StorySeekGuideAtlas.Mask;
		builder.NameAndDepth = Depth.BgDesign;
		builder.Width = ScreenUtil.MaskWidth;
		builder.Height = ScreenUtil.MaskHeight;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.LocalPosition = new VFPosition(17f, 0f, 0f);
		return builder;
	}

    //【アングル1枚目】 メイン
    private static StorySeekHomeAngleDto CreateHomeLeftHomeDto() {
        // Items are added in this order. Only Dustbox, Hole1 and Whiteboard add to EvidenceIdList,
        // giving 14, 13, 16 before the right angle adds 15.
        StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto();

        dto.Texture = StorySeekKashiOfficeTexture.BgKashiLeft;
        dto.NameAndDepth = Depth.BgKashiLeft;

        dto.ChildrenItems.Add(CreateDustboxDto());
        dto.ChildrenItems.Add(CreateHole1Dto());
        dto.ChildrenItems.Add(CreateHole2Dto());
        dto.ChildrenItems.Add(CreateHole3Dto());
        dto.ChildrenItems.Add(CreateHole4Dto());
        dto.ChildrenItems.Add(CreatePosterDto());
        dto.ChildrenItems.Add(CreateWhiteboardDto());

        return dto;
    }
    //【ゴミ箱】
    private static StorySeekItemDto CreateDustboxDto() {
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Dustbox;
        dto.NameAndDepth = Depth.Dustbox;
        dto.Position = new VFPosition(2.5f, -145.5f, 0f);
        // EvidenceId is set before the Add below reads it back, so the list receives 14.
        dto.EvidenceId = EvidenceIdDustbox;
        
        EvidenceIdList.Add(dto.EvidenceId);
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Dustbox));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

    //【穴1】
    private static StorySeekItemDto CreateHole1Dto() {
        // Only this hole adds EvidenceIdHole to the list. Hole2 to Hole4 set the same ID without
        // adding it, so 13 appears once.
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Hole1;
        dto.NameAndDepth = Depth.Hole1;
        dto.Position = new VFPosition(-129f, -139.5f, 0f);
        dto.EvidenceId = EvidenceIdHole;

        EvidenceIdList.Add(dto.EvidenceId);
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }
    //【穴2】
    private static StorySeekItemDto CreateHole2Dto() {
        // Shares EvidenceIdHole, 13, with Hole1 but does not add it to EvidenceIdList.
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Hole2;
        dto.NameAndDepth = Depth.Hole2;
        dto.Position = new VFPosition(-82.5f, -48f, 0f);
        dto.EvidenceId = EvidenceIdHole;
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

    //【穴3】
    private static StorySeekItemDto CreateHole3Dto() {
        // Same as Hole2: this item has the shared ID 13 but does not add it to the list.
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Hole3;
        dto.NameAndDepth = Depth.Hole3;
        dto.Position = new VFPosition(-6f, -39.5f, 0f);
        dto.EvidenceId = EvidenceIdHole;
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

    //【穴4】
    private static StorySeekItemDto CreateHole4Dto() {
        // Same as Hole2 and Hole3: the shared ID 13 is set but not added to the list.
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Hole4;
        dto.NameAndDepth = Depth.Hole4;
        dto.Position = new VFPosition(48.5f, 107f, 0f);
        dto.EvidenceId = EvidenceIdHole;
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

    //【ポスター】
    private static StorySeekItemDto CreatePosterDto() {
        // A comment-only item with no evidence ID.
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKashiOfficeTexture.Poster;
        dto.NameAndDepth = Depth.Poster;
        dto.Position = new VFPosition(133.5f, 161.5f, 0f);
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Poster));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }

    //【ホワイトボード】
    private static StorySeekItemDto CreateWhiteboardDto() {
		StorySeekItemDto dto = new StorySeekItemDto();
		
		dto.Texture = StorySeekKashiOfficeTexture.Whiteboard;
		dto.NameAndDepth = Depth.WhiteBoard;
		dto.Position = new VFPosition(-40.5f, 105.5f, 0f);
        dto.IsTakeOut = false;
        // 16 is the last ID added on the left angle, after 14 and 13.
        dto.EvidenceId = EvidenceIdWhiteBoard;
        EvidenceIdList.Add(dto.EvidenceId);
		
		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
		CommentSearchEffect commentEffect = new CommentSearchEffect();
		// Both whiteboard messages go into one CommentSearchEffect, Whiteboard1 first, then
		// Whiteboard2.
		commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Whiteboard1));
		commentEffect.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Whiteboard2));
		searchEffectList.Add(commentEffect);
		dto.SearchEffectList = searchEffectList;
		
		return dto;
    }
}
