/*
 * Builds the footer evidence bar for the story seek and SNS scenes with the LANNEZO VF builders,
 * keeping its live state in static fields. A public Create call runs an EvidenceDao whose callback
 * stores the rows and builds a panel: background, divider line, caption, a gained/total counter, a
 * horizontal icon scroll and a close button. Gained icons open the evidence detail view, while
 * ungained icons slide a hint box up through the HintStatus states. UpdateGainState raises a flag
 * that rebuilds the counter and icons, and reaching the total shows a completion effect and
 * continues the story. Each IsDestroy delegate reads one flag, and its AfterDestroy clears it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class EvidenceBarBuildHelper
{
    /// <summary>
    /// State machine for the hint box, normally cycling Destroy, SlideIn, Apparent, SlideOut and
    /// back to Destroy; the box's UpdatePosition advances the slides each frame and icon clicks
    /// choose the next state.
    /// </summary>
    private enum HintStatus
    {
        Destroy,   //非表示
        Apparent,  //表示
        SlideIn,   //上がる
        SlideOut,  //下がる
    }

    /// <summary>
    /// Values passed as NameAndDepth to each element; Label is shared by both the caption and the
    /// gained/total counter.
    /// </summary>
    private enum Depth
    {
        HintBox,
        HintLabel,
        Background,
        Label,
        UpdateParts,
        Line,
        CloseButton,
        HintBoxMask,
        SmallIcon,
        CompleteMask,

        SceneMoveButton,
        CompletePrefab
    }


    /// <summary>
    /// Evidence rows from the last DAO callback; icons are built from these in this order, filtered
    /// by SessionManager.EvidenceBar.EvidenceIdList.
    /// </summary>
    private static IList<EvidenceDto> EvidenceList;
    /// <summary>
    /// One-shot destroy requests: each is read by an IsDestroy delegate and set back to false in
    /// the matching AfterDestroy.
    /// </summary>
    private static bool IsHintDestroy;
    private static bool IsHintTextDestroy;
    private static bool IsUpdatePartsDestroy;
    private static bool IsCompleteMaskDestroy;
    /// <summary>
    /// Evidence whose hint or detail is currently shown; 0 means none, and the DAO callbacks and a
    /// closing hint reset it to 0.
    /// </summary>
    private static int CurrentEvidenceId;

    /// <summary>
    /// Hint box Y positions: it starts at -450 off the bottom and rises to -238 at 500 units per
    /// second, so a full slide covers 212 units in about 0.42 s.
    /// </summary>
    private const float DisplayPositionY = -238f;
    private const float DestroyPositionY = -450f;
    private const float SlideSpeed = 500f;

    /// <summary>
    /// Shared, mutable position of the current hint box; UpdatePosition changes its Y and returns
    /// it each frame.
    /// </summary>
    private static LANNEZO.Core.VFPosition Position;
    /// <summary>
    /// Index of the next icon in the scroll view; it sets each icon's X, so it must be 0 before
    /// each build of the icon list.
    /// </summary>
    private static int PositionCounter;
    /// <summary>
    /// Background object captured in AddSetting; the rebuilt update parts and the hint mask are
    /// created under it.
    /// </summary>
    private static GameObject ParentGameobject;
    /// <summary>
    /// Hint box object captured in AddSetting; a replacement hint label is created under it when
    /// another hint is chosen.
    /// </summary>
    private static GameObject HintGameobject;

    /// <summary>
    /// Icon X is StartPositionX + 58 * index: index 0 sits at -100, 1 at -42, 2 at 16, 3 at 74.
    /// </summary>
    private const float StartPositionX = -100f;
    private const float UpDateEvidencePositionX = 58f;

    private static HintStatus Status { get; set; }

    public static void InitStorySeekEvidenceIdList(List<int> evidenceList)
    {
        // Replaces the list of evidence ids for this story; it sets the total shown in the
        // counter, the completion target and which DTOs become icons.
        SessionManager.EvidenceBar.EvidenceIdList = evidenceList;
    }

    public static void CreateStorySeekBar()
    {
        var dao = new EvidenceDao(ResourceSqlite.Evidence, SeekDaoCallback);
        dao.Execute(null);
    }

    public static void CreateStorySnsBar()
    {
        // The callback only logs the size of the evidence id list when the DAO reports true.
        GetEvidenceIdFromEffectDao effectDao = new GetEvidenceIdFromEffectDao(ResourceSqlite.StorySns,
            (result) =>
            {
                if (result == true)
                {
                    Debug.Log("証拠件数:" + SessionManager.EvidenceBar.EvidenceIdList.Count);
                }
                else
                {
                    Debug.Log("証拠件数IDなし");
                }
            });
        effectDao.Execute(null);


        // The evidence rows are loaded separately, and the SNS bar is built in SnsDaoCallback.
        var dao = new EvidenceDao(ResourceSqlite.Evidence, SnsDaoCallback);
        dao.Execute(null);
    }

    public static void UpdateGainState(int evidenceId)
    {
        // Marks the evidence gained and counts it; setting the flag makes the update parts destroy
        // themselves, and their AfterDestroy rebuilds them and checks for completion.
        EvidenceBarPrefs.Gain(evidenceId);
        EvidenceBarPrefs.GainEvidenceCount++;
        IsUpdatePartsDestroy = true;
    }


    private static void SeekDaoCallback(IList<EvidenceDto> evidenceList)
    {
        EvidenceList = evidenceList;
        // A new row set means no hint or detail belongs to it yet, so the selection is cleared.
        CurrentEvidenceId = 0;
        // With no rows, no bar is built at all.
        if (EvidenceList.Count == 0) return;
        CreateSeekBarPanel().Create();
    }

    private static LANNEZO.Core.IVFPanelBuilder CreateSeekBarPanel()
    {
        var builder = SetCommonPanel();

        builder.Children.Add(CreateSeekBarBuilder());

        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateSeekBarBuilder()
    {
        var builder = SetCommonGameObject();

        builder.Children.Add(CreateSeekCloseButtonBuilder());

        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateSeekCloseButtonBuilder()
    {
        var builder = new LANNEZO.Core.VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
        };

        // Only the sprite depends on the story type; a story type other than StorySeek gets the
        // doubt-two variant.
        if (SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString())
        {
            builder.Sprite = EvidenceBarAtlas.SeekCloseButton;
        }
        else
        {
            builder.Sprite = EvidenceBarAtlas.DoubtTwoSeekCloseButton;
        }

        builder.SE = ResourceSE.SE_01;
        builder.Position = new LANNEZO.Core.VFPosition(-189f, -385f, 0f);
        builder.OnClick = builder.OnClick + (() =>
        {
            // The suffix depends on IsPromotionStoryRead: false gives the text that the story is
            // saved, true that it is not.
            var messege = new LANNEZO.Core.VFMessage("調査を中断しますか？\n※ストーリーはセーブ" + (SessionManager.Story.IsPromotionStoryRead == false ?  "されます" : "されません"));
            if (SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString())
            {
                // Only the YES choice has a callback, which moves to My Page; both story types
                // open the same popup.
                PopupBuildHelper.CreateCommonYesNoPopup(
                    messege,
                    PopUpAtlas.ButtonPopupMypage,
                    PopUpAtlas.ButtonPopupContinue,
                    () => //YES
                    {
                        SceneMoveUtil.MyPageSceneMove();
                    },
                    null,
                    PopUpAtlas.CommonMaskBackground);
            }
            else
            {
                PopupBuildHelper.CreateCommonYesNoPopup(
                    messege,
                    PopUpAtlas.ButtonPopupMypage,
                    PopUpAtlas.ButtonPopupContinue,
                    () => //YES
                    {
                        SceneMoveUtil.MyPageSceneMove();
                    },
                    null,
                    PopUpAtlas.CommonMaskBackground);
            }
        });
        // The button is enabled only once the user's registration step has reached SeekScene,
        // comparing the enums by their integer values.
        builder.IsEnabled += () => (int)SessionManager.UserStatus.RegStep >= (int)RegStep.SeekScene;
        return builder;
    }




    private static void SnsDaoCallback(IList<EvidenceDto> evidenceList)
    {
        EvidenceList = evidenceList;
        CurrentEvidenceId = 0;
        // Same empty-list rule as the seek bar: nothing is built when there are no rows.
        if (EvidenceList.Count == 0) return;
        CreateSnsBarPanel().Create();
    }

    private static LANNEZO.Core.IVFPanelBuilder CreateSnsBarPanel()
    {
        var builder = SetCommonPanel();

        builder.Children.Add(CreateSnsBarBuilder());

        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateSnsBarBuilder()
    {
        var builder = SetCommonGameObject();

        builder.Children.Add(CreateSnsCloseButtonBuilder());

        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateSnsCloseButtonBuilder()
    {
        var builder = new LANNEZO.Core.VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = EvidenceBarAtlas.SnsCloseButton,
            SE = ResourceSE.SE_01,
            Position = new LANNEZO.Core.VFPosition(-189f, -385f, 0f),
        };
        builder.OnClick = builder.OnClick + (() =>
        {
            // Same save-notice rule as the seek bar, with the FindFriend wording.
            var messege = new LANNEZO.Core.VFMessage("FindFriendを中断しますか？\n※ストーリーはセーブ" + (SessionManager.Story.IsPromotionStoryRead == false ?  "されます" : "されません"));
            PopupBuildHelper.CreateCommonYesNoPopup(
                messege,
                PopUpAtlas.ButtonPopupMypage,
                PopUpAtlas.ButtonPopupContinue,
                () => //YES
                {
                    SceneMoveUtil.MyPageSceneMove();
                },
                null,
                PopUpAtlas.CommonMaskBackground);
        });
        // Enabled only from the FindFriendScene registration step onward.
        builder.IsEnabled += () => (int)SessionManager.UserStatus.RegStep >= (int)RegStep.FindFriendScene;
        return builder;
    }




    private static LANNEZO.Core.VFPanelBuilder SetCommonPanel()
    {
        // Reset before any icons are built, because each new bar starts its icons at index 0.
        PositionCounter = 0;

        var builder = new LANNEZO.Core.VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.EvidenceBar,
        };

        // Gain state stored for another story is wiped before this story uses it.
        if (EvidenceBarPrefs.StoryId != SessionManager.Story.StoryId)
        {
            EvidenceBarPrefs.ResetPrefs();
        }

        // InitFlag set means the gain state has not yet been tied to this story; InitGainState
        // records the story and zeroes the count.
        if (EvidenceBarPrefs.InitFlag)
        {
            InitGainState();
        }

        // When the bar is built with the stored complete flag set, the finish sequence starts at
        // once without the completion panel.
        if (EvidenceBarPrefs.CompleteFlag)
        {
            LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(finish());
        }
        return builder;
    }

    private static void InitGainState()
    {
        EvidenceBarPrefs.StoryId = SessionManager.Story.StoryId;
        EvidenceBarPrefs.GainEvidenceCount = 0;
        EvidenceBarPrefs.InitFlag = false;
    }

    private static LANNEZO.Core.VFGameObjectBuilder SetCommonGameObject()
    {
        // The background is tiled across the full display width at footer height and centered in
        // the footer: its Y is DisplayBottom plus half the footer height.
        var builder = new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = EvidenceBarAtlas.Background,
            Height = (int)ScreenUtil.FooterHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            SpriteType = UIBasicSprite.Type.Tiled,
            LocalPosition = new LANNEZO.Core.VFPosition(0f, ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight / 2f, 0f),       
        };
        builder.Children.Add(CreateLineBuilder());
        builder.Children.Add(CreateLabelBuilder());
        builder.Children.Add(CreateUpdatePartsBuilder());

        // Stores the created background so later rebuilds and the hint mask have a parent.
        builder.AddSetting += gameObject => ParentGameobject = gameObject;

        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateLineBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Line,
            Height = (int)62,
            Width = (int)297,
            Sprite = EvidenceBarAtlas.Line,
            Position = new LANNEZO.Core.VFPosition(91.5f, -385f, 0f),
            SpriteType = UIBasicSprite.Type.Sliced,
        };
        return builder;
    }




    private static LANNEZO.Core.IVFGameObjectBuilder CreateLabelBuilder()
    {
        var builder = new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = Message.GainEvidenceLabel,
            Font = ResourceFont.MainFont,
            FontSize = 15,
            FontColor = Color.white,
            Width = 126,
            Height = 42,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 2,
            Overflow = UILabel.Overflow.ShrinkContent,
            LocalPosition = new LANNEZO.Core.VFPosition(-108f + 12f, 8f, 0f),
        };



        return builder;
    }




    private static LANNEZO.Core.IVFGameObjectBuilder CreateUpdatePartsBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.UpdateParts,
            LocalPosition = new LANNEZO.Core.VFPosition(0f, 0f, 0f),
        };
        builder.Children.Add(CreateEvidenceStateBuilder());
        builder.Children.Add(CreateEvidenceScrollViewPanel());

        // The whole counter-and-icons group is torn down when UpdateGainState raises the flag.
        builder.IsDestroy = builder.IsDestroy + (() => IsUpdatePartsDestroy);

        builder.AfterDestroy = builder.AfterDestroy + (() =>
        {
            // Clearing the flag first stops the new group from destroying itself at once;
            // resetting the counter lets its icons start again at X = -100.
            IsUpdatePartsDestroy = false;
            PositionCounter = 0;
            CreateUpdatePartsBuilder().Create(ParentGameobject);
            // Completion check: for example, with 5 ids in the list, the fifth UpdateGainState
            // call brings the count to 5 and builds the completion panel.
            if (EvidenceBarPrefs.GainEvidenceCount == SessionManager.EvidenceBar.EvidenceIdList.Count)
            {
                CreateCompleteMaskPanelBuilder().Create();
            }
        });

        return builder;
    }




    private static LANNEZO.Core.IVFGameObjectBuilder CreateEvidenceStateBuilder()
    {
        // The NGUI color tag [ffffff] turns the text after it white, so "2[ffffff]/5" shows a red
        // 2 and a white /5; the numerator is the size of EvidenceFlagDic.
        var builder = new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new LANNEZO.Core.VFMessage(EvidenceBarPrefs.EvidenceFlagDic.Count.ToString() + "[ffffff]/" + SessionManager.EvidenceBar.EvidenceIdList.Count.ToString()),
            Font = ResourceFont.MainFont,
            FontSize = 17,
            Style = FontStyle.Normal,
            FontColor = Color.red,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ResizeFreely,
            LocalPosition = new LANNEZO.Core.VFPosition(-65f - 32f, -25f, 0f),
        };
        return builder;
    }




    private static LANNEZO.Core.IVFPanelBuilder CreateEvidenceScrollViewPanel()
    {
        // Dragging is disabled when there are fewer than 4 ids; with 248 width and 58-unit
        // spacing, about four icons fit.
        var count = SessionManager.EvidenceBar.EvidenceIdList.Count;

        var builder = new LANNEZO.Core.VFScrollViewBuilder()
        {
            NameAndDepth = PanelDepth.EvidenceBarScrollView,
            Height = 49,
            Width = 248,
            Movement = UIScrollView.Movement.Horizontal,
            DisableDragIfFits = count < 4 ? true : false,
            DragEffect = UIScrollView.DragEffect.Momentum,
            LocalPosition = new LANNEZO.Core.VFPosition(106f, 2f, 0f),
        };
        builder.Children.AddRange(CreateEvidenceBuilderList());

        return builder;
    }




    private static IList<LANNEZO.Core.IVFGameObjectBuilder> CreateEvidenceBuilderList()
    {
        var builder = new List<LANNEZO.Core.IVFGameObjectBuilder>();
        // Only rows whose id is in the session list get an icon, so icon order follows
        // EvidenceList rather than the id list, and the counter advances only for those rows.
        foreach (var dto in EvidenceList)
        {
            if (SessionManager.EvidenceBar.EvidenceIdList.Contains(dto.EvidenceId))
            {
                builder.AddRange(CreateEvidenceList(dto));
                PositionCounter++;
            }
        }
        return builder;
    }




    private static IList<LANNEZO.Core.IVFGameObjectBuilder> CreateEvidenceList(EvidenceDto dto)
    {
        IList<LANNEZO.Core.IVFGameObjectBuilder> builder = new List<LANNEZO.Core.IVFGameObjectBuilder>();

        // Each row yields exactly one icon button.
        builder.Add(CreateSmallIconBuilder(dto.EvidenceId, dto.EvidenceBarIcon, dto.ExpandImage, dto.Hint));

        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateSmallIconBuilder(int evidenceId, LANNEZO.Core.IVFTexture smallIcon, LANNEZO.Core.IVFTexture image, LANNEZO.Core.IVFMessage hint)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder()
        {
            NameAndDepth = Depth.SmallIcon,
            LocalPosition = new LANNEZO.Core.VFPosition(StartPositionX + UpDateEvidencePositionX * PositionCounter, 0f, 0f),
            Hover = Color.white, //押したとき色が黒くなるの防ぐ
            Pressed = Color.white, 
        };

        // Gained evidence shows its own icon texture; otherwise the shared not-yet-gained sprite
        // is used.
        if (EvidenceBarPrefs.IsGain(evidenceId))
        {
            builder.Texture = smallIcon;
        }
        else
        {
            builder.Sprite = EvidenceBarAtlas.UngetIcon;
        }


        builder.OnClick = builder.OnClick + new System.Action(() =>
        {
            //情報あり
            if (EvidenceBarPrefs.IsGain(evidenceId))
            {
                // An open hint is dropped at once, without sliding out, before the detail view is
                // handled.
                if (Status == HintStatus.Apparent)
                {
                    IsHintDestroy = true;
                    Status = HintStatus.Destroy;
                }

                switch (EvidenceDetailBuildHelper.Status)
                {
                    case EvidenceDetailBuildHelper.EvidenceDetailSceneStatus.Apparent:
                        // Clicking the evidence already on display does nothing; another one
                        // replaces the detail view.
                        if (CurrentEvidenceId != evidenceId)
                        {
                            EvidenceDetailBuildHelper.IsDestroy = true;
                            EvidenceDetailBuildHelper.EvidenceDetailCreate(image, true);
                            CurrentEvidenceId = evidenceId;
                        }
                        break;

                    case EvidenceDetailBuildHelper.EvidenceDetailSceneStatus.Destroy:
                        EvidenceDetailBuildHelper.EvidenceDetailCreate(image, true);
                        CurrentEvidenceId = evidenceId;
                        break;
                }
            }


            //情報なし
            else
            {
                switch (Status)
                {
                    case HintStatus.Destroy:

                        // A hint with no text opens no box, and the state stays Destroy.
                        if (!string.IsNullOrEmpty(hint.Message))
                        {
                            // The box is created at DestroyPositionY, below the screen, and
                            // SlideIn raises it from there.
                            CreateHintBoxMaskBuilder(hint, DestroyPositionY).Create(ParentGameobject);
                            Status = HintStatus.SlideIn;
                            CurrentEvidenceId = evidenceId;

                        }
                        break;

                    case HintStatus.Apparent:

                        // Another ungained icon swaps only the hint label, keeping the box raised;
                        // clicking the same icon again lowers the box.
                        if (CurrentEvidenceId != evidenceId)
                        {
                            IsHintTextDestroy = true;
                            CreateHintLabelBuilder(hint).Create(HintGameobject);
                            CurrentEvidenceId = evidenceId;
                        }
                        else
                        {
                            Status = HintStatus.SlideOut;
                            CurrentEvidenceId = 0;
                        }
                        break;

                    // Clicks during a slide are ignored until the box stops.
                    case HintStatus.SlideIn:
                        break;

                    case HintStatus.SlideOut:
                        break;
                    
                }
            }
        });
        return builder;
    }




    private static LANNEZO.Core.IVFGameObjectBuilder CreateHintBoxMaskBuilder(LANNEZO.Core.IVFMessage hint, float startPositionY)
    {

        // A button covering the body area under the header, so a tap outside the box also closes
        // the hint.
        var builder = new LANNEZO.Core.VFButtonBuilder()
        {
            NameAndDepth = Depth.HintBoxMask,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.BodyAreaHeightOnlyHeader,
            Position = ScreenUtil.BodyAreaPositionOnlyHeader,
        };

        builder.Children.Add(CreateHintBoxBuilder(hint, startPositionY));

        builder.OnClick = builder.OnClick + (() =>
        {
            Status = HintStatus.SlideOut;
        });
        // The mask and its hint box are removed together once IsHintDestroy is set, either by
        // SlideOut finishing or by a click on gained evidence.
        builder.IsDestroy = builder.IsDestroy + (() => IsHintDestroy);
        builder.AfterDestroy = builder.AfterDestroy + (() =>
        {
            IsHintDestroy = false;
        });

        return builder;
    }




    private static LANNEZO.Core.IVFGameObjectBuilder CreateHintBoxBuilder(LANNEZO.Core.IVFMessage hint, float startPositionY)
    {


        // Each new hint box resets the shared position to its start Y.
        Position = new LANNEZO.Core.VFPosition(0f, startPositionY, 0f);

        var builder = new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = Depth.HintBox,
            Sprite = EvidenceBarAtlas.HintBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = (int)133,
            Width = (int)ScreenUtil.DisplayWidth,
            Position = Position,

            UpdatePosition = () =>
            {
                switch (Status)
                {
                    case HintStatus.SlideOut:
                        // Moving down about 8.3 units per frame at 60 fps; once Y is at or below
                        // -450, it is clamped, the state returns to Destroy and the box is
                        // destroyed.
                        if (DestroyPositionY < Position.Y)
                        {
                            Position.Y -= Time.deltaTime * SlideSpeed;
                        }
                        else
                        {
                            Position.Y = DestroyPositionY;
                            Status = HintStatus.Destroy;
                            IsHintDestroy = true;
                        }
                        break;

                    case HintStatus.SlideIn:
                        // Y can pass -238 for one frame before the next call clamps it and sets
                        // Apparent, which is when clicks swap or close the hint.
                        if (Position.Y < DisplayPositionY)
                        {
                            Position.Y += Time.deltaTime * SlideSpeed;
                        }
                        else
                        {
                            Position.Y = DisplayPositionY;
                            Status = HintStatus.Apparent;
                        }
                        break;

                    case HintStatus.Destroy:
                        break;

                    case HintStatus.Apparent:
                        break;
                }
                return Position;
            }
        };

        builder.Children.Add(CreateHintLabelBuilder(hint));

        // Stores the box so a later hint label can be created inside it.
        builder.AddSetting += gameObject => HintGameobject = gameObject;

        return builder;
    }




    private static LANNEZO.Core.IVFGameObjectBuilder CreateHintLabelBuilder(LANNEZO.Core.IVFMessage hint)
    {
        var builder = new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = Depth.HintLabel,
            Message = hint,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Style = FontStyle.Normal,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ResizeFreely,
            LocalPosition = new LANNEZO.Core.VFPosition(0f, 0f, 0f),
        };

        // Raising IsHintTextDestroy removes the current hint label; AfterDestroy clears the flag
        // again.
        builder.IsDestroy = builder.IsDestroy + (() => IsHintTextDestroy);
        builder.AfterDestroy = builder.AfterDestroy + (() =>
        {
            IsHintTextDestroy = false;
        });
        return builder;
    }




    private static LANNEZO.Core.IVFPanelBuilder CreateCompleteMaskPanelBuilder()
    {
        // Cleared when the panel is built so that it is not removed at once; finish sets it after
        // three seconds.
        IsCompleteMaskDestroy = false;
        var builder = new LANNEZO.Core.VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.CompleteMask,
            Position = new LANNEZO.Core.VFPosition(0f, 0f, 0f),
        };

        builder.Children.Add(CreatePrefabBuilder());
        builder.Children.Add(CreateSceneMoveButtonBuilder());

        builder.IsDestroy = builder.IsDestroy + (() => IsCompleteMaskDestroy);

        builder.AfterDestroy = builder.AfterDestroy + (() =>
        {
            IsCompleteMaskDestroy = false;
        });
        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreatePrefabBuilder()
    {

        var s = new CompleteEffectPrefab();
        // The callback receives the created prefab instance and starts its animation on the scene
        // controller's coroutine runner.
        var builder = new LANNEZO.Core.VFPrefabBuilder(gameObject =>
        {
            var an = gameObject.GetComponent<Animation>();
            LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(an));
        });
        builder.Prefab = s;
        builder.NameAndDepth = Depth.CompleteMask;
        return builder;
    }

    private static LANNEZO.Core.IVFGameObjectBuilder CreateSceneMoveButtonBuilder()
    {

        var builder = new LANNEZO.Core.VFButtonBuilder()
        {
            NameAndDepth = Depth.SceneMoveButton,
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };

        // The finish sequence starts as soon as this builder is made, so the three-second wait
        // begins with the completion panel.
        LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(finish());
        return builder;
    }


    static IEnumerator finish()
    {
        // Stored evidence, chat and SNS progress are cleared before the wait.
        EvidenceBarPrefs.ResetPrefs();
        StoryChatPrefs.ResetPrefs();
        StorySnsPrefs.ResetPrefs();
        yield return new WaitForSeconds(3f);
        // After three seconds the completion panel is removed and the story continues.
        IsCompleteMaskDestroy = true;
        StoryManager.ContinueStory();
    }

    static IEnumerator AnimationCoroutine(Animation animation)
    {
        // The effect's default animation clip plays, by name, half a second after the prefab is
        // created.
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }
}
