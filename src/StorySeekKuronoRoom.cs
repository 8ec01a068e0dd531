/*
 * Builds the room data for this room scene as a single angle of six items, each with a texture,
 * Depth value, position and comment search effect. Create replaces the static EvidenceIdList, and
 * the photo, graduation album and document box factories append their IDs while the angle is
 * built. The filled list, 90, 91, 92, is then handed to EvidenceBarBuildHelper. The other three
 * items only show comments.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// クロノの部屋のDTO定数クラス
/// </summary>
public static class StorySeekKuronoRoom {
	// ======================
	// 以下Enum
	// ======================
	private enum Depth {
		/// <summary>
		/// Values are implicit, from BgKuronoRoom at 0 to DocumentBox at 6. Reordering members
		/// changes the NameAndDepth value of every later member.
		/// </summary>
		BgKuronoRoom, //【背景】クロノの部屋
		
		Photo, //【アイテム】写真
		
		MyGuraduation, //【アイテム】卒業アルバム
		
		Sofa, //【アイテム】ソファー
		
		Sundries, //【アイテム】本棚
		
		PotPlant, //【アイテム】観葉植物
		
		DocumentBox, //【アイテム】書類立て
	};

    // ======================
    // 以下const
    // ======================
    private const int EvidenceIdPhoto = 90;
    /// <summary>
    /// Each of the three IDs, 90, 91 and 92, belongs to exactly one item, and none is shared.
    /// </summary>
    private const int EvidenceIdMyGuraduation = 91;
    private const int EvidenceIdDocumentBox = 92;
	
	// ======================
	// 以下変数         ※データ保持用
	// ======================
	private static List<int> EvidenceIdList = new List<int>(); //証拠アイテムIDのリスト
    
    /// <summary>
    /// クロノの部屋のRoomDtoを生成する。
    /// </summary>
    public static StorySeekRoomDto Create() {
        // A new list is created instead of clearing the old one, so a list handed over by an
        // earlier Create call is not modified by this code. It must run before CreateHomeDtoList
        // fills it.
        EvidenceIdList = new List<int>();
        StorySeekRoomDto dto = new StorySeekRoomDto();

        dto.HomeDtoList = CreateHomeDtoList();
        dto.IsLoop = false;
        // Index 0 is the only index that exists, since CreateHomeDtoList adds a single angle.
        dto.StartIndex = 0;

        // This runs after the angle is built, so the list holds 90, 91, 92 in item creation order.
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);

        return dto;
    }

	private static IList<StorySeekHomeAngleDto> CreateHomeDtoList() {
		IList<StorySeekHomeAngleDto> dtoList = new List<StorySeekHomeAngleDto>();
	
		dtoList.Add(CreateHomeFrontAngleDto());
		
		return dtoList;
	}

    //【アングル1枚目】 正面メイン
    private static StorySeekHomeAngleDto CreateHomeFrontAngleDto() {
        // Items are added in this order. Photo, MyGuraduation and DocumentBox each register an
        // evidence ID, while Sofa, Sundries and PotPlant are comment-only.
        StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto();

        dto.Texture = StorySeekKuronoRoomTexture.Background;
        dto.NameAndDepth = Depth.BgKuronoRoom;

        dto.ChildrenItems.Add(CreatePhotoDto());
		dto.ChildrenItems.Add(CreateMyGuraduationDto());
		dto.ChildrenItems.Add(CreateSofaDto());
		dto.ChildrenItems.Add(CreateSundriesDto());
		dto.ChildrenItems.Add(CreatePotPlantDto());
		dto.ChildrenItems.Add(CreateDocumentBoxDto());
		
		return dto;
    }
    //【写真】
    private static StorySeekItemDto CreatePhotoDto() {
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKuronoRoomTexture.Photo;
        dto.NameAndDepth = Depth.Photo;
        dto.Position = new VFPosition(110f, 149.5f, 0f);        
        dto.IsTakeOut = false;
        dto.EvidenceId = EvidenceIdPhoto;

        // The photo is created first, so 90 is the first ID in the list.
        EvidenceIdList.Add(dto.EvidenceId);

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.Photo));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }
    //【卒業アルバム】
    private static StorySeekItemDto CreateMyGuraduationDto() {
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKuronoRoomTexture.MyGraduation;
        dto.NameAndDepth = Depth.MyGuraduation;
        dto.Position = new VFPosition(-58f, 140f, 0f);
        dto.EvidenceId = EvidenceIdMyGuraduation;

        EvidenceIdList.Add(dto.EvidenceId);
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        // Two comments are held in one effect, MyGuraduation1 then MyGuraduation2.
        commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.MyGuraduation1));
        commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.MyGuraduation2));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }
    //【ソファ】 
    private static StorySeekItemDto CreateSofaDto() {
        StorySeekItemDto dto = new StorySeekItemDto();

        dto.Texture = StorySeekKuronoRoomTexture.Sofa;
        dto.NameAndDepth = Depth.Sofa;
        dto.Position = new VFPosition(146.5f, -14.5f, 0f);
        dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.Sofa));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }
    //【本棚】
    private static StorySeekItemDto CreateSundriesDto() {
		StorySeekItemDto dto = new StorySeekItemDto();
		
		dto.Texture = StorySeekKuronoRoomTexture.Sundries;
		dto.NameAndDepth = Depth.Sundries;
		dto.Position = new VFPosition(-136f, 216f, 0f);
		// This is the only item in this room with a Rotation set.
		dto.Rotation = -3.78f;
		dto.IsTakeOut = false;

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.Sundries));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }
    //【観葉植物】
    private static StorySeekItemDto CreatePotPlantDto() {
		StorySeekItemDto dto = new StorySeekItemDto();
		
		dto.Texture = StorySeekKuronoRoomTexture.PotPlant;
		dto.NameAndDepth = Depth.PotPlant;
		dto.IsTakeOut = false;
		dto.Position = new VFPosition(32f, -76f, 0f);

        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.PotPlant));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }
    //【書類立て】
    private static StorySeekItemDto CreateDocumentBoxDto() {
		StorySeekItemDto dto = new StorySeekItemDto();
		
		dto.Texture = StorySeekKuronoRoomTexture.DocumentBox;
		dto.NameAndDepth = Depth.DocumentBox;
		dto.Position = new VFPosition(14.5f, -196.5f, 0f);
        dto.EvidenceId = EvidenceIdDocumentBox;

        // The document box is created last, so 92 ends the list.
        EvidenceIdList.Add(dto.EvidenceId);
		dto.IsTakeOut = false;
		
        IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();
        CommentSearchEffect commentEffect = new CommentSearchEffect();
        // Four comments are held in a single CommentSearchEffect, in numbered order from
        // DocumentBox1 to DocumentBox4.
        commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox1));
		commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox2));
		commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox3));
		commentEffect.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox4));
        searchEffectList.Add(commentEffect);
        dto.SearchEffectList = searchEffectList;

        return dto;
    }
}
