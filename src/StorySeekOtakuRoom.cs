/*
 * Builds the data tree for one searchable room: four home angles, each holding searchable items
 * and plain or stateful objects, plus a forward view reached through the floor item. Create resets
 * the shared static state, builds the tree, and only then passes EvidenceIdList to
 * EvidenceBarBuildHelper. The list is filled as a side effect of building, because each
 * evidence-bearing builder appends its id. Two static flags drive what stays on screen:
 * IsWardrobeOpen swaps the closed and open wardrobe buttons, and IsCuffsButtonDestroy removes both
 * cuffs-button objects once that evidence is picked up.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class StorySeekOtakuRoom
{
	/// <summary>
	/// Evidence ids for this room. Each one is appended to EvidenceIdList while its object is
	/// built, and 28 is also checked against EvidenceBarPrefs to decide whether the cuffs pickup
	/// can still run.
	/// </summary>
	private const int EvidenceIdIdleCostume = 27;
	private const int EvidenceIdCuufsButton = 28;
	private const int EvidenceIdPamphlet = 29;
	private const int EvidenceIdSlippers = 30;
	private const int EvidenceIdDustbox = 31;
	private const int EvidenceIdMemo = 32;

	/// <summary>
	/// Read by the IsDestroy predicates of both wardrobe buttons, which test opposite values, so
	/// only one of the two survives for a given value. Create sets it back to false, so the room
	/// always opens with the wardrobe closed.
	/// </summary>
	private static bool IsWardrobeOpen = false;

	/// <summary>
	/// Set to true only in the cuffs pickup callback. Create clears it only while evidence 28 is
	/// not yet gained; otherwise it keeps whatever value it already holds.
	/// </summary>
	private static bool IsCuffsButtonDestroy = false;

	/// <summary>
	/// Collects evidence ids in build order. Create replaces it with a new list each time, so
	/// rebuilding the room does not stack duplicate ids.
	/// </summary>
	private static List<int> EvidenceIdList = new List<int>();

	/// <summary>
	/// Builds the room description; the order of the steps below matters because building fills
	/// EvidenceIdList.
	/// </summary>
	public static StorySeekRoomDto Create()
	{
		// The list must be new before CreateAngleDtoList runs, since the item builders Add to it
		// during construction.
		EvidenceIdList = new List<int>();
		IsWardrobeOpen = false;
		if (!EvidenceBarPrefs.IsGain(EvidenceIdCuufsButton))
		{
			IsCuffsButtonDestroy = false;
		}
		StorySeekRoomDto storySeekRoomDto = new StorySeekRoomDto();
		storySeekRoomDto.HomeDtoList = CreateAngleDtoList();
		storySeekRoomDto.IsLoop = true;
		// The room opens on the first angle in the list, which is the front view.
		storySeekRoomDto.StartIndex = 0;
		// Runs after the tree is built so every id is present. Object initializers run in textual
		// order, so the list ends as 31, 32 (front), 29 (right), 28, 30 (forward view, built
		// through the floor item of the back angle), then 27 (left).
		EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);
		return storySeekRoomDto;
	}

	/// <summary>
	/// The position in this list sets each angle's index (0 front, 1 right, 2 back, 3 left) and
	/// also the order in which evidence ids are collected.
	/// </summary>
	private static IList<StorySeekHomeAngleDto> CreateAngleDtoList()
	{
		IList<StorySeekHomeAngleDto> list = new List<StorySeekHomeAngleDto>();
		list.Add(CreateHomeFrontAngleDto());
		list.Add(CreateHomeRightAngleDto());
		list.Add(CreateHomeBackAngleDto());
		list.Add(CreateHomeLeftAngleDto());
		return list;
	}

	/// <summary>
	/// ChildrenItems are searchable item DTOs with comment effects; ChildrenOthers are plain game
	/// object builders with no search behavior.
	/// </summary>
	private static StorySeekHomeAngleDto CreateHomeFrontAngleDto()
	{
		return new StorySeekHomeAngleDto
		{
			Texture = StorySeekOtakuRoomTexture.BgOtaku1,
			NameAndDepth = Depth.BgRoomFront,
			Rotation = 90f,
			ChildrenItems = 
			{
				CreateDustboxDto(),
				CreateMemoDto(),
				CreatePosterFrontDto(),
				CreateWindowDto()
			},
			ChildrenOthers = 
			{
				CreateFigureBuilder(),
				CreatePcBuilder()
			}
		};
	}

	/// <summary>
	/// Searchable evidence 31 that stays in place (IsTakeOut false). Searching it plays five
	/// comment lines; lines with null speaker and resource arguments carry no attribution.
	/// </summary>
	private static StorySeekItemDto CreateDustboxDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Dustbox;
		storySeekItemDto.NameAndDepth = Depth.Dustbox;
		storySeekItemDto.Position = new VFPosition(-156f, 9f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		storySeekItemDto.EvidenceId = EvidenceIdDustbox;
		// This Add is what registers the item with the evidence bar. Calling the builder outside
		// Create would append to whatever list is current.
		EvidenceIdList.Add(storySeekItemDto.EvidenceId);
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Dustbox1, null, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Dustbox2, null, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Dustbox3, null, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Dustbox4, StorySeekMessage.Yuikawa, "yi0bc.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Dustbox5, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Decorative only: it has no search effect and no evidence id.
	/// </summary>
	private static IVFGameObjectBuilder CreateFigureBuilder()
	{
		return new VFGameObjectBuilder
		{
			Texture = StorySeekOtakuRoomTexture.Figure,
			NameAndDepth = Depth.Figure,
			Position = new VFPosition(0f, 68f, 0f)
		};
	}

	/// <summary>
	/// Evidence 32. Unlike most items it leaves Rotation unset, so it keeps the DTO's default.
	/// Searching it plays eight lines across several speakers.
	/// </summary>
	private static StorySeekItemDto CreateMemoDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Memo;
		storySeekItemDto.NameAndDepth = Depth.Memo;
		storySeekItemDto.Position = new VFPosition(-60f, 64f, 0f);
		storySeekItemDto.IsTakeOut = false;
		storySeekItemDto.EvidenceId = EvidenceIdMemo;
		EvidenceIdList.Add(storySeekItemDto.EvidenceId);
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Memo1, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Memo2, StorySeekMessage.Yuikawa, "yi0be.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Memo3, StorySeekMessage.Shiga, "sg0ag.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Memo4, StorySeekMessage.Muroi, "mr0ag.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Memo5, StorySeekMessage.Yazawa, "yz0ag.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Memo6, StorySeekMessage.Yuikawa, "yi0bg.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Memo7, null, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Memo8, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	private static IVFGameObjectBuilder CreatePcBuilder()
	{
		return new VFGameObjectBuilder
		{
			Texture = StorySeekOtakuRoomTexture.Pc,
			NameAndDepth = Depth.Pc,
			Position = new VFPosition(-27f, 137f, 0f)
		};
	}

	/// <summary>
	/// Searchable but carries no EvidenceId, so it adds nothing to EvidenceIdList.
	/// </summary>
	private static StorySeekItemDto CreatePosterFrontDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.PosterFront;
		storySeekItemDto.NameAndDepth = Depth.PosterFront;
		storySeekItemDto.Position = new VFPosition(64f, 140f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.PosterFront1, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.PosterFront2, StorySeekMessage.Muroi, "mr0ah.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.PosterFront3, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// A single unattributed comment and no evidence.
	/// </summary>
	private static StorySeekItemDto CreateWindowDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Window;
		storySeekItemDto.NameAndDepth = Depth.Window;
		storySeekItemDto.Position = new VFPosition(53f, -167f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Window, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// No Rotation is set here, unlike the front and back angles, which use 90.
	/// </summary>
	private static StorySeekHomeAngleDto CreateHomeRightAngleDto()
	{
		return new StorySeekHomeAngleDto
		{
			Texture = StorySeekOtakuRoomTexture.BgOtaku2,
			NameAndDepth = Depth.BgRoomRight,
			ChildrenItems = 
			{
				CreatePosterRightDto(),
				CreatePamphletDto(),
				CreateBedDto(),
				CreatePanelDto()
			}
		};
	}

	private static StorySeekItemDto CreatePosterRightDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.PosterRight;
		storySeekItemDto.NameAndDepth = Depth.PosterRight;
		storySeekItemDto.Position = new VFPosition(-20f, 38f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.PosterRight1, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.PosterRight2, StorySeekMessage.Yazawa, "yz0aa.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.PosterRight3, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Evidence 29, the only evidence item on the right angle.
	/// </summary>
	private static StorySeekItemDto CreatePamphletDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Pamphlet;
		storySeekItemDto.NameAndDepth = Depth.Pambhlet;
		storySeekItemDto.Position = new VFPosition(127f, -97f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		storySeekItemDto.EvidenceId = EvidenceIdPamphlet;
		EvidenceIdList.Add(storySeekItemDto.EvidenceId);
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Pamphlet1, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Pamphlet2, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Pamphlet3, StorySeekMessage.Muroi, "mr0ah.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Pamphlet4, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Searchable flavor item with two lines and no evidence.
	/// </summary>
	private static StorySeekItemDto CreateBedDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Bed;
		storySeekItemDto.NameAndDepth = Depth.Bed;
		storySeekItemDto.Position = new VFPosition(-37f, -125f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Bed1, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Bed2, StorySeekMessage.Shiga, "sg0aa.bytes", false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Four comment lines and no evidence id.
	/// </summary>
	private static StorySeekItemDto CreatePanelDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Panel;
		storySeekItemDto.NameAndDepth = Depth.Panel;
		storySeekItemDto.Position = new VFPosition(-198f, -54f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Panel1, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Panel2, StorySeekMessage.Yuikawa, "yi0be.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Panel3, StorySeekMessage.Yazawa, "yz0ae.bytes", false),
				new CommentDto(StorySeekOtakuRoomMessage.Panel4, StorySeekMessage.Yuikawa, "yi0bc.bytes", false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Besides door and floor, this view holds the non-clickable cuffs-button object, which shares
	/// its removal flag with the clickable one in the forward view.
	/// </summary>
	private static StorySeekHomeAngleDto CreateHomeBackAngleDto()
	{
		return new StorySeekHomeAngleDto
		{
			Texture = StorySeekOtakuRoomTexture.BgOtaku3,
			NameAndDepth = Depth.BgRoomBack,
			Rotation = 90f,
			ChildrenItems = 
			{
				CreateDoorDto(),
				CreateFloorDto()
			},
			ChildrenOthers = 
			{
				CreateCuffsButtonBuilder()
			}
		};
	}

	private static StorySeekItemDto CreateDoorDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Door;
		storySeekItemDto.NameAndDepth = Depth.Door;
		storySeekItemDto.Position = new VFPosition(-18f, -30f, 0f);
		storySeekItemDto.Rotation = -90f;
		storySeekItemDto.IsTakeOut = false;
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Door, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Has no search effect list. Its NextBackgroundDto is the forward view, and building that view
	/// here is what registers evidence 28 and 30 while the back angle is constructed.
	/// </summary>
	private static StorySeekItemDto CreateFloorDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Floor;
		storySeekItemDto.NameAndDepth = Depth.Floor;
		storySeekItemDto.Position = new VFPosition(-183f, -92f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.NextBackgroundDto = CreateHomeBackForwardAngleDto();
		return storySeekItemDto;
	}

	/// <summary>
	/// The back-view cuffs button can't be clicked. Its IsDestroy reads the shared flag, so when
	/// the forward button's pickup completes, this object is removed as well.
	/// </summary>
	private static IVFGameObjectBuilder CreateCuffsButtonBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.Texture = StorySeekOtakuRoomTexture.CuffsButtonBack;
		vFGameObjectBuilder.NameAndDepth = Depth.CuffsButtonObject;
		vFGameObjectBuilder.Position = new VFPosition(-192f, -65f, 0f);
		vFGameObjectBuilder.IsDestroy += () => IsCuffsButtonDestroy;
		return vFGameObjectBuilder;
	}

	/// <summary>
	/// ChildrenOthers comes before ChildrenItems in the initializer, so id 28 is added before the
	/// slippers' 30.
	/// </summary>
	private static StorySeekForwardAngleDto CreateHomeBackForwardAngleDto()
	{
		return new StorySeekForwardAngleDto
		{
			Texture = StorySeekOtakuRoomTexture.BgOtakuFloor,
			NameAndDepth = Depth.BgRoomBackForward,
			Position = new VFPosition(98f, 49f, 0f),
			Rotation = 90f,
			ChildrenOthers = 
			{
				CreateForwardCuffsButtonBuilder()
			},
			ChildrenItems = 
			{
				CreateSlippersDto()
			}
		};
	}

	/// <summary>
	/// The clickable cuffs button. Its id is registered at build time whether or not the evidence
	/// was already gained.
	/// </summary>
	private static IVFGameObjectBuilder CreateForwardCuffsButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.Texture = StorySeekOtakuRoomTexture.CuffsButtonForward;
		vFButtonBuilder.NameAndDepth = Depth.CuffsButton;
		vFButtonBuilder.Position = new VFPosition(-47f, 9f, 0f);
		vFButtonBuilder.Hover = UnityEngine.Color.white;
		vFButtonBuilder.Pressed = UnityEngine.Color.white;
		vFButtonBuilder.Normal = UnityEngine.Color.white;
		EvidenceIdList.Add(EvidenceIdCuufsButton);
		vFButtonBuilder.OnClick += delegate
		{
			// Once evidence 28 is gained, further clicks do nothing.
			if (!EvidenceBarPrefs.IsGain(EvidenceIdCuufsButton))
			{
				// Chains two effects: the five comment lines first, then the evidence pickup, in
				// the order they are added to the list below.
				SearchEffectBuilder searchEffectBuilder = new SearchEffectBuilder();
				IList<ISearchEffect> list = new List<ISearchEffect>();
				CommentSearchEffect commentSearchEffect = new CommentSearchEffect
				{
					CommentList = 
					{
						new CommentDto(StorySeekOtakuRoomMessage.CuffsButton1, null, null, false),
						new CommentDto(StorySeekOtakuRoomMessage.CuffsButton2, null, null, false),
						new CommentDto(StorySeekOtakuRoomMessage.CuffsButton3, StorySeekMessage.Heroine, null, false),
						new CommentDto(StorySeekOtakuRoomMessage.CuffsButton4, StorySeekMessage.Shiga, null, false),
						new CommentDto(StorySeekOtakuRoomMessage.CuffsButton5, null, null, false)
					}
				};
				// Both flags are false, so closing this effect is not set by tap and no screenshot
				// is requested.
				GetEvidenceSearchEffect getEvidenceSearchEffect = new GetEvidenceSearchEffect
				{
					EvidenceId = EvidenceIdCuufsButton,
					IsTapClose = false,
					IsScreenShot = false
				};
				// Looks up evidence 28 in the evidence resource and stores the returned texture as
				// the pickup's icon through the delegate.
				new StorySeekGetEvidenceDao(ResourceSqlite.Evidence, delegate(IVFTexture texture)
				{
					getEvidenceSearchEffect.IconTexture = texture;
				}, EvidenceIdCuufsButton).Execute();
				list.Add(commentSearchEffect);
				list.Add(getEvidenceSearchEffect);
				searchEffectBuilder.SearchEffectList = list;
				searchEffectBuilder.Create();
				searchEffectBuilder.Callback += delegate
				{
					// Setting the flag makes the IsDestroy predicates of both cuffs builders
					// return true; a notice about the new evidence is then shown.
					IsCuffsButtonDestroy = true;
					NoticeSearchEffect noticeSearchEffect = new NoticeSearchEffect();
					noticeSearchEffect.Text = Message.NoticeGetEvidence;
					noticeSearchEffect.Create();
				};
			}
		};
		// Same predicate as the back-view object, so both cuffs objects follow one flag.
		vFButtonBuilder.IsDestroy += () => IsCuffsButtonDestroy;
		return vFButtonBuilder;
	}

	/// <summary>
	/// Evidence 30, reachable only in the forward view behind the floor item.
	/// </summary>
	private static StorySeekItemDto CreateSlippersDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.Slippers;
		storySeekItemDto.NameAndDepth = Depth.Slippers;
		storySeekItemDto.Position = new VFPosition(49f, -98f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		storySeekItemDto.EvidenceId = EvidenceIdSlippers;
		EvidenceIdList.Add(storySeekItemDto.EvidenceId);
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.Slippers1, StorySeekMessage.Heroine, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Slippers2, StorySeekMessage.Yazawa, null, false),
				new CommentDto(StorySeekOtakuRoomMessage.Slippers3, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Both wardrobe builders are listed, but their IsDestroy predicates are opposite. With the
	/// flag false after Create, the open one's predicate !false is true, so only the closed
	/// wardrobe remains.
	/// </summary>
	private static StorySeekHomeAngleDto CreateHomeLeftAngleDto()
	{
		return new StorySeekHomeAngleDto
		{
			Texture = StorySeekOtakuRoomTexture.BgOtaku4,
			NameAndDepth = Depth.BgRoomLeft,
			ChildrenOthers = 
			{
				CreateWardrobeCloseBuilder(),
				CreateWardrobeOpenBuilder()
			},
			ChildrenItems = 
			{
				CreateIdleCostumeDto()
			}
		};
	}

	/// <summary>
	/// Clicking sets IsWardrobeOpen to true, which makes this button's IsDestroy true. AfterDestroy
	/// then builds a new open button under the same parent, so the two buttons replace each other
	/// in turn.
	/// </summary>
	private static IVFGameObjectBuilder CreateWardrobeCloseBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.Texture = StorySeekOtakuRoomTexture.WardrobeClose;
		builder.NameAndDepth = Depth.WardrobeClose;
		builder.LocalPosition = new VFPosition(-115f, -29f, 0f);
		builder.Normal = UnityEngine.Color.white;
		builder.Pressed = UnityEngine.Color.white;
		builder.Hover = UnityEngine.Color.white;
		builder.OnClick += delegate
		{
			IsWardrobeOpen = true;
		};
		builder.IsDestroy += () => IsWardrobeOpen;
		builder.AfterDestroy += delegate
		{
			// The closure captures builder, so Parent is read at destroy time and the new button
			// lands where this one was.
			CreateWardrobeOpenBuilder().Create(builder.Parent);
		};
		return builder;
	}

	/// <summary>
	/// Mirror of the closed button. A click sets the flag to false, its !IsWardrobeOpen predicate
	/// becomes true, and a new closed button is created in its place.
	/// </summary>
	private static IVFGameObjectBuilder CreateWardrobeOpenBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.Texture = StorySeekOtakuRoomTexture.WardrobeOpen;
		builder.NameAndDepth = Depth.WardrobeOpen;
		// Same LocalPosition as the closed button, so the swap happens in place.
		builder.LocalPosition = new VFPosition(-115f, -29f, 0f);
		builder.Hover = UnityEngine.Color.white;
		builder.Normal = UnityEngine.Color.white;
		builder.Pressed = UnityEngine.Color.white;
		builder.OnClick += delegate
		{
			IsWardrobeOpen = false;
		};
		builder.IsDestroy += () => !IsWardrobeOpen;
		builder.AfterDestroy += delegate
		{
			CreateWardrobeCloseBuilder().Create(builder.Parent);
		};
		return builder;
	}

	/// <summary>
	/// Evidence 27, the only searchable item on the left angle, with one unattributed line.
	/// </summary>
	private static StorySeekItemDto CreateIdleCostumeDto()
	{
		StorySeekItemDto storySeekItemDto = new StorySeekItemDto();
		storySeekItemDto.Texture = StorySeekOtakuRoomTexture.IdleCostume;
		storySeekItemDto.NameAndDepth = Depth.IdleCostume;
		storySeekItemDto.Position = new VFPosition(-91f, 5f, 0f);
		storySeekItemDto.Rotation = 0f;
		storySeekItemDto.IsTakeOut = false;
		storySeekItemDto.EvidenceId = EvidenceIdIdleCostume;
		EvidenceIdList.Add(storySeekItemDto.EvidenceId);
		IList<ISearchEffect> list = new List<ISearchEffect>();
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect
		{
			CommentList = 
			{
				new CommentDto(StorySeekOtakuRoomMessage.IdleCostume, null, null, false)
			}
		};
		list.Add(commentSearchEffect);
		storySeekItemDto.SearchEffectList = list;
		return storySeekItemDto;
	}

	/// <summary>
	/// Each value doubles as an object's name and depth through NameAndDepth. Values run from 0
	/// (BgRoomFront) to 22 (Slippers) in declaration order, so reordering members changes the value
	/// every object gets.
	/// </summary>
	private enum Depth
	{
		BgRoomFront,
		PosterFront,
		Window,
		Figure,
		Pc,
		Memo,
		Dustbox,
		BgRoomRight,
		PosterRight,
		Panel,
		Bed,
		Pambhlet,
		BgRoomBack,
		Door,
		Floor,
		CuffsButtonObject,
		BgRoomLeft,
		WardrobeOpen,
		IdleCostume,
		WardrobeClose,
		BgRoomBackForward,
		CuffsButton,
		Slippers
	}
}
