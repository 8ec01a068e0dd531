/*
 * Builds the room-search scene: a header panel, plus a background panel that hosts the
 * StorySeekController, a one-shot start animation and the evidence bar. For rooms backed by an
 * event database, it first loads room, object and message rows through chained DAOs and assembles
 * the room into the session. Static flags link full-screen mask objects to the animation and guide
 * panels. A callback or button sets a flag, the matching builder's IsDestroy sees it, and
 * AfterDestroy clears it for the next use. The full guide shows until the user dismisses it once;
 * after that, only the swipe hint appears, and only for rooms with several angles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class StorySeekScene : AbstractVFScene
{
    /// <summary>
    /// These flags are static, so every instance shares them and they persist between visits. Each
    /// one is reset in the AfterDestroy that consumes it.
    /// </summary>
    private static bool IsGuideDestroy = false;
    private static bool IsAnimationMaskDestroy = false;
    /// <summary>
    /// 子要素Depth。
    /// </summary>
    enum Depth
    {
        StorySeekController,
        StorySeekGuideMask,
        StorySeekGuideSwipe,
        StorySeekGuideTap,
        StorySeekGuideWipe,
        StartAnimation,
        StorySeekGuideDisplayMaskButton,
    }
    private static StorySeekRoomDto RoomDto {
        get { return SessionManager.StorySeek.CurrentRoomDto; }
    }
    /// <summary>
    /// The story type name chooses both the music here and the start animation file below.
    /// </summary>
    public override IVFResourceBGM BGM {
        get {
            if(SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString()){
                return ResourceBGM.BGM01;
                
            }else{
                return ResourceBGM.D2BGM01;
            }
        }
    }
    protected override IList<IVFDao> DaoList {
        get {
            // Rooms set up in code through the session's Name have no database file name, so no
            // data is loaded for them.
            if (string.IsNullOrEmpty(SessionManager.StorySeek.EventObjectInfoSqliteFileName)) {
                return null;
            }
            
            IVFResource resource = ResourceSqlite.EventStorySeek;
            IList<IVFDao> result = new List<IVFDao>();
            StorySeekEventRoomInfoDto roomInfoDto = null;

            // Only the room info and home object DAOs are returned. The others are added from
            // inside callbacks, so each query is queued only after the rows it depends on have
            // arrived. roomInfoDto is filled by this DAO's callback and read later, when the room
            // is assembled.
            IVFDao roomInfoDao = new EventStorySeekRoomInfoDao(resource, (dto) => roomInfoDto = dto);
            IVFDao homeDao = new EventStorySeekHomeObjectDao(resource, (homeDtoList) => {
                // The count of objects with a ForwardGroupId above zero decides whether forward
                // objects must also be loaded, and therefore which callback assembles the room.
                int forwardObjectCount = homeDtoList.FindAll(elem => elem.ForwardGroupId > 0).Count;
                
                AddDaoList(new EventStorySeekHomeObjectMessageDao(resource, (homeMessageDtoList) => {
                    foreach (var homeDto in homeDtoList) {
                        // Each object keeps only the messages whose object id matches its own,
                        // sorted by SortNumber. An object with no messages gets an empty list.
                        var filterdMessageDtoList = homeMessageDtoList.FindAll(elem => elem.mObjectId == homeDto.mHomeObjectId);
                        SortMessage(filterdMessageDtoList);
                        homeDto.MessageDtoList = filterdMessageDtoList;
                    }
                    // With no forward objects, the room is complete at this point; otherwise
                    // assembly waits for the forward message callback below.
                    if (forwardObjectCount == 0) {
                        SessionManager.StorySeek.CurrentRoomDto = StorySeekEvent.Create(roomInfoDto, homeDtoList, null);
                    }
                }));
                if (forwardObjectCount != 0) {
                    AddDaoList(new EventStorySeekForwardObjectDao(resource, (forwardDtoList) => {
                        AddDaoList(new EventStorySeekForwardObjectMessageDao(resource, (forwardMessageDtoList) => {
                            foreach (var forwardDto in forwardDtoList) {
                                var filterdMessageDtoList = forwardMessageDtoList.FindAll(elem => elem.mObjectId == forwardDto.mForwardObjectId);
                                SortMessage(filterdMessageDtoList);
                                forwardDto.MessageDtoList = filterdMessageDtoList;
                            }
                            // The session stores this value only while it holds an event file
                            // name, which DaoList checked at the top.
                            SessionManager.StorySeek.CurrentRoomDto = StorySeekEvent.Create(roomInfoDto, homeDtoList, forwardDtoList);
                        }));
                    }));
                }
            });
            
            result.Add(roomInfoDao);
            result.Add(homeDao);
            
            return result;
        }
    }

    private void SortMessage(List<StorySeekEventMessageDto> filterdMessageDtoList){

        if (filterdMessageDtoList == null)
        {
            return;
        }
        
        // Sorts ascending by SortNumber, so 3, 1, 2 becomes 1, 2, 3.
        filterdMessageDtoList.Sort((a, b) =>
        {
            return a.SortNumber - b.SortNumber;
        });
    }
    /// <summary>
    /// パネル達。
    /// </summary>
    /// <value>The panel list.</value>
    public override IList<IVFPanelBuilder> PanelList {
        get {
            var result = new List<IVFPanelBuilder>();
            result.Add(HeaderBuildHelper.CreateStoryHeaderPanel());
            // コントローラー（タッチ認識と子パネルの作成）
            result.Add(CreateControllerPanel());
            return result;
        }
    }
    /// <summary>
    /// コントローラーパネルのBuilderを作る。
    /// </summary>
    /// <returns>The controller panel.</returns>
    private IVFPanelBuilder CreateControllerPanel()
    {
        var panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.Background,
        };
        // This runs when the panel is set up. The controller child receives the panel's parent as
        // its view parent, and then the start animation and the evidence bar are created.
        panelBuilder.AddSetting = (parent) => {
            panelBuilder.Children.Add(CreateControllerBuilder(parent));
            
            var animationBuilder = CreteStartAnimationBuilder();
            animationBuilder.Create();
            
            //エビデンスバーの生成
            EvidenceBarBuildHelper.CreateStorySeekBar();
        };
        return panelBuilder;
    }
    
    /// <summary>
    /// コントローラーのBuilderを作る。
    /// </summary>
    /// <returns>The controller builder.</returns>
    private IVFGameObjectBuilder CreateControllerBuilder(GameObject parent)
    {
        var result = new VFGameObjectBuilder {
            NameAndDepth = Depth.StorySeekController,
            HasBoxCollider = false,
            AddSetting = (gameObject) => {
                // ViewParent is assigned right after AddComponent. It is still in place before
                // use, because Unity calls the controller's Start, where views are built under
                // ViewParent, only after AddComponent has returned.
                gameObject.AddComponent<StorySeekController>();
                SessionManager.StorySeek.ViewParent = parent;
            },
        };
        return result;
    }

    /// <summary>
    /// Start時のアニメーションのBuilderを作る。
    /// </summary>
    /// <returns>Builder</returns>
    private static IVFGameObjectBuilder CreteStartAnimationBuilder()
    {
        var result = new VFLwfBuilder() {
            NameAndDepth = PanelDepth.AnimationPanel,
            IsRepeat = false,
            Callback = () => {
                // When the animation ends, this callback releases the tap-blocking mask, and in
                // tutorial step TD03 it starts the tutorial popup. A user who has not yet
                // dismissed the guide gets the full guide; otherwise, rooms with more than one
                // angle get only the swipe hint.
                IsAnimationMaskDestroy = true;
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD03) {
                    StorySeekTutorialHelper.Create();
                    StorySeekTutorialHelper.SetTutorialNumber(StorySeekTutorialHelper.TutorialSeek.TD03Popup1);
                }
                
                if (!UserPrefs.StorySeekGuideFlag) {
                    CreateGuidePanel().Create();
                } else if (RoomDto.HomeDtoList.Count > 1) {
	                CreateGuideSwipePanel().Create();
	            }
            },
        };
        if(SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString()){
            result.Lwf = new VFResourceLwf("room_start.bytes");
        }else{
            result.Lwf = new VFResourceLwf("investigate_start.bytes");
        }
        // This full-screen mask child blocks taps while the start text plays, until the callback
        // sets IsAnimationMaskDestroy.
        result.Children.Add(CreateDisplayMaskBuilder());
        return result;
    }

    /// <summary>
    /// Start文言表示中の押下判定のBuilder。
    /// </summary>
    /// <returns>The display mask builder.</returns>
    private static IVFGameObjectBuilder CreateDisplayMaskBuilder()
    {
        var result = new VFGameObjectBuilder {
            NameAndDepth = Depth.StorySeekGuideDisplayMaskButton,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.DisplayHeight,
            Position = new VFPosition(0, 0, 0),
            IsDestroy = () => IsAnimationMaskDestroy,
            AfterDestroy = () => {
                // Resetting the static flag lets the mask appear again on the next visit.
                IsAnimationMaskDestroy = false;
            },
        };
        return result;
    }

    /// <summary>
    /// ガイド表示のUIを作る。
    /// </summary>
    /// <returns>ガイドのMaskに展開するButton(StroySeekGuideMask参照)。</returns>
    public static IVFPanelBuilder CreateGuidePanel()
    {
        var PanelBuilder = new VFPanelBuilder();
        PanelBuilder.NameAndDepth = PanelDepth.PopupMask;
        PanelBuilder.Children.Add(CreateStorySeekGuideMaskBuilder());
        PanelBuilder.Children.Add(CreateDisplayMaskButtonBuilder());
     
        // The guide stays until its full-screen button sets IsGuideDestroy. On destruction, the
        // flag is saved in UserPrefs so the full guide is shown only once, and the swipe hint
        // follows if the room has more than one angle.
        PanelBuilder.IsDestroy = () => IsGuideDestroy;
        PanelBuilder.AfterDestroy = () => {
            IsGuideDestroy = false;
            UserPrefs.StorySeekGuideFlag = true;
            if (RoomDto.HomeDtoList.Count > 1) {
                CreateGuideSwipePanel().Create();
            }
        };
        return PanelBuilder;
        
    }

    /// <summary>
    /// 塗りつぶす背景。
    /// </summary>
    /// <returns>The story seek guide mask builder.</returns>
    private static IVFGameObjectBuilder CreateStorySeekGuideMaskBuilder()
    {
        var result = new VFGameObjectBuilder();
        result.NameAndDepth = Depth.StorySeekGuideMask;
        result.Sprite = StorySeekGuideAtlas.Mask;
        // Sliced so the mask sprite stretches to the mask size without distorting its edges.
        result.SpriteType = UIBasicSprite.Type.Sliced;
        result.Position = new VFPosition(0, 0, 0);
        result.Height = ScreenUtil.MaskHeight;
        result.Width = ScreenUtil.MaskWidth;
        result.Children.Add(CreateStorySeekGuideTapBuilder());
        result.Children.Add(CreateStorySeekGuideWipeBuilder());
        return result;
    }
    
    /// <summary>
    /// タップのイラストの作成
    /// </summary>
    /// <returns>The story seek guide builder.</returns>
    private static IVFGameObjectBuilder CreateStorySeekGuideTapBuilder()
    {
        var result = new VFGameObjectBuilder();
        result.NameAndDepth = Depth.StorySeekGuideTap;
        result.Sprite = StorySeekGuideAtlas.Tap;
        // The tap illustration sits in the upper half of the mask, and the swipe illustration is
        // placed in the lower half below.
        result.Position = new VFPosition(-5, 118, 0);
        return result;
    }

    /// <summary>
    /// スワイプのイラストの作成
    /// </summary>
    /// <returns>The story seek guide builder.</returns>
    private static IVFGameObjectBuilder CreateStorySeekGuideWipeBuilder()
    {
        var result = new VFGameObjectBuilder();
        result.NameAndDepth = Depth.StorySeekGuideWipe;
        result.Sprite = StorySeekGuideAtlas.Wipe;
        result.Position = new VFPosition(-5, -117, 0);
        return result;
    }

    /// <summary>
    /// ガイド表示のUIを作る。(スワイプ誘導)
    /// </summary>
    /// <returns>ガイドのMaskに展開するButton(StroySeekGuideMask参照)。</returns>
    public static IVFPanelBuilder CreateGuideSwipePanel()
    {
        var result = new VFPanelBuilder();
        result.NameAndDepth = PanelDepth.PopupMask;
        result.Children.Add(CreateStorySeekGuideSwipeMaskBuilder());
        result.Children.Add(CreateDisplayMaskButtonBuilder());
        // The swipe hint shares IsGuideDestroy with the full guide, so the same kind of
        // full-screen button dismisses either one.
        result.IsDestroy = () => IsGuideDestroy;
        result.AfterDestroy = () => {
            IsGuideDestroy = false;
        };
        return result;
    }

    /// <summary>
    /// スワイプ誘導時の塗りつぶす背景。
    /// </summary>
    /// <returns>The story seek guide mask builder.</returns>
    private static IVFGameObjectBuilder CreateStorySeekGuideSwipeMaskBuilder()
    {
        var result = new VFGameObjectBuilder();
        result.NameAndDepth = Depth.StorySeekGuideMask;
        result.Sprite = StorySeekGuideAtlas.Mask;
        result.SpriteType = UIBasicSprite.Type.Sliced;
        result.Position = new VFPosition(0, 0, 0);
        result.Height = ScreenUtil.MaskHeight;
        result.Width = ScreenUtil.MaskWidth;
        result.Children.Add(CreateStorySeekGuideSwipeBuilder());
        return result;
    }
    
    /// <summary>
    /// スワイプのイラストの作成
    /// </summary>
    /// <returns>The story seek guide builder.</returns>
    private static IVFGameObjectBuilder CreateStorySeekGuideSwipeBuilder()
    {
        var result = new VFGameObjectBuilder();
        result.NameAndDepth = Depth.StorySeekGuideSwipe;
        result.Sprite = StorySeekGuideAtlas.Swipe;
        result.Position = new VFPosition(-20, 4, 0);
        return result;
    }

    /// <summary>
    /// 画面を操作するときのUI。
    /// </summary>
    /// <returns>The display mask builder.</returns>
    private static IVFGameObjectBuilder CreateDisplayMaskButtonBuilder()
    {
        // The button covers the whole display, so a tap anywhere dismisses the guide panel it
        // belongs to.
        var result = new VFButtonBuilder {
            NameAndDepth = Depth.StorySeekGuideDisplayMaskButton,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.DisplayHeight,
            Position = new VFPosition(0, 0, 0),
            OnClick = () => {
                IsGuideDestroy = true;
            },
        };
        return result;
    }
}
