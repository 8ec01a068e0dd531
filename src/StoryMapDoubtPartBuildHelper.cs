/*
 * Builds the scrolling story-map screen for the entries in SessionManager.StoryMap.DoubtDtoList.
 * The screen has a background, a looping chess board, one piece or clear-animation controller per
 * entry, and a goal piece. It also has a drag field and, while the map is at rest, a panel of
 * arrows and buttons. All motion comes from the static float CurrentPosition, a fractional index
 * into the list; its floor and ceiling are CurrentIndex and ForwardIndex, and whenever they differ
 * the map counts as moving. Dragging writes CurrentPosition directly, while arrows, drag release
 * and popups set TargetPosition, which the drag field's Update eases toward over 0.5 s. Each
 * builder's per-frame Update reads this shared state, controls and overlays destroy themselves
 * once movement starts and are rebuilt at the next rest, and Create must run first because it
 * resets the static flags and picks the starting index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapDoubtPartBuildHelper
{
    #region 定数
    /// <summary>
    /// Per-row scale step: piece sizes are powers of it, and the board and goal scale by its
    /// square, 1.15 × 1.15 = 1.3225, across one board loop or one index step.
    /// </summary>
    private const float SquareMagnification = 1.15f;
    #endregion

    #region enum
    private enum BackgroundDepth
    {
        Background,
    }

    private enum ChessBoardDepth
    {
        ChessBoard,
    }

    /// <summary>
    /// Values follow declaration order, so Doubt9Piece is 9 and Doubt1Piece is 17, the same range
    /// CreateChessPieceBuilder produces with 17 - doubtIndex.
    /// </summary>
    private enum ChessPieceDepth
    {
        ClearAnimationController,
        Goal,
        TopBlur,
        Dummy6Piece,
        Dummy5Piece,
        Dummy4Piece,
        Dummy3Piece,
        Dummy2Piece,
        Dummy1Piece,
        Doubt9Piece,
        Doubt8Piece,
        Doubt7Piece,
        Doubt6Piece,
        Doubt5Piece,
        Doubt4Piece, 
        Doubt3Piece,
        Doubt2Piece,
        Doubt1Piece,
        SelectedDoubtPiece,
        ClearAnimation,

        ReadButtonBackground,

        DragField,
    }

    /// <summary>
    /// ReadEndButton is reused as the name and depth of several builders that
    /// CreateControlPanelBuilder chooses between.
    /// </summary>
    private enum ControlDepth
    {
        ReadEndButton,      //読む
        NewIcon,
        ReadDoubtButton,    //読む
        NextLoveStoryButton,
        ChapterProgressLabel,
        EndButton,
        RankButton,         //ランクアップ

        Mask,

        PlayStatus,
        EarlyClearBonusLabel,
        AppliInsentiveBonusLabel,

        UpArrow,
        DownArrow,
        RankQuestionIcon,
    }
    #endregion

    #region enum
    /// <summary>
    /// Immutable local x, y and scale of a piece; the tables below hold one per board cell, and
    /// GetChessPiecePosition returns interpolated ones.
    /// </summary>
    private class ChessPiecePosition
    {
        public float X { get; private set; }
        public float Y { get; private set; }
        public float Magnification { get; private set; }

        public ChessPiecePosition(float x, float y, float magnification)
        { 
            X = x;
            Y = y;
            Magnification = magnification;
        }

        /// <summary>
        /// Centre-column form with x fixed at 0, used for the row table ChessBoardY.
        /// </summary>
        public ChessPiecePosition(float y, float magnification) : this(0f, y, magnification)
        {
        }

        /// <summary>
        /// Copies y and scale from a row entry and swaps in a column x, so every cell in a row
        /// shares its height and size.
        /// </summary>
        public ChessPiecePosition(ChessPiecePosition position, float x) : this(x, position.Y, position.Magnification)
        {
        }
    }

    /// <summary>
    /// Random parameters for Wiggle, one pair of sine terms per axis; each field draws its own
    /// factor and each amplitude its own sign, so separate instances sway differently.
    /// </summary>
    private class WiggleDto
    {
        /// <summary>
        /// Random.Range with float bounds includes both ends, giving a factor from 0.8 to 1 on
        /// every read.
        /// </summary>
        private static float RandomMagnification
        {
            get { return UnityEngine.Random.Range(0.8f, 1f); }
        }

        /// <summary>
        /// Random.value lies in [0, 1], so each read yields -1 or 1 with about even odds.
        /// </summary>
        private static float RandomSign
        {
            get { return (UnityEngine.Random.value > 0.5f)? -1f : 1f; }
        }

        /// <summary>
        /// Initializers run once per new WiggleDto, so a button keeps fixed parameters for its
        /// lifetime; ampX, for example, lands between -5 and -4 or between 4 and 5.
        /// </summary>
        public readonly float freqX = 0.3f * RandomMagnification;
        public readonly float ampX = 5f * RandomMagnification * RandomSign;
        public readonly float octavesX = 1f * RandomMagnification;
        public readonly float ampMultX = 0.5f * RandomMagnification * RandomSign;
        public readonly float timeMagX = 1.2f * RandomMagnification;
        public readonly float freqY = 0.3f * RandomMagnification;
        public readonly float ampY = 5f * RandomMagnification * RandomSign;
        public readonly float octavesY = 1f * RandomMagnification;
        public readonly float ampMultY = 0.5f * RandomMagnification * RandomSign;
        public readonly float timeMagY = 1f * RandomMagnification;
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// Read through to the session on every access rather than cached; every index in this class
    /// (CurrentIndex, doubtIndex, TargetPosition) addresses this list.
    /// </summary>
    private static IList<StoryMapDoubtDto> DoubtDtoList
    {
        get { return SessionManager.StoryMap.DoubtDtoList; }
    }

    /// <summary>
    /// Entry at the floor of CurrentPosition: the resting entry, or the lower of the two neighbours
    /// while moving in either direction.
    /// </summary>
    private static StoryMapDoubtDto CurrentDto
    {
        get { return DoubtDtoList[CurrentIndex]; }
    }

    /// <summary>
    /// True exactly when CurrentPosition has a fractional part: 2.0 gives floor 2 and ceil 2
    /// (false), 2.3 gives 2 and 3 (true). Controls, overlays, the goal swap and the clear animation
    /// all key off this.
    /// </summary>
    private static bool IsMove
    {
        get { return CurrentIndex != ForwardIndex; }
    }

    /// <summary>
    /// 1.3225, the board scale reached at the end of each loop in CreateChessBoardBuilder.
    /// </summary>
    private static readonly float ForwardMagnification = SquareMagnification * SquareMagnification;

    /// <summary>
    /// Scroll position in list-index units, shared by every builder; each writer clamps it or
    /// interpolates between clamped values, so it stays within [0, Count - 1].
    /// </summary>
    private static float CurrentPosition;
    /// <summary>
    /// Whole index to ease toward, or null when no snap is pending; set by the arrows, drag
    /// release, the end popup callback and the entry-popup flag, and cleared by the drag field when
    /// the ease completes.
    /// </summary>
    private static int? TargetPosition;
    /// <summary>
    /// True while a clear animation runs; it hides the arrows, holds back the next-buttons'
    /// fade-in, fades the top blur and swaps the goal to its open texture.
    /// </summary>
    private static bool IsAnimationPlay;
    /// <summary>
    /// Set when the next-season button finishes fading in; the mask panel destroys itself once this
    /// is true.
    /// </summary>
    private static bool IsMaskDestroy;

    /// <summary>
    /// Y and scale per even row 0 to 10; row 2 is the resting row (scale 1.15^0 = 1) and row 0 is
    /// one step nearer (1.3225). Static initializers run in textual order, so this table must stay
    /// above ChessBoardPosition, which reads it. Rows 8 and 10 share y -29, where piece alpha is 0.
    /// </summary>
    private static readonly Dictionary<int, ChessPiecePosition> ChessBoardY = new Dictionary<int, ChessPiecePosition>
    {
        {0x0,new ChessPiecePosition(-109f,CalcPieceMagnification(0))},
        {0x2,new ChessPiecePosition(-79f,CalcPieceMagnification(2))},
        {0x4,new ChessPiecePosition(-57.5f,CalcPieceMagnification(4))},
        {0x6,new ChessPiecePosition(-39.5f,CalcPieceMagnification(6))},
        {0x8,new ChessPiecePosition(-29f,CalcPieceMagnification(8))},
        {0xa,new ChessPiecePosition(-29f,CalcPieceMagnification(10))}
    };

    /// <summary>
    /// Board cells keyed by (column, row), with column -1 for left, 0 for centre and 1 for right;
    /// left and right x mirror each other and narrow toward far rows, from ±168 at row 0 to ±48.5
    /// at row 10. GetChessPiecePosition only forms keys from these columns and even rows 0–10, so
    /// each lookup finds an entry.
    /// </summary>
    private static readonly Dictionary<Vector2, ChessPiecePosition> ChessBoardPosition = new Dictionary<Vector2, ChessPiecePosition>
    {
        // 左
        {new Vector2(-1,0x0),new ChessPiecePosition(ChessBoardY[0x0],-168f)},
        {new Vector2(-1,0x2),new ChessPiecePosition(ChessBoardY[0x2],-125.5f)},
        {new Vector2(-1,0x4),new ChessPiecePosition(ChessBoardY[0x4],-96f)},
        {new Vector2(-1,0x6),new ChessPiecePosition(ChessBoardY[0x6],-72f)},
        {new Vector2(-1,0x8),new ChessPiecePosition(ChessBoardY[0x8],-51.5f)},
        {new Vector2(-1,0xa),new ChessPiecePosition(ChessBoardY[0xa],-48.5f)},
        // 中
        {new Vector2(0,0x0),new ChessPiecePosition(ChessBoardY[0x0],0f)},
        {new Vector2(0,0x2),new ChessPiecePosition(ChessBoardY[0x2],0f)},
        {new Vector2(0,0x4),new ChessPiecePosition(ChessBoardY[0x4],0f)},
        {new Vector2(0,0x6),new ChessPiecePosition(ChessBoardY[0x6],0f)},
        {new Vector2(0,0x8),new ChessPiecePosition(ChessBoardY[0x8],0f)},
        {new Vector2(0,0xa),new ChessPiecePosition(ChessBoardY[0xa],0f)},
        // 右
        {new Vector2(1,0x0),new ChessPiecePosition(ChessBoardY[0x0],168f)},
        {new Vector2(1,0x2),new ChessPiecePosition(ChessBoardY[0x2],125.5f)},
        {new Vector2(1,0x4),new ChessPiecePosition(ChessBoardY[0x4],96f)},
        {new Vector2(1,0x6),new ChessPiecePosition(ChessBoardY[0x6],72f)},
        {new Vector2(1,0x8),new ChessPiecePosition(ChessBoardY[0x8],51.5f)},
        {new Vector2(1,0xa),new ChessPiecePosition(ChessBoardY[0xa],48.5f)},
    };

    private static int CurrentIndex
    {
        // Floor of CurrentPosition: the entry the map rests on, or the lower neighbour while
        // moving.
        get { return Mathf.FloorToInt(CurrentPosition); }
    }

    private static int ForwardIndex
    {
        // Ceiling of CurrentPosition; equal to CurrentIndex at rest.
        get { return Mathf.CeilToInt(CurrentPosition); }
    }

    private static float ProgressRate
    {
        // Fraction of the way from CurrentIndex to ForwardIndex; CurrentPosition is never
        // negative, so % 1 yields [0, 1), e.g. 2.75 gives 0.75.
        get { return CurrentPosition % 1f; }
    }
    #endregion

    #region メソッド
    /// <summary>
    /// Resets the shared state, then assembles the root builder; its three fixed children are built
    /// now, while the control panel is built lazily from the root's Update.
    /// </summary>
    public static IVFGameObjectBuilder Create()
    {
        // Must come before InitEndPopup, which reads CurrentIndex.
        InitCurrentPosition();
        // Static flags outlive any previous build of this screen, so they are cleared on each
        // Create.
        IsAnimationPlay = false;
        IsMaskDestroy = false;

        // The pending end popup is only offered from this registration step onward.
        if (SessionManager.UserStatus.RegStep >= UStatusRegStep.DOUBT_ONE_CLEAR)
        {
            InitEndPopup();
        }

        // Captured by the lambdas below; set when the root GameObject is created and later used as
        // the parent of each control panel.
        GameObject parent = null;
        // Guards against a second control panel; the panel's AfterDestroy clears it.
        bool hasControl = false;

        VFGameObjectBuilder parentBuilder = new VFGameObjectBuilder(gameObject =>
        {
            parent = gameObject;
        })
        {
            Name = "DoubtParent",
            Children =
            {
                CreateBackgroundBuilder(),
                CreateChessBoardPanelBuilder(),
                CreateChessPiecePanelBuilder()
            },
            Update = delegate
            {
                if (hasControl)
                {
                    return;
                }

                // 動いている間はコントローラは生成しない
                if (IsMove)
                {
                    return;
                }

                // At rest with no panel: build controls for the current entry. The panel removes
                // itself once movement starts, and hasControl then drops back so the next rest
                // rebuilds it for the new entry.
                VFPanelBuilder builder = CreateControlPanelBuilder();
                builder.IsDestroy += () => IsMove;
                builder.AfterDestroy += () =>
                {
                    hasControl = false;
                };
                builder.Create(parent);

                hasControl = true;
            }
        };

        // Tutorial steps start their guide here; in TD15 the arrow and read buttons also register
        // actions with the helper when the controls are built.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15Popup1Arrow1);
        }
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA02)
        {
            StoryMapTutorialHelper.Create();
            StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TA02Guide);
        }

        // Added after the control handler, so it runs second each frame. While
        // IsFromDoubtTwoEntryPopup stays set it aims one index ahead every frame, so the map keeps
        // stepping forward until ClampPosition holds it at the last entry or the next-season
        // button clears the flag.
        parentBuilder.Update += () =>
        {
            // tutorialのtriggerを飛ばして2枚目に移動した際のフラグ検査処理
            if (SessionManager.StoryMap.IsFromDoubtTwoEntryPopup)
            {
                TargetPosition = (int)ClampPosition(CurrentPosition + 1);
            }
        };

        return parentBuilder;
    }

    // 背景
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = BackgroundDepth.Background,
            LocalPosition = new VFPosition(0f, 104f),
            Texture = StoryMapDoubtPartTexture.Background
        };
    }

    // 駒盤面のパネル
    private static IVFPanelBuilder CreateChessBoardPanelBuilder()
    {
        // Soft clip with zero softness gives a hard rectangle the full display width and 270 units
        // tall, centred on the panel at y -207, so the scaled and shifted board is cut to that
        // strip.
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MapChessBoard,
            LocalPosition = new VFPosition(0f, -207f),
            Children =
            {
                CreateChessBoardBuilder()
            },
            AddSetting = gameObject =>
            {
                UIPanel panel = gameObject.GetComponent<UIPanel>();
                panel.clipping = UIDrawCall.Clipping.SoftClip;
                panel.clipSoftness = new Vector2(0f, 0f);
                panel.baseClipRegion = new Vector4(0f, 0f, ScreenUtil.DisplayWidth, 270f);
            }
        };
    }

    // 駒盤面
    private static IVFGameObjectBuilder CreateChessBoardBuilder()
    {
        // Captured and rewritten by Update; scale 1 and y 0 are the board's state at the start of
        // each loop.
        float scale = 1f;
        VFPosition position = new VFPosition(0f, 0f, 0f);

        return new VFGameObjectBuilder
        {
            NameAndDepth = ChessBoardDepth.ChessBoard,
            Texture = StoryMapDoubtPartTexture.ChessBoard,
            LocalScale = new Vector3(scale, scale, scale),
            Update = () =>
            {
                // The board loop repeats every half index step, matching pieces that move two rows
                // per index. ProgressRate 0.25 gives 0.5, scale 1.16125 and y -35; at 0.5 it wraps
                // to 0, scale 1 and y 0.
                float localPosition = (ProgressRate * 2f) % 1f;

                scale = CalcProgress(1f, ForwardMagnification, localPosition);
                position.Y = -70f * localPosition;
            },
            UpdatePosition = () => position,
            UpdateScale = () => new Vector3(scale, scale, 1f)
        };
    }

    // 駒シートのパネル
    private static IVFPanelBuilder CreateChessPiecePanelBuilder()
    {
        // Pieces, clear controllers, read background, drag field and goal all share this panel;
        // its clip is display-wide and 640 tall, centred 26 units below the panel origin.
        VFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MapChessPiece,
            Children =
            {
                CreateTopBlurBuilder()
            },
            AddSetting = gameObject =>
            {
                UIPanel panel = gameObject.GetComponent<UIPanel>();
                panel.clipping = UIDrawCall.Clipping.SoftClip;
                panel.clipSoftness = new Vector2(0f, 0f);
                panel.baseClipRegion = new Vector4(0f, -26f, ScreenUtil.DisplayWidth, 640f);
            }
        };

        // One child per entry in list order, so doubtIndex matches the index CurrentIndex uses;
        // entries flagged IsClearAnimation get an animation controller instead of a visible piece.
        for (int doubtIndex = 0; doubtIndex < DoubtDtoList.Count; doubtIndex++)
        {
            StoryMapDoubtDto doubtDto = DoubtDtoList[doubtIndex];

            if (doubtDto.IsClearAnimation)
            {
                builder.Children.Add(CreateClearAnimationControlBuilder(doubtIndex));
            }
            else
            {
                builder.Children.Add(CreateChessPieceBuilder(doubtIndex, doubtDto));
            }
        }

        builder.Children.Add(CreateReadBackgroundBuilder());
        builder.Children.Add(CreateDragFieldBuilder());
        builder.Children.Add(CreateGoalBuilder());

        return builder;
    }

    // ゴールの駒
    private static IVFGameObjectBuilder CreateGoalBuilder()
    {
        // Goal scale is 1.15^((index - 9) × 2): 1 when the map rests on index 9, about 0.756 at
        // index 8, shrinking by 1.3225 per step below that.
        float magnification = CalcGoalMagnification();
        // The centre rises by half of 572 × (scale - 1): scale 1 gives y 207, and scale 0.756
        // gives about 207 - 69.8 = 137.2.
        VFPosition position = new VFPosition(0f, 207f + (572f * magnification - 572f) / 2, 0f);

        // Declared before assignment so AfterDestroy can reach builder.Parent; that lambda only
        // runs after construction.
        VFGameObjectBuilder builder = null;
        builder = new VFGameObjectBuilder
        {
            NameAndDepth = ChessPieceDepth.Goal,
            LocalPosition = position,
            LocalScale = new Vector3(magnification, magnification, 1f),
            Texture = StoryMapDoubtPartTexture.Goal,
            Update = () =>
            {
                magnification = CalcGoalMagnification();
            },
            UpdatePosition = () =>
            {
                position.Y = 207f + (572f * magnification - 572f) / 2;
                return position;
            },
            UpdateScale = () => new Vector3(magnification, magnification, 1f),
            IsDestroy = () => IsAnimationPlay,
            AfterDestroy = () =>
            {
                // When a clear animation starts, the open goal is created under the same parent;
                // CreateGoalOpenBuilder swaps back once the map moves, so the two alternate.
                CreateGoalOpenBuilder().Create(builder.Parent);
            }
        };

        return builder;
    }

    // ゴールの駒 次のストーリーが解放された状態
    private static IVFGameObjectBuilder CreateGoalOpenBuilder()
    {
        // Same geometry and per-frame scaling as the closed goal; only the texture and the destroy
        // condition differ.
        float magnification = CalcGoalMagnification();
        VFPosition position = new VFPosition(0f, 207f + (572f * magnification - 572f) / 2, 0f);

        VFGameObjectBuilder builder = null;
        builder = new VFGameObjectBuilder
        {
            NameAndDepth = ChessPieceDepth.Goal,
            LocalPosition = position,
            LocalScale = new Vector3(magnification, magnification, 1f),
            Texture = StoryMapDoubtPartTexture.GoalOpen,
            Update = () =>
            {
                magnification = CalcGoalMagnification();
            },
            UpdatePosition = () =>
            {
                position.Y = 207f + (572f * magnification - 572f) / 2;
                return position;
            },
            UpdateScale = () => new Vector3(magnification, magnification, 1f),
            IsDestroy = () => IsMove,
            AfterDestroy = () =>
            {
                // Moving away restores the closed goal, which reopens only when another clear
                // animation sets IsAnimationPlay.
                CreateGoalBuilder().Create(builder.Parent);
            }
        };

        return builder;
    }

    // ぼかし演出
    private static IVFGameObjectBuilder CreateTopBlurBuilder()
    {
        float timer = 0f;
        float progressRate = 0f;
        UITexture uiTexture = null;
        float alpha = 1f;
        bool isAnimation = false;

        return new VFGameObjectBuilder(gameObject =>
        {
            uiTexture= gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        })
        {
            NameAndDepth = ChessPieceDepth.TopBlur,
            LocalPosition = new VFPosition(0f, -75f, 0f),
            Texture = StoryMapDoubtPartTexture.TopBlur,
            Update = () =>
            {
                // Latches the start of a clear animation; once latched, the fade continues even if
                // IsAnimationPlay clears, and only movement resets it.
                if (!isAnimation)
                {
                    if (IsAnimationPlay)
                    {
                        isAnimation = true;
                    }
                }

                if (isAnimation)
                {
                    timer += Time.deltaTime;
                    // Alpha falls linearly from 1 to 0 over 0.2 s (0.1 s gives 0.5) and then stays
                    // at 0.
                    progressRate = Mathf.Clamp01(1 - (timer / 0.2f));

                    alpha = progressRate;
                    
                    // Leaving the entry restores full alpha and rearms the latch for the next
                    // animation.
                    if(IsMove)
                    {
                        isAnimation = false;
                        timer = 0f;
                        progressRate = 0f;
                        alpha = 1f;
                    }
                }
                uiTexture.alpha = alpha;
            }
        };
    }

    // 読みたいストーリー駒
    private static IVFGameObjectBuilder CreateChessPieceBuilder(int doubtIndex, StoryMapDoubtDto doubtDto)
    {
        GameObject piece = null;
        UITexture uiTexture = null;
        // Starts hidden; the first Update computes the real alpha from the piece's row.
        float alpha = 0f;
        ChessPiecePosition chessPiecePosition = GetChessPiecePosition(doubtIndex);
        VFPosition position = new VFPosition(chessPiecePosition.X, chessPiecePosition.Y, 0f);
        Vector3 scale = new Vector3(chessPiecePosition.Magnification, chessPiecePosition.Magnification, 1f);
        bool isSelected = false;
        bool isVisible = true;

        // The filled vertical type lets fillAmount hide the off texture completely while the
        // selected overlay covers it, leaving alpha free for the row fade.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
        {
            piece = gameObject;
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
            uiTexture.type = UIBasicSprite.Type.Filled;
            uiTexture.fillDirection = UIBasicSprite.FillDirection.Vertical;
        })
        {
            // 17 - doubtIndex equals the ChessPieceDepth value of the matching DoubtNPiece: index
            // 0 gives 17 (Doubt1Piece), index 8 gives 9 (Doubt9Piece), and index 9 gives 8
            // (Dummy1Piece).
            Name = "DoubtPiece" + (doubtIndex + 1),
            Depth = 17 - doubtIndex,
            Texture = doubtDto.ChessPieceOff,
            LocalPosition = position,
            LocalScale = scale,
            Update = () =>
            {
                // Recomputed every frame from CurrentPosition; position and scale are changed in
                // place and returned by UpdatePosition and UpdateScale.
                chessPiecePosition = GetChessPiecePosition(doubtIndex);
                position.X = chessPiecePosition.X;
                position.Y = chessPiecePosition.Y;
                scale.x = chessPiecePosition.Magnification;
                scale.y = scale.x;

                // Alpha fades across the 5 units above the nearest row (y -109 to -104) and below
                // the far cut (-34 to -29): y -106.5 and y -31.5 both give 0.5, while rows 0, 8
                // and 10 themselves give 0.
                if (position.Y < -109f)
                {
                    alpha = 0f;
                }
                else if (position.Y < -104f)
                {
                    alpha = (position.Y + 109f) / 5f;
                }
                else if (position.Y > -29f)
                {
                    alpha = 0f;
                }
                else if (position.Y > -34)
                {
                    alpha = (-29f - position.Y) / 5f;
                }
                else
                {
                    alpha = 1f;
                }
            },
            UpdatePosition = () => position,
            UpdateScale = () => scale
        };

        // Handlers added with += run after the Update above, in the order added: apply alpha,
        // maybe spawn the overlay, then apply fill.
        builder.Update += () => 
        {
            uiTexture.alpha = alpha;
        };
        builder.Update += delegate
        {
            // Allows one overlay per rest; the flag is set on creation and cleared by the
            // overlay's AfterDestroy.
            if(isSelected)
            {
                return;
            }

            if(IsMove)
            {
                return;
            }

            if (doubtIndex != CurrentIndex)
            {
                return;
            }

            // The on-texture overlay fades in as a child of this piece; when its fade completes,
            // isVisible goes false and the fill hides the off texture beneath it.
            VFGameObjectBuilder selectedBuilder = CreateSelectedChessPieceBuilder(doubtDto.ChessPieceOn, () =>
            {
                isVisible = false;
            });
            // Moving away destroys the overlay and shows the off texture again.
            selectedBuilder.IsDestroy += () => IsMove;
            selectedBuilder.AfterDestroy += () =>
            {
                isSelected = false;
                isVisible = true;
            };
            selectedBuilder.Create(piece);

            isSelected = true;
        };
        builder.Update += () =>
        {
            uiTexture.fillAmount = isVisible ? 1f : 0f;
        };

        return builder;
    }

    // 選択された駒
    private static VFGameObjectBuilder CreateSelectedChessPieceBuilder(IVFTexture texture, Action callback)
    {
        float timer = 0f;
        float progressRate = 0f;
        UITexture uiTexture = null;

        return new VFGameObjectBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = 0f;
        })
        {
            NameAndDepth = ChessPieceDepth.SelectedDoubtPiece,
            Texture = texture,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Update = () =>
            {
                timer += Time.deltaTime;
                // Linear fade over 0.07 s; from the frame it reaches 1 onward, callback runs every
                // frame.
                progressRate = Mathf.Clamp01(timer / 0.07f);

                uiTexture.alpha = progressRate;

                if (progressRate == 1f)
                {
                    callback();
                }
            }
        };
    }

    // 駒のクリア演出を司るコントローラ
    private static IVFGameObjectBuilder CreateClearAnimationControlBuilder(int doubtIndex)
    {
        bool isSelected = false;
        GameObject obj = null;

        return new VFGameObjectBuilder(gameObject =>
        {
            obj = gameObject;
        })
        {
            NameAndDepth = ChessPieceDepth.ClearAnimationController,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Update = delegate
            {
                if (isSelected)
                {
                    return;
                }

                // While moving, the shared flag is forced off, so other builders stop treating the
                // animation as running.
                if (IsMove)
                {
                    IsAnimationPlay = false;
                    return;
                }

                // Only the controller for the resting entry plays; other clear entries wait.
                if (doubtIndex != CurrentIndex)
                {
                    return;
                }

                // Spawns the prefab under this controller and marks the animation as running; the
                // prefab goes when the map moves, and isSelected stops a respawn on later frames
                // of the same rest.
                VFPrefabBuilder builder = CreateClearAnimationBuilder();
                builder.IsDestroy += () => IsMove;
                builder.AfterDestroy += () =>
                {
                    isSelected = false;
                };
                builder.Create(obj);

                isSelected = true;
                IsAnimationPlay = true;
            }
        };
    }

    // 駒のクリア演出
    private static VFPrefabBuilder CreateClearAnimationBuilder()
    {
        VFDebug.LogMethodStart();

        return new VFPrefabBuilder(gameObject =>
        {
            DoubtMapClearAnimationController controller = gameObject.GetComponent<DoubtMapClearAnimationController>();

            // The first play in the session uses the normal animation; once OnAnimationEnd has
            // recorded it, later plays use the short one.
            if (SessionManager.StoryMap.IsClearAnimationPlayed)
            {
                controller.PlayShort();
            }
            else
            {
                controller.PlayNormal();
            }
        })
        {
            Prefab = new DoubtMapClearPrefab(),
            NameAndDepth = ChessPieceDepth.ClearAnimation,
            AddSetting = gameObject =>
            {
                // The end of the animation clears IsAnimationPlay, which shows the arrows again
                // and lets the next-buttons fade in.
                gameObject.GetComponentInChildren<VFAnimationController>().OnAnimationEnd += () =>
                {
                    IsAnimationPlay = false;
                    SessionManager.StoryMap.IsClearAnimationPlayed = true;
                };
            }
        };
    }

    // DragField
    private static IVFGameObjectBuilder CreateDragFieldBuilder()
    {
        // Last reported drag path; non-null only from the first usable drag event until release,
        // so release handling runs once per gesture.
        IList<VFPosition> dragPositionList = null;
        // Recent speeds in index units per second, at most 10, oldest removed first.
        IList<float> inertiaList = new List<float>();
        float timer = 0f;
        float progressRate = 0f;
        // Position at which the current ease began; null between eases.
        float? startPosition = null;
        // Display-wide, 628-unit-tall area at y -20 that receives the drags.
        return new VFGameObjectBuilder
        {
            NameAndDepth = ChessPieceDepth.DragField,
            LocalPosition = new VFPosition(0f, -20f, 0f),
            Height = 628,
            Width = (int)ScreenUtil.DisplayWidth,
            OnDrag = positionList =>
            {
                // UIEventListnerからのnullなので
                if (positionList == null)
                {
                    // すでにリセットされていたら何もしない
                    if (dragPositionList == null)
                    {
                        return;
                    }
                    
                    dragPositionList = null;    // パラレルで動かさない
                    // 慣性計算
                    float sum = 0f;
                    // Never empty here: dragPositionList only becomes non-null in a call that also
                    // adds a speed, and both are reset together.
                    foreach (float inertia in inertiaList)
                    {
                        sum += inertia;
                    }
                    float base_ = sum / inertiaList.Count;  // 慣性のベース値
                    inertiaList.Clear();
                    float coefficient = base_ * 0.2f;   // 慣性の効果が高まらないように係数も掛ける

                    // Example: an average speed of 2 index/s gives coefficient 0.4, and at 3.3 the
                    // sum 3.7 rounds to target 4. RoundToInt picks the even integer on exact
                    // halves, and the clamp first keeps the result inside the list.
                    TargetPosition = Mathf.RoundToInt(ClampPosition(CurrentPosition + coefficient));

                    return;
                }

                // Speed needs two samples, so a single-point event is ignored and does not start a
                // gesture.
                if (positionList.Count < 2)
                {
                    return;
                }

                dragPositionList = positionList;

                float currentY = dragPositionList[dragPositionList.Count - 1].Y;    // 現在のドラッグ位置
                float forwardY = dragPositionList[dragPositionList.Count - 2].Y;    // 前のドラッグ位置

                // 移動量
                float moveValue = (forwardY - currentY) * 0.003f;

                // Moving the finger down by 100 units (forwardY - currentY = 100) advances 0.3
                // entries, and dragging up goes back; the position follows the finger at once and
                // may be fractional.
                CurrentPosition = ClampPosition(CurrentPosition + moveValue);
                // Divides by this frame's time to turn the step into a speed for the release
                // inertia.
                inertiaList.Add(moveValue / Time.deltaTime);
                if (inertiaList.Count > 10)
                {
                    inertiaList.RemoveAt(0);
                }
            },
            Update = () =>
            {
                // Snapping ease: runs whenever a target is pending, whichever code set it.
                if (TargetPosition == null)
                {
                    return;
                }

                // Captured on the first frame of each ease, so the curve starts where the map
                // actually was.
                if (startPosition == null)
                {
                    startPosition = CurrentPosition;
                    Debug.Log("startPosition : " + startPosition);
                }

                timer += Time.deltaTime;
                // Cubic ease-out over 0.5 s: at 0.25 s the progress is 1 - 0.5³ = 0.875. Past 0.5
                // s the base goes negative, the expression exceeds 1, and the clamp holds it at 1.
                progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - timer / 0.5f, 3f));

                // Overwrites CurrentPosition each frame; if the target changes mid-ease, the curve
                // bends toward the new one from the original start.
                CurrentPosition = CalcProgress((float)startPosition, (int)TargetPosition, progressRate);

                Debug.Log("CurrentPosition : " + CurrentPosition);

                // Reset so the next TargetPosition starts a fresh 0.5 s ease.
                if (progressRate == 1f)
                {
                    timer = 0f;
                    progressRate = 0f;
                    startPosition = null;
                    TargetPosition = null;
                }
            }
        };
    }
    #endregion

    #region メソッド
    //表示するコントローラ
    private static VFPanelBuilder CreateControlPanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Control
        };

        // The up arrow is offered unless the map rests on the last entry and the down arrow unless
        // on the first, so a one-entry list gets neither.
        if (CurrentIndex != DoubtDtoList.Count - 1)
        {
            builder.Children.Add(CreateUpArrowBuilder());
        }
        if (CurrentIndex != 0)
        {
            builder.Children.Add(CreateDownArrowBuilder());
        }

        // A clear-animation entry gets the arrows plus either the next-love-story button (before
        // DOUBT_ONE_CLEAR) or the mask and next-season button, and returns before any read buttons
        // are added.
        if (CurrentDto.IsClearAnimation && SessionManager.UserStatus.RegStep < UStatusRegStep.DOUBT_ONE_CLEAR)
        {
            builder.Children.Add(CreateNextLoveStoryButtonBuilder());

            return builder;
        }
        if (CurrentDto.IsClearAnimation)
        {
            builder.Children.Add(CreateMaskPanelBuilder());
            builder.Children.Add(CreateDoubtTwoButtonBuilder());

            return builder;
        }

        // A normal entry always gets the read button; its end controls are then chosen by state,
        // with cleared checked before playing.
        builder.Children.Add(CreateReadDoubtButtonBuilder());

        if (CurrentDto.IsCleared)
        {
            builder.Children.Add(CreateReadEndButtonBuilder());
            builder.Children.Add(CreateRankButtonBuilder());
        }
        else if (CurrentDto.IsPlaying)
        {
            builder.Children.Add(CreateExplainEndButtonBuilder());
            builder.Children.Add(CreatePlayStatusBaseBuilder());
            builder.Children.Add(CreateQuestionRankIconButton());
        }
        else
        {
            builder.Children.Add(CreateExplainEndButtonBuilder());
        }

        return builder;
    }

    // プレイステータス
    private static IVFGameObjectBuilder CreatePlayStatusBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.PlayStatus,
            LocalPosition = new VFPosition(0f, 164f),
            Texture = StoryMapDoubtPartTexture.PlayStatusBase,
            Children =
            {
                CreateEarlyClearBonusLabelBuilder()
            }
        };
    }

    // 早期クリアボーナス
    private static IVFGameObjectBuilder CreateEarlyClearBonusLabelBuilder()
    {
        // Text is taken from CurrentDto when the panel is built; the panel is rebuilt at each
        // rest, so it always matches the resting entry.
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.EarlyClearBonusLabel,
            Message = CurrentDto.EarlyClearBonus,
            Position = new VFPosition(64f, 150f, 0f),
            Height = 32,
            Width = 320
        };
    }

    // アプリインセンティブボーナス
    private static IVFGameObjectBuilder CreateAppliInsentiveBonusLabelBuilder()
    {
        // Label for CurrentDto.AppliInsentiveBonus, placed 43 units below the early-clear label.
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.AppliInsentiveBonusLabel,
            Message = CurrentDto.AppliInsentiveBonus,
            Position = new VFPosition(64f, 107f, 0f),
            Height = 32,
            Width = 320
        };
    }

    // ランクボタン
    private static IVFGameObjectBuilder CreateRankButtonBuilder()
    {
        UITexture uiTexture = null;
        float timer = 0f;
        float progressRate = 0f;
        // Starts at -0.5, so the wiggle time stays 0 for half a second after the pop-in ends.
        float wiggleTimer = -0.5f;
        WiggleDto wiggleDto = new WiggleDto();
        // The pop-in runs from the panel origin up to (1, 153).
        VFPosition position = new VFPosition(1f, 0f, 0f);
        VFPosition targetPosition = new VFPosition(1f, 153f, 0f);
        // Scale starts at zero and grows with the pop-in progress.
        Vector3 scale = Vector3.zero;
        float alpha = 0f;
        // Makes sure the four end buttons are spawned only once per rank button.
        bool HasChildren = false;

        // Declared first so Update can reach builder.Parent for the end buttons.
        VFButtonBuilder builder = null;
        builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        })
        {
            NameAndDepth = ControlDepth.RankButton,
            LocalPosition = position,
            Texture = CurrentDto.RankImage,
            OnClick = () =>
            {
                StoryMapAchievementBuildHelper.Create(CurrentDto);
            },
            SE = ResourceSE.SE_01,
            Update = () =>
            {
                timer += Time.deltaTime;
                // Same 0.5 s cubic ease-out as the drag snap, and y, scale and alpha all follow
                // it: at 0.25 s, y is about 133.9 and scale 0.875.
                progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - timer / 0.5f, 3f));

                position.Y = CalcProgress(0f, 153f, progressRate);

                scale.x = progressRate;
                scale.y = scale.x;
                alpha = progressRate;

                if (progressRate < 1f)
                {
                    return;
                }

                // Replaces position with a new object each frame; UpdatePosition returns whichever
                // one is current.
                position = Wiggle(targetPosition, wiggleDto, wiggleTimer > 0 ? wiggleTimer : 0f);
                wiggleTimer += Time.deltaTime;
                
                if (HasChildren)
                {
                    return;
                }

                // Each end button starts at the rank button's resting point and fans out to its
                // own corner, (±175 or 174, 229 or 107); its texture shows whether that end is
                // released.
                IVFTexture endTexture;
                if(CurrentDto.IsTrueEndRelease)
                {
                    endTexture = StoryMapDoubtPartTexture.TrueEndButtonOn;
                }
                else
                {
                    endTexture = StoryMapDoubtPartTexture.TrueEndButtonOff;
                }
                CreateEndButtonBuilder(endTexture, targetPosition, new VFPosition(-175f, 229f, 0f)).Create(builder.Parent);

                if(CurrentDto.IsSecretEndRelease)
                {
                    endTexture = StoryMapDoubtPartTexture.SecretEndButtonOn;
                }
                else
                {
                    endTexture = StoryMapDoubtPartTexture.SecretEndButtonOff;
                }
                CreateEndButtonBuilder(endTexture, targetPosition, new VFPosition(-175f, 107f, 0f)).Create(builder.Parent);

                if (CurrentDto.IsLoveEndRelease)
                {
                    endTexture = StoryMapDoubtPartTexture.LoveEndButtonOn;
                }
                else
                {
                    endTexture = StoryMapDoubtPartTexture.LoveEndButtonOff;
                }
                CreateEndButtonBuilder(endTexture, targetPosition, new VFPosition(174f, 229f, 0f)).Create(builder.Parent);

                if (CurrentDto.IsDameoEndRelease)
                {
                    endTexture = StoryMapDoubtPartTexture.DameoEndButtonOn;
                }
                else
                {
                    endTexture = StoryMapDoubtPartTexture.DameoEndButtonOff;
                }
                CreateEndButtonBuilder(endTexture, targetPosition, new VFPosition(174f, 107f, 0f)).Create(builder.Parent);

                HasChildren = true;
            },
            UpdatePosition = () => position,
            UpdateScale = () => scale
        };

        builder.Update += () =>
        {
            // Alpha below 0.8 is shown as 0, so the button appears abruptly partway through the
            // pop-in: 1 - (1 - t/0.5)³ reaches 0.8 at about t = 0.21 s.
            uiTexture.alpha = alpha < 0.8f ? 0 : alpha;
        };

        return builder;
    }

    // 終了選択ボタン
    private static IVFGameObjectBuilder CreateEndButtonBuilder(IVFTexture texture, VFPosition startPosition, VFPosition targetPosition)
    {
        UITexture uiTexture = null;
        float timer = 0f;
        float progressRate = 0f;
        // Starts at 0, so unlike the rank button the wiggle begins as soon as the fan-out ends.
        float wiggleTimer = 0f;
        WiggleDto wiggleDto = new WiggleDto();
        // A new object, so the Update below changes it without touching the caller's
        // startPosition.
        VFPosition position = new VFPosition(startPosition.X, startPosition.Y, 0f);
        float alpha = 0f;

        VFButtonBuilder builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        })
        {
            NameAndDepth = ControlDepth.EndButton,
            Texture = texture,
            LocalPosition = position,
            OnClick = () =>
            {
                // Opens the end view for the entry the map rests on.
                StoryMapDoubtEndBuildHelper.Create(CurrentIndex);
            },
            SE = ResourceSE.SE_01,
            Update = () =>
            {
                timer += Time.deltaTime;
                progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - timer / 0.5f, 3f));

                // Each axis eases from start to target on the cubic curve; toward (-175, 229) from
                // (1, 153), progress 0.5 puts the button at (-87, 191).
                position.X = CalcProgress(startPosition.X, targetPosition.X, progressRate);
                position.Y = CalcProgress(startPosition.Y, targetPosition.Y, progressRate);

                alpha = progressRate;

                if (progressRate < 1f)
                {
                    return;
                }

                position = Wiggle(targetPosition, wiggleDto, wiggleTimer);
                wiggleTimer += Time.deltaTime;
            },
            UpdatePosition = () => position
        };

        // Same 0.8 alpha threshold as the rank button.
        builder.Update += () =>
        {
            uiTexture.alpha = alpha < 0.8f ? 0 : alpha;
        };

        return builder;
    }

    // 物語の背景パネル
    private static IVFGameObjectBuilder CreateReadBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ChessPieceDepth.ReadButtonBackground,
            LocalPosition = new VFPosition(0f, -282f, 0f),
            Texture = StoryMapDoubtPartTexture.ReadBackground
        };
    }

    // 次の読みたいストーリへ進むボタン
    private static IVFGameObjectBuilder CreateDoubtTwoButtonBuilder()
    {
        float timer = 0f;
        float progressRate = 0f;
        UITexture uiTexture = null;
        float alpha=0f;

        VFButtonBuilder builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        })
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            LocalPosition = new VFPosition(0f, -293f, 0f),
            Texture = StoryMapDoubtPartTexture.NextDoubtTwoButton,
            OnClick = () =>
            {
                // At or before DOUBT_ONE_CLEAR the click goes to the movie scene; later it sets
                // the season, runs SwitchSeasonDao, and moves to the other map only when the
                // callback reports success.
                if(SessionManager.UserStatus.RegStep <= UStatusRegStep.DOUBT_ONE_CLEAR)
                {
                    Scene.DoubtTwoMovie.Move();
                    return;
                }

                SessionManager.Story.SeasonId = SeasonId.DoubtTwo;
                var dao = new SwitchSeasonDao(
                    result =>
                    {
                        if (!result)
                        {
                            return;
                        }

                        Scene.DoubtTwoStoryMap.Move();
                    }, null);
                dao.Execute();
            },
            SE = ResourceSE.SE_01,
            Disabled = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            Update = () =>
            {
                // The fade-in waits for any clear animation to finish and then runs over 0.5 s;
                // the progressRate check skips all later frames, so the completion block runs a
                // single time.
                if(IsAnimationPlay)
                {
                    return;
                }

                if(progressRate == 1f)
                {
                    return;
                }

                timer += Time.deltaTime;
                progressRate = Mathf.Clamp01(timer / 0.5f);

                uiTexture.alpha = progressRate;
                if (progressRate == 1f)
                {
                    // Frees the mask panel that the control panel added alongside this button.
                    IsMaskDestroy = true;

                    // The tutorial hand-off happens only at exactly DOUBT_ONE_CLEAR; otherwise the
                    // entry-popup flag is simply cleared, which stops the root Update from
                    // stepping forward.
                    if (SessionManager.UserStatus.RegStep != UStatusRegStep.DOUBT_ONE_CLEAR)
                    {
                        // 初めて自分で「次の恋がはじまる」から読みたいストーリーマップに移動する場合を考慮
                        SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;

                        return;
                    }

                    // 花音編クリア直後に読みたいストーリーフローから読みたいストーリーマップへの遷移したかを判定するフラグ
                    if (SessionManager.StoryMap.IsFromDoubtTwoEntryPopup)
                    {
                        // Arrived through the entry popup: go straight to the next-season
                        // tutorial.
                        GoToDoubtTwoTutorialBuildHelper.Create();

                        SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                    }
                    else if(SessionManager.StoryMap.IsDisplayLovePartReleasePopup)
                    {
                        // 読みたいストーリー2のチュートリアルに遷移する流れをポップアップに渡す
                        LovePartYuikawaReleasePopupBuildHelper.Create(()=>
                        {
                            GoToDoubtTwoTutorialBuildHelper.Create();
                        });

                        // Both flags are cleared right after the popup opens, so this branch does
                        // not repeat; the tutorial starts only from the popup's callback.
                        SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;

                        SessionManager.StoryMap.IsDisplayLovePartReleasePopup = false;
                    }
                    else
                    {
                        // Neither flag set: start the tutorial directly and clear the entry flag
                        // as in the other branches.
                        GoToDoubtTwoTutorialBuildHelper.Create();

                        SessionManager.StoryMap.IsFromDoubtTwoEntryPopup = false;
                    }
                }
            }
        };

        return builder;
    }

    // 動いている間の制御を担うパネル
    private static VFPanelBuilder CreateMaskPanelBuilder()
    {
        // Holds a display-sized object and removes itself once IsMaskDestroy is set. Only Create
        // resets that flag, so a mask built on a later rest meets its destroy condition at once.
        VFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.PopupMask,
            IsDestroy = () => IsMaskDestroy,
            Children =
            {
                CreateMaskBuilder()
            }
        };

        return builder;
    }

    // 動いている間のマスク
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Display-sized and without a texture.
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.DisplayHeight
        };

        return builder;
    }

    // 次の恋がはじまるボタン
    private static IVFGameObjectBuilder CreateNextLoveStoryButtonBuilder()
    {
        float timer = 0f;
        float progressRate = 0f;
        UITexture uiTexture = null;
        float alpha = 0f;

        VFButtonBuilder builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        })
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            LocalPosition = new VFPosition(0f, -293f, 0f),
            Texture = StoryMapDoubtPartTexture.NextLoveStoryButton,
            OnClick = () =>
            {
                // Switches the map season and clears the stored episode before reloading the
                // story-map scene.
                SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                SessionManager.StoryMap.EpisodeId = null;
                Scene.StoryMap.Move();
            },
            SE = ResourceSE.SE_01,
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject),
            Update = () =>
            {
                // Waits for the clear animation; after reaching 1 it keeps counting, which only
                // clamps alpha at 1 again.
                if(IsAnimationPlay)
                {
                    return;
                }

                timer += Time.deltaTime;
                progressRate = Mathf.Clamp01(timer / 0.5f);

                uiTexture.alpha = progressRate;
            }
        };

        return builder;
    }

    // 読みたいストーリーから出るボタン
    private static IVFGameObjectBuilder CreateReadEndButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            LocalPosition = new VFPosition(-104f, -293f, 0f),
            Texture = StoryMapDoubtPartTexture.ReadEndButton,
            OnClick = () =>
            {
                StoryMapDoubtEndBuildHelper.Create(CurrentIndex);
            },
            SE = ResourceSE.SE_01,
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject)
        };

        // Adds the NEW badge when the entry has an end not yet read.
        if (CurrentDto.HasUnreadEnd)
        {
            builder.Children.Add(CreateNewIconBuilder());
        }

        return builder;
    }

    // NEWアイコン
    private static IVFGameObjectBuilder CreateNewIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = ControlDepth.NewIcon,
            Position = new VFPosition(-163f, -266f, 0f),
            Texture = StoryMapDoubtPartTexture.NewIcon,
            HasBoxCollider = false
        };
    }

    // エンド説明ボタン
    private static IVFGameObjectBuilder CreateExplainEndButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = ControlDepth.ReadEndButton,
            LocalPosition = new VFPosition(-104f, -293f, 0f),
            Texture = StoryMapDoubtPartTexture.ExplainEndButton,
            OnClick = () =>
            {
                StoryMapDoubtEndExplainBuildHelper.Create();
            },
            SE = ResourceSE.SE_01,
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject)
        };
    }

    // 次に読むボタン
    private static IVFGameObjectBuilder CreateReadDoubtButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = ControlDepth.ReadDoubtButton,
            LocalPosition = new VFPosition(105f, -293f, 0f),
            Texture = CurrentDto.ReadDoubtButton,
            Children =
            {
                CreateChapterProgressLabelBuilder()
            },
            OnClick = () =>
            {
                // Advances the TD15 tutorial before the story starts.
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
                {
                    StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15WaitTriggerNext);
                }

                // Playing entries, and uncleared playable ones, start directly; the remaining
                // cases, such as a cleared entry, first ask for confirmation with the episode name
                // in the restart message.
                if (CurrentDto.IsPlaying)
                {
                    StoryManager.SelectStoryStart(CurrentDto.StoryId);
                }
                else if(!CurrentDto.IsCleared && CurrentDto.IsPlayable)
                {
                    StoryManager.SelectStoryStart(CurrentDto.StoryId);
                }
                else
                {
                    VFMessage message = new VFMessage(
                        string.Format(Message.StoryMapReStartMessage.Message,CurrentDto.EpisodeName));
                    StoryMapDoubtAttentionBuildHelper.Create(
                        message,
                    () =>
                    {
                        StoryManager.SelectStoryStart(CurrentDto.StoryId);
                    });
                }
            },
            IsEnabled = () => CurrentDto.IsPlayable,
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect
        };

        // In TD15 the tutorial helper receives this same click handler for its TD15Arrow2 step.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.SetOnClickAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2,builder.OnClick);
        }

        return builder;
    }

    // チャプター進捗
    private static IVFGameObjectBuilder CreateChapterProgressLabelBuilder()
    {
        // ReadChapter 3 and TotalChapter 10, for example, show "3 / 10".
        return new VFLabelBuilder
        {
            NameAndDepth = ControlDepth.ChapterProgressLabel,
            LocalPosition = new VFPosition(-40f, -10f, 0f),
            Message = new VFMessage(CurrentDto.ReadChapter + " / " + CurrentDto.TotalChapter)
        };
    }

    // 上矢印
    private static IVFGameObjectBuilder CreateUpArrowBuilder()
    {
        UITexture uiTexture=null;
        float alpha=0f;

        // Shared by the button and the TD15 tutorial so both advance the same way; at rest,
        // truncating after +1 gives the next index, and the clamp holds the last entry as the
        // limit.
        Action MoveNextDoubt = () =>
        {
            TargetPosition = (int)ClampPosition(CurrentPosition + 1);
        };

        VFButtonBuilder builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        })
        {
            NameAndDepth = ControlDepth.UpArrow,
            LocalPosition = new VFPosition(-210f, -100f, 0f),
            Texture = StoryMapDoubtPartTexture.UpArrow,
            OnClick = () =>
            {
                MoveNextDoubt();
            },
            Update = () =>
            {
                // Only alpha changes while a clear animation plays; the click handler itself is
                // untouched.
                if (IsAnimationPlay)
                {
                    uiTexture.alpha = 0f;
                    return;
                }
                
                uiTexture.alpha = 1f;
            }
        };

        // TA02ガイド TDガイド追加 TutorialHelperクラス対応
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            StoryMapTutorialHelper.SetExecuteAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2,MoveNextDoubt);
        }

        return builder;
    }

    // 下矢印
    private static IVFGameObjectBuilder CreateDownArrowBuilder()
    {
        UITexture uiTexture=null;
        float alpha=0f;

        VFButtonBuilder builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        })
        {
            NameAndDepth = ControlDepth.DownArrow,
            LocalPosition = new VFPosition(-210f, -200f, 0f),
            Texture = StoryMapDoubtPartTexture.DownArrow,
            OnClick = () =>
            {
                // Previous entry, clamped at 0; at rest, 3.0 - 1 gives exactly 2.
                TargetPosition = (int)ClampPosition(CurrentPosition - 1);
            },
            Update = () =>
            {
                if (IsAnimationPlay)
                {
                    uiTexture.alpha = 0f;
                    return;
                }

                uiTexture.alpha = 1f;
            }
        };

        return builder;
    }

    // ランキングキャラクターボタン
    private static VFButtonBuilder CreateQuestionRankIconButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            NameAndDepth = ControlDepth.RankQuestionIcon,
            LocalPosition = new VFPosition(-102f, 157f, 0f),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect(gameObject),
            Texture = StoryMapDoubtPartTexture.RankHeartQuestionButton,
            OnClick = () =>
            {
                // EpisodeId is set before the request and again in its callback, using whatever
                // CurrentDto is at that moment, before the info view opens.
                SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;
                AchievementDao dao = new AchievementDao(dto =>
                {
                    SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;

                    DoubtPartEndInfoBuildHelper.CreateFromStoryMap();
                });
                dao.Execute();
            }
        };

        return builder;
    }
    #endregion

    #region ユーティリティメソッド
    private static void InitCurrentPosition()
    {
        // A map-specific episode takes priority over the story's; it is consumed (set to null), so
        // later builds fall back to the story episode.
        int episodeId = SessionManager.StoryMap.EpisodeId ?? SessionManager.Story.EpisodeId;
        SessionManager.StoryMap.EpisodeId = null;

        bool exist = false;

        // The first entry with that episode wins; with no match, or an empty list, the map starts
        // at 0.
        for(int currentIndex = 0;currentIndex<DoubtDtoList.Count;currentIndex++)
        {
            if (episodeId == DoubtDtoList[currentIndex].EpisodeId)
            {
                CurrentPosition = currentIndex;

                exist = true;
                break;
            }
        }

        if (!exist)
        {
            CurrentPosition = 0f;
        }
    }

    private static void InitEndPopup()
    {
        if (!SessionManager.StoryMap.IsDisplayEndPopup)
        {
            return;
        }

        // One-shot: the flag is cleared before the popup is shown, so rebuilding the screen does
        // not reopen it; the popup's callback snaps one entry forward.
        SessionManager.StoryMap.IsDisplayEndPopup = false;

        // Read after InitCurrentPosition, so it names the entry the screen opened on.
        int currentIndex = CurrentIndex;

        StoryMapDoubtEndBuildHelper.Create(currentIndex, () =>
        {
            TargetPosition = (int)ClampPosition(CurrentPosition + 1);
        });
    }

    // 駒の位置を取得する
    private static ChessPiecePosition GetChessPiecePosition(int doubtIndex)
    {
        // Each index step covers two rows, so the piece's offset from the scroll position is
        // doubled. For doubtIndex 3 at CurrentPosition 2.25, position is 1.5, current 1, forward 2
        // and rate 0.5.
        float position = (doubtIndex - CurrentPosition) * 2;

        int current = Mathf.FloorToInt(position);
        int forward = Mathf.CeilToInt(position);

        float progressRate = position - current;

        // Offset 0 maps to row 2 (resting), offsets 1 and 2 to rows 4 and 6, offsets -1 and below
        // clamp to row 0, and 4 and above clamp to row 10; results are always even, matching the
        // table keys.
        int currentY = Mathf.Clamp(current * 2 + 2, 0, 10);
        int forwardY = Mathf.Clamp(forward * 2 + 2, 0, 10);

        int currentX = 0;

        // Entries 0–7 alternate left (even) and right (odd); from index 8 on they sit in the
        // centre column.
        if (doubtIndex >= 8)
        {
            currentX = 0;
        }
        else if (doubtIndex % 2 == 0)
        {
            currentX = -1;
        }
        else
        {
            currentX = 1;
        }

        ChessPiecePosition currentPosition = ChessBoardPosition[new Vector2(currentX, currentY)];
        ChessPiecePosition forwardPosition = ChessBoardPosition[new Vector2(currentX, forwardY)];

        // In the example, column 1 between rows 4 and 6 runs x 96 → 72 and y -57.5 → -39.5, giving
        // (84, -48.5) and a scale halfway between about 0.756 and 0.572.
        float progressX = CalcProgress(currentPosition.X, forwardPosition.X, progressRate);
        float progressY = CalcProgress(currentPosition.Y, forwardPosition.Y, progressRate);
        float progressM = CalcProgress(currentPosition.Magnification, forwardPosition.Magnification, progressRate);

        return new ChessPiecePosition(progressX, progressY,progressM);
    }

    private static float CalcProgress(float current, float forward, float progressRate)
    {
        // Linear interpolation: rate 0 gives current, rate 1 gives forward, and rates outside [0,
        // 1] extrapolate.
        return (forward - current) * progressRate + current;
    }

    private static float ClampPosition(float position)
    {
        // Keeps positions inside the list's index range; 5.4 with 5 entries becomes 4.
        return Mathf.Clamp(position, 0f, DoubtDtoList.Count - 1);
    }

    private static float CalcGoalMagnification()
    {
        // Goal scale per index is 1.15^((index - 9) × 2), interpolated by ProgressRate between the
        // two neighbouring indices.
        float current = Mathf.Pow(SquareMagnification, (CurrentIndex - 9) * 2);
        float forward = Mathf.Pow(SquareMagnification, (ForwardIndex - 9) * 2);

        return CalcProgress(current, forward, ProgressRate);
    }

    private static float CalcPieceMagnification(int rankIndex)
    {
        // Rank 2 gives 1, lower ranks enlarge and higher ones shrink: rank 0 gives 1.3225, rank 4
        // about 0.756, and rank 10 1.15^-8 ≈ 0.327.
        int magnification = 2 - rankIndex;

        return Mathf.Pow(StoryMapDoubtPartBuildHelper.SquareMagnification, magnification);
    }

    // yure.jsを参考に揺らす
    private static VFPosition Wiggle(VFPosition basePosition, WiggleDto dto, float time)
    {
        // Each axis uses its own parameters and time scale, and the sway is added to basePosition
        // rather than accumulated frame to frame.
        float wiggleX = Wiggle(dto.freqX, dto.ampX, dto.octavesX, dto.ampMultX, time * dto.timeMagX);
        float wiggleY = Wiggle(dto.freqY, dto.ampY, dto.octavesY, dto.ampMultY, time * dto.timeMagY);

        return new VFPosition(basePosition.X + wiggleX, basePosition.Y + wiggleY, 0f);
    }

    // yure.jsを参考に揺らす
    private static float Wiggle(float freq, float amp, float octaves, float ampMult, float time)
    {
        // Sum of two sines, amp at frequency freq and ampMult at frequency octaves. With
        // WiggleDto's factors capped at 1, the offset stays within ±5.5, and the main term at freq
        // 0.3 repeats every 1/0.3 ≈ 3.3 time units.
        float wiggleX = amp * Mathf.Sin(2 * Mathf.PI * freq * time);
        float wiggleY = ampMult * Mathf.Sin(2 * Mathf.PI * octaves * time);
        return wiggleX + wiggleY;
    }
    #endregion
}
