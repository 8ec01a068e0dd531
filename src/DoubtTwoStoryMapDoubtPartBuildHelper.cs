/*
 * Builds the scrolling chess-board map for this story part and drives it each frame from one
 * shared float, CurrentPosition. Its whole part is the list entry resting in front, and its
 * fraction is how far the view has scrolled toward the next entry. Create resets that state from
 * the session, then assembles a background, a zooming board, a clipped panel of pieces and
 * animations, and a drag field; every child reads the same static fields in its Update instead of
 * being notified. Arrows, drag release and the end popup only set TargetPosition, and the drag
 * field's Update eases CurrentPosition toward it. While the position is fractional (IsMove), the
 * control panel and per-piece overlays are destroyed, and they are rebuilt for the new entry once
 * it is whole again, which is how values read at build time, such as CurrentDto, get refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Every builder made here reads and writes the same static fields, so a second call to Create
/// resets CurrentPosition and IsAnimationPlay for any map already built.
/// </summary>
public static class DoubtTwoStoryMapDoubtPartBuildHelper
{

    // StoryMap(リアルタイムイベントシナリオ)の表示に関して
    // その親にあたるXYはここで決める。
    // サブコンポーネントにあたるチェスコーン、チェスポーン、
    // ひとつひとつのストーリー選択ボタンはそれぞれのBuildHelperで決める
    // 色、ボタンのテクスチャ等もそれぞれのBuildHelperで決める

    private enum BackgroundDepth
    {
        Background
    }

    private enum ChessBoardDepth
    {
        ChessBoard
    }

    /// <summary>
    /// Values are handed to NameAndDepth for children of the piece panel. Doubt9Piece through
    /// Doubt1Piece run from 11 to 19, which is the range CreateChessPieceBuilder reproduces with 19
    /// - doubtIndex.
    /// </summary>
    private enum ChessPieceDepth
    {
        DarkMask,
        ClearAnimationController,
        CuspAnimationController,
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
        ChessShadow,
        ClearAnimation,
        CuspAnimation,
        /// <summary>
        /// Jumps to 100 so that this entry and DragField (101) are numerically above every piece,
        /// shadow and animation value listed before them.
        /// </summary>
        ReadButtonBackground = 100,
        DragField
    }

    private enum ControlDepth
    {
        ReadEndButton,
        NewIcon,
        ReadDoubtButton,
        NextLoveStoryButton,
        ChapterProgressLabel,
        FreeIcon,
        EndButton,
        RankButton,
        PlayStatus,
        EarlyClearBonusLabel,
        AppliInsentiveBonusLabel,
        UpArrow,
        DownArrow,
        RankQuestionIcon
    }

    /// <summary>
    /// List indexes with fixed roles in CreateControlPanelBuilder and CreateReadDoubtButtonBuilder:
    /// entry 0 only gets the go-to button, entry 1 is read for free and has no real end, and entry
    /// 2 never shows the play status.
    /// </summary>
    private enum IndexPosition
    {
        GoToDoubtOne = 0,
        Prologue = 1,
        FirstDoubt = 2
    }

    /// <summary>
    /// Scale factor per slot step in the board tables. ForwardMagnification is its square (1.15 ×
    /// 1.15 = 1.3225), which is the zoom across one relative unit of two slot steps.
    /// </summary>
    private const float SquareMagnification = 1.15f;
    private static readonly float ForwardMagnification = 1.3225f;

    /// <summary>
    /// Keyed by slot 0, 2, …, 10. Y rises toward the far end of the board, and the magnification is
    /// 1.15^(2 - slot): slot 0 gives 1.3225, slot 2 gives 1, and slot 10 gives 1.15^-8 ≈ 0.327.
    /// Slots 8 and 10 share Y -29, so a piece there computes to alpha 0.
    /// </summary>
    private static readonly Dictionary<int, ChessPiecePosition> ChessBoardY =
        new Dictionary<int, ChessPiecePosition>
        {
            {0, new ChessPiecePosition(-109f, CalcPieceMagnification(0))},
            {2, new ChessPiecePosition(-79f, CalcPieceMagnification(2))},
            {4, new ChessPiecePosition(-57.5f, CalcPieceMagnification(4))},
            {6, new ChessPiecePosition(-39.5f, CalcPieceMagnification(6))},
            {8, new ChessPiecePosition(-29f, CalcPieceMagnification(8))},
            {10, new ChessPiecePosition(-29f, CalcPieceMagnification(10))},
        };

    /// <summary>
    /// Keyed by (column, slot): column -1 is left, 0 is centre and 1 is right, and X narrows toward
    /// the far slots. This field must stay declared after ChessBoardY, because static initializers
    /// run in textual order and would otherwise index a null dictionary.
    /// </summary>
    private static readonly Dictionary<Vector2, ChessPiecePosition> ChessBoardPosition =
        new Dictionary<Vector2, ChessPiecePosition>
        {
            {new Vector2(-1, 0), new ChessPiecePosition(ChessBoardY[0], -168f)},
            {new Vector2(-1, 2), new ChessPiecePosition(ChessBoardY[2], -125.5f)},
            {new Vector2(-1, 4), new ChessPiecePosition(ChessBoardY[4], -96f)},
            {new Vector2(-1, 6), new ChessPiecePosition(ChessBoardY[6], -72f)},
            {new Vector2(-1, 8), new ChessPiecePosition(ChessBoardY[8], -51.5f)},
            {new Vector2(-1, 10), new ChessPiecePosition(ChessBoardY[10], -48.5f)},

            {new Vector2(0, 0), new ChessPiecePosition(ChessBoardY[0], 0f)},
            {new Vector2(0, 2), new ChessPiecePosition(ChessBoardY[2], 0f)},
            {new Vector2(0, 4), new ChessPiecePosition(ChessBoardY[4], 0f)},
            {new Vector2(0, 6), new ChessPiecePosition(ChessBoardY[6], 0f)},
            {new Vector2(0, 8), new ChessPiecePosition(ChessBoardY[8], 0f)},
            {new Vector2(0, 10), new ChessPiecePosition(ChessBoardY[10], 0f)},

            {new Vector2(1, 0), new ChessPiecePosition(ChessBoardY[0], 168f)},
            {new Vector2(1, 2), new ChessPiecePosition(ChessBoardY[2], 125.5f)},
            {new Vector2(1, 4), new ChessPiecePosition(ChessBoardY[4], 96f)},
            {new Vector2(1, 6), new ChessPiecePosition(ChessBoardY[6], 72f)},
            {new Vector2(1, 8), new ChessPiecePosition(ChessBoardY[8], 51.5f)},
            {new Vector2(1, 10), new ChessPiecePosition(ChessBoardY[10], 48.5f)},
        };

    /// <summary>
    /// Fractional index into DoubtDtoList. For example, 2.4 gives CurrentIndex 2, ForwardIndex 3,
    /// ProgressRate 0.4 and IsMove true. It is kept within [0, Count - 1] by ClampPosition wherever
    /// the drag and the arrows write it.
    /// </summary>
    private static float CurrentPosition;
    /// <summary>
    /// Whole-number destination that the drag field's Update eases toward. It stays null when no
    /// scroll is pending.
    /// </summary>
    private static int? TargetPosition;
    private static int CurrentIndex { get { return Mathf.FloorToInt(CurrentPosition); } }
    private static int ForwardIndex { get { return Mathf.CeilToInt(CurrentPosition); } }
    /// <summary>
    /// Because CurrentPosition is clamped at 0 or above, the remainder is its plain fraction, for
    /// example 3.75 % 1 = 0.75.
    /// </summary>
    private static float ProgressRate { get { return CurrentPosition % 1; } }

    /// <summary>
    /// Re-read from the session on every access. CurrentDto indexes it with CurrentIndex, so it
    /// follows the entry behind the scroll while moving.
    /// </summary>
    private static IList<StoryMapDoubtDto> DoubtDtoList { get { return SessionManager.DoubtTwoStoryMap.DoubtDtoList; } }
    private static StoryMapDoubtDto CurrentDto { get { return DoubtDtoList[CurrentIndex]; } }
    /// <summary>
    /// True exactly when CurrentPosition has a fraction. A whole value counts as resting, including
    /// one reached by clamping at either end.
    /// </summary>
    private static bool IsMove { get { return CurrentIndex != ForwardIndex; } }
    /// <summary>
    /// Set true while a clear animation runs on the resting entry, and set false when the view
    /// starts moving or the animation ends. While it is true, the arrows and goal are hidden and
    /// the go-to button stops fading in.
    /// </summary>
    private static bool IsAnimationPlay;

    public static IVFGameObjectBuilder Create()
    {
        // Must run first: piece builders compute their start position from CurrentPosition when
        // they are constructed, and InitEndPopup reads CurrentIndex.
        InitCurrentPosition();
        IsAnimationPlay = false;
        // The end popup is only considered once the tutorial has ended.
        if (SessionManager.UserStatus.RegStep > UStatusRegStep.TUTORIAL_END)
        {
            InitEndPopup();
        }

        // parent is captured when the root object is created, and the Update below attaches each
        // new control panel to it. hasControl records whether a panel currently exists.
        GameObject parent = null;
        var hasControl = false;
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            parent = gameObject;
        });
        builder.Name = "DoubtParent";
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateChessBoardPanelBuilder());
        builder.Children.Add(CreateChessPiecePanelBuilder());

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

        // Builds a control panel for the current entry on the first resting frame when no panel
        // exists. A panel lives until movement starts, and its AfterDestroy clears hasControl so
        // the next resting frame builds one for whatever entry is then in front.
        builder.Update += () =>
        {
            // 操作中であればスキップ
            if (hasControl) return;

            // 移動中であればスキップ
            if (IsMove) return;

            var controlBuilder = CreateControlPanelBuilder();
            // Destroyed as soon as CurrentPosition becomes fractional, so buttons never act on an
            // entry that is scrolling away.
            controlBuilder.IsDestroy += () =>
            {
                return IsMove;
            };
            controlBuilder.AfterDestroy += () =>
            {
                hasControl = false;
            };
            controlBuilder.Create(parent);
            // Set only after Create, so this Update skips every later frame until the panel is
            // destroyed.
            hasControl = true;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = BackgroundDepth.Background;
        // The background sits 104 units above the root, independent of scrolling.
        builder.LocalPosition = new VFPosition(0, 104);
        builder.Texture = StoryMapDoubtPartTexture.Background;

        return builder;
    }

    private static IVFPanelBuilder CreateChessBoardPanelBuilder()
    {
        var builder = new VFPanelBuilder();

        builder.NameAndDepth = PanelDepth.MapChessBoard;
        builder.LocalPosition = new VFPosition(0, -207);

        builder.Children.Add(CreateChessBoardBuilder());

        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            // Hard-edged clip (softness 0), as wide as the display and 270 tall, centred on the
            // panel at y -207, so the zooming board is cut off at that band.
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0, 0);
            panel.baseClipRegion = new Vector4(0, 0, ScreenUtil.DisplayWidth, 270);
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateChessBoardBuilder()
    {
        // Captured by the closures below, so Update can change the values that UpdatePosition and
        // UpdateScale hand back each frame.
        var scale = 1f;
        var position = new VFPosition(0f, 0f);

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessBoardDepth.ChessBoard;
        builder.Texture = StoryMapDoubtPartTexture.ChessBoard;
        builder.LocalScale = new Vector3(scale, scale, scale);

        builder.Update += () =>
        {
            // Doubling makes the board loop every half entry. At ProgressRate 0.25, the rate is
            // 0.5, the scale is 1 + 0.3225 × 0.5 ≈ 1.161 and Y is -35; at 0.5 it wraps back to
            // scale 1 and Y 0. This matches the 1.3225 zoom a piece gains per relative unit.
            var pieceProgressRate = ProgressRate * 2f % 1f;

            scale = CalcProgress(1f, ForwardMagnification, pieceProgressRate);
            position.Y = -70 * pieceProgressRate;
        };

        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => new Vector3(scale, scale, 1f);
        return builder;
    }

    private static IVFPanelBuilder CreateChessPiecePanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MapChessPiece;

        builder.Children.Add(CreateDarkMaskBuilder());
        builder.Children.Add(CreateCuspAnimationControlBuilder());
        // Starts at 1, so entry 0 gets neither a piece nor a clear-animation controller here.
        for (var i = 1; i < DoubtDtoList.Count; i++)
        {
            var doubtDto = DoubtDtoList[i];
            // Entries flagged for the clear animation take a controller in place of a chess piece,
            // so no piece texture is drawn for them.
            if (doubtDto.IsClearAnimation)
            {
                builder.Children.Add(CreateClearAnimationControlBuilder(i));
            }
            else
            {
                builder.Children.Add(CreateChessPieceBuilder(i, doubtDto));
            }
        }
        builder.Children.Add(CreateReadBackgroundBuilder());
        builder.Children.Add(CreateDragFieldBuilder());
        builder.Children.Add(CreateGoalBuilder());

        builder.AddSetting += gameObject =>
        {
            var panel = gameObject.GetComponent<UIPanel>();
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0, 0);
            // Clip region centred 26 below the panel origin, display-wide and 640 tall, with hard
            // edges like the board panel.
            panel.baseClipRegion = new Vector4(0, -26, ScreenUtil.DisplayWidth, 640);
        };

        return builder;
    }


    private static IVFGameObjectBuilder CreateDarkMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.DarkMask;
        builder.LocalPosition = new VFPosition(0, 0);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.DarkMask;
        return builder;
    }

    private static IVFGameObjectBuilder CreateGoalBuilder()
    {
        // The scale starts from the current CurrentPosition. Update recomputes it every frame.
        var magnification = CalcGoalMagnification();
        // Keeps Y - 393 × magnification / 2 fixed at 121 - 196.5 = -75.5. At magnification 1, Y is
        // 121; at 0.756, Y is 121 - 47.9 ≈ 73.1.
        var position = new VFPosition(2, 121 + ((393 * magnification) - 393) / 2);

        UITexture uiTexture = null;
        var isInAnimation = false;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.Goal;
        builder.LocalPosition = position;
        builder.LocalScale = new Vector3(magnification, magnification, 1);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.Goal;
        // Texture handle stored for Update. It is assigned when the object is set up, not at
        // construction.
        builder.AddSetting += (gameobject) =>
        {
            uiTexture = gameobject.GetComponent<UITexture>();
        };

        builder.Update += () =>
        {
            magnification = CalcGoalMagnification();

            // Latches the first frame a clear animation plays. The goal then stays hidden until
            // the view moves, even if IsAnimationPlay has already dropped back to false.
            if (!isInAnimation && IsAnimationPlay)
            {
                isInAnimation = true;
            }

            if (isInAnimation)
            {
                if (uiTexture.alpha != 0)
                {
                    uiTexture.alpha = 0;
                }
                // Movement ends the hidden phase and restores full alpha in the same frame.
                if (IsMove)
                {
                    isInAnimation = false;
                    uiTexture.alpha = 1;
                }
            }
        };

        builder.UpdatePosition += () =>
        {
            position.Y = 121 + ((393 * magnification) - 393) / 2;
            return position;
        };
        builder.UpdateScale += () => new Vector3(magnification, magnification, 1);

        return builder;
    }

    /// <summary>
    /// Fades a blur strip out from alpha 1 to 0 over 0.2 s once a clear animation starts, and snaps
    /// it back to 1 when the view moves.
    /// </summary>
    private static IVFGameObjectBuilder CreateTopBlurBuilder()
    {
        var timer = 0f;
        var progressRate = 0f;
        var alpha = 1f;

        UITexture uiTexture = null;
        var isAnimation = false;

        var builder = new VFGameObjectBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });

        builder.NameAndDepth = ChessPieceDepth.TopBlur;
        builder.LocalPosition = new VFPosition(0, -75);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.TopBlur;

        builder.Update += () =>
        {
            if (!isAnimation && IsAnimationPlay)
            {
                isAnimation = true;
            }
            if (isAnimation)
            {
                timer += Time.deltaTime;
                // Linear fade: for example, at a timer of 0.1 s the alpha is 1 - 0.1 / 0.2 = 0.5,
                // and from 0.2 s on it clamps to 0.
                progressRate = Mathf.Clamp01((1 - (timer / 0.2f)));
                alpha = progressRate;

                // Resetting the timer here lets the next clear animation fade the strip again from
                // 1.
                if (IsMove)
                {
                    isAnimation = false;
                    timer = 0f;
                    progressRate = 0f;
                    alpha = 1f;
                }
            }
            uiTexture.alpha = alpha;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateChessPieceBuilder(int doubtIndex, StoryMapDoubtDto doubtDto)
    {
        GameObject piece = null;
        UITexture uiTexture = null;
        var alpha = 0f;
        // Initial placement from the current scroll position. Update below recomputes it every
        // frame.
        var chessPiecePosition = GetChessPiecePosition(doubtIndex);
        var position = new VFPosition(chessPiecePosition.X, chessPiecePosition.Y);
        var scale = new Vector3(chessPiecePosition.Magnification, chessPiecePosition.Magnification, 1);
        var isSelected = false;
        var isVisible = true;

        var builder = new VFGameObjectBuilder(gameObject =>
        {
            piece = gameObject;
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;

            // 描画割合を変更できるように
            uiTexture.type = UIBasicSprite.Type.Filled;
            // With a vertical fill, fillAmount 0 or 1 hides or shows the whole texture. The last
            // Update uses that to swap in the selected overlay.
            uiTexture.fillDirection = UIBasicSprite.FillDirection.Vertical;
        });

        // The name counts from 1 while doubtIndex counts from 0.
        builder.Name = "DoubtPiece" + (doubtIndex + 1);
        // Entry 1 gets 18 and entry 2 gets 17, matching Doubt2Piece and Doubt3Piece in
        // ChessPieceDepth, so nearer entries have higher values.
        builder.Depth = 19 - doubtIndex;
        builder.Texture = doubtDto.ChessPieceOff;
        builder.LocalPosition = position;
        builder.LocalScale = scale;

        // A shadow child is only added to entries that have an episode name.
        if (!string.IsNullOrEmpty(doubtDto.EpisodeName))
        {
            builder.Children.Add(CreateChessShadowBuilder());
        }

        builder.Update += () =>
        {
            // Re-derives the position and scale from CurrentPosition each frame. The scale follows
            // X and Y equally, and Z stays 1.
            chessPiecePosition = GetChessPiecePosition(doubtIndex);
            position.X = chessPiecePosition.X;
            position.Y = chessPiecePosition.Y;
            scale.x = chessPiecePosition.Magnification;
            scale.y = scale.x;

            // Fades pieces over the last 5 units at each end of the board's Y range. For example,
            // Y -106.5 gives (−106.5 + 109) / 5 = 0.5, and Y -31 gives (−29 + 31) / 5 = 0.4.
            // Exactly -109 and -29 both compute to 0.
            if (position.Y < -109)
            {
                alpha = 0;
            }
            else if (position.Y < -104)
            {
                alpha = (position.Y - -109) / 5f;
            }
            else if (position.Y > -29)
            {
                alpha = 0;
            }
            else if (position.Y > -34)
            {
                alpha = (-29 - position.Y) / 5f;
            }
            else
            {
                alpha = 1;
            }
        };

        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;
        builder.Update += () => uiTexture.alpha = alpha;

        builder.Update += () =>
        {
            // 描画はSelectedChessPieceに任せる
            if (isSelected) return;

            // 移動中はスキップ
            if (IsMove) return;

            // Only the entry resting in front gets the selected overlay.
            if (doubtIndex != CurrentIndex) return;

            // The overlay fades in on top of the piece. Its callback then hides the base piece
            // through fillAmount, so the two are never drawn at full alpha together.
            var selectedChessPieceBuilder = CreateSelectedChessPieceBuilder(doubtDto.ChessPieceOn, () =>
            {
                isVisible = false;
            });
            // Destroyed when scrolling starts. AfterDestroy then shows the base piece again and
            // lets the overlay be rebuilt on the next resting frame.
            selectedChessPieceBuilder.IsDestroy += () => IsMove;
            selectedChessPieceBuilder.AfterDestroy += () =>
            {
                isSelected = false;
                isVisible = true;
            };

            selectedChessPieceBuilder.Create(piece);

            isSelected = true;
        };

        // Applied every frame, so restoring isVisible brings the piece back immediately.
        builder.Update += () => uiTexture.fillAmount = isVisible ? 1 : 0;

        return builder;
    }

    // 余韻アニメーションのチェスピース
    private static VFGameObjectBuilder CreateSelectedChessPieceBuilder(IVFTexture texture, Action callback)
    {
        // The overlay reaches full alpha after 0.07 s; for example, 0.035 s gives alpha 0.5.
        const float duration = 0.07f;
        var timer = 0f;
        var progressRate = 0f;

        UITexture uiTexture = null;
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = 0;
        });
        builder.NameAndDepth = ChessPieceDepth.SelectedDoubtPiece;
        builder.Texture = texture;
        builder.LocalPosition = new VFPosition(0, 0);
        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / duration);
            uiTexture.alpha = progressRate;

            // Once the rate reaches 1, the callback keeps firing every frame, which only sets the
            // same flag again.
            if (progressRate == 1)
            {
                callback();
            }
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateChessShadowBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.ChessShadow;
        // Placed 148 units below the piece and 5 to the right, as a child so it moves and scales
        // with the piece.
        builder.LocalPosition = new VFPosition(5, -148);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.ChessShadow;

        return builder;
    }

    /// <summary>
    /// Stands in for the piece of an entry flagged IsClearAnimation. It spawns the clear animation
    /// whenever that entry is resting in front, and it owns the true and false transitions of
    /// IsAnimationPlay around it.
    /// </summary>
    private static IVFGameObjectBuilder CreateClearAnimationControlBuilder(int doubtIndex)
    {
        var isSelected = false;
        GameObject obj = null;

        var builder = new VFGameObjectBuilder(gameObject =>
        {
            obj = gameObject;
        });
        builder.NameAndDepth = ChessPieceDepth.ClearAnimationController;
        builder.LocalPosition = new VFPosition(0, 0);

        builder.Update += () =>
        {
            // 描画はSelectedChessPieceに任せる
            if (isSelected) return;

            // Clearing the flag here, not only at the animation's end, stops hidden arrows and
            // goal from staying hidden when the user scrolls away mid-animation.
            if (IsMove)
            {
                IsAnimationPlay = false;
                return;
            }

            if (doubtIndex != CurrentIndex) return;

            var dlcAnimationBuilder = CreateClearAnimationBuilder();
            dlcAnimationBuilder.IsDestroy += () => IsMove;
            dlcAnimationBuilder.AfterDestroy += () =>
            {
                isSelected = false;
            };

            dlcAnimationBuilder.Create(obj);

            // Marks this controller busy and raises the shared flag in the same frame the prefab
            // is created.
            isSelected = true;
            IsAnimationPlay = true;

        };

        return builder;
    }

    private static VFPrefabBuilder CreateClearAnimationBuilder()
    {
        VFDebug.LogMethodStart();

        var builder = new VFPrefabBuilder(gameObject =>
            {
                var animationController = gameObject.GetComponent<DoubtMapClearAnimationController>();
                animationController.SetPanelDepth(6);

                // After the first full run, later visits play the short version.
                if (SessionManager.DoubtTwoStoryMap.IsClearAnimationPlayed)
                {
                    animationController.PlayShort();
                }
                else
                {
                    animationController.PlayNormal();
                }
            });

        builder.Prefab = new DoubtTwoMapClearPrefab();
        builder.NameAndDepth = ChessPieceDepth.ClearAnimation;

        builder.AddSetting += gameObject =>
        {
            // The end handler clears the shared flag and records in the session that the full run
            // has been seen.
            gameObject.GetComponentInChildren<VFAnimationController>().OnAnimationEnd += () =>
            {
                IsAnimationPlay = false;
                SessionManager.DoubtTwoStoryMap.IsClearAnimationPlayed = true;
            };
        };

        return builder;
    }

    /// <summary>
    /// While the view rests on entry 0 or 1, keeps one prologue cusp animation alive. It is
    /// destroyed only after that animation has played backwards, and then a new one may be created
    /// the next time the view rests on 0 or 1.
    /// </summary>
    private static IVFGameObjectBuilder CreateCuspAnimationControlBuilder()
    {
        var isCreated = false;
        var isBackwardAnimationEnd = false;
        GameObject obj = null;

        var builder = new VFGameObjectBuilder(gameObject =>
        {
            obj = gameObject;
        });
        builder.NameAndDepth = ChessPieceDepth.CuspAnimationController;
        builder.LocalPosition = new VFPosition(0, 0);

        builder.Update += () =>
            {
                // Create済みの場合は何もしない
                if (isCreated) return;

                if (IsMove) return;

                // Any other resting entry leaves nothing to create. An existing animation is not
                // touched by this check.
                if (CurrentIndex != 0 && CurrentIndex != 1) return;

                isCreated = true;

                Action callback = () => { isBackwardAnimationEnd = true; };
                var animationBuilder = CreateCuspAnimationBuilder(callback);
                // The animation is removed only after its backward play has finished, not when the
                // view moves.
                animationBuilder.IsDestroy += () => isBackwardAnimationEnd;
                // Clearing both flags lets the next resting frame at entry 0 or 1 create a fresh
                // animation.
                animationBuilder.AfterDestroy += () =>
                {
                    isCreated = false;
                    isBackwardAnimationEnd = false;
                };

                animationBuilder.Create(obj);
            };

        return builder;
    }

    private static VFPrefabBuilder CreateCuspAnimationBuilder(Action backWardAnimationEndCallback)
    {
        VFDebug.LogMethodStart();

        DoubtTwoStoryMapPrologueCuspAnimationController animation = null;

        var builder = new VFPrefabBuilder(gameObject =>
            {
                animation = gameObject.GetComponent<DoubtTwoStoryMapPrologueCuspAnimationController>();
            });

        builder.Prefab = new DoubtTwoStoryMapPrologueCuspPrefab();
        builder.NameAndDepth = ChessPieceDepth.CuspAnimation;
        {
            // Both flags belong to this one prefab instance, so the backward play and the callback
            // fire once per instance.
            var isBackwardAnimationStarted = false;
            var isBackwardAnimationEnded = false;
            builder.Update += () =>
            {
                // Triggers once the scroll is more than 0.1 past entry 1 or later, for example at
                // CurrentPosition 1.15. Scrolling from 1 back toward 0 does not trigger it,
                // because CurrentIndex is then 0.
                if (CurrentIndex >= 1 && ProgressRate > 0.1f && !isBackwardAnimationStarted)
                {
                    animation.PlayBackwards();
                    isBackwardAnimationStarted = true;
                }

                // When the backward play stops, the callback sets the controller's flag, and that
                // flag makes IsDestroy return true.
                if (isBackwardAnimationStarted && !animation.IsAnimationPlaying && !isBackwardAnimationEnded)
                {
                    backWardAnimationEndCallback();
                    isBackwardAnimationEnded = true;
                }
            };
        }

        return builder;
    }

    /// <summary>
    /// Full-width touch area, 628 tall. Dragging writes CurrentPosition directly, and releasing
    /// turns the recent drag speed into a whole-number TargetPosition that Update eases to.
    /// </summary>
    private static IVFGameObjectBuilder CreateDragFieldBuilder()
    {
        IList<VFPosition> dragPositionList = null;
        IList<float> inertiaList = new List<float>();
        var timer = 0f;
        var progressRate = 0f;
        float? startPosition = null;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.DragField;
        builder.LocalPosition = new VFPosition(0, -20);
        builder.Height = 628;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.OnDrag += positionList =>
            {
                // 指を話した場合
                if (positionList == null)
                {
                    // dragPositionList is non-null only if at least one real drag step was
                    // recorded, so the mean below always has at least one sample.
                    if (dragPositionList != null)
                    {
                        dragPositionList = null;

                        var totalInertia = 0f;
                        foreach (var inertia in inertiaList)
                        {
                            totalInertia += inertia;
                        }
                        // Averages at most the last 10 speeds. For example, samples of 1.5 and 2.5
                        // entries per second give a mean of 2.
                        var meanInertia = totalInertia / inertiaList.Count;
                        inertiaList.Clear();
                        var inertiaMoveValue = meanInertia * 0.2f;
                        // Adds a fifth of a second's travel at that speed, then rounds and clamps.
                        // For example, 3.3 + 2 × 0.2 = 3.7 gives a target of 4.
                        TargetPosition = Mathf.RoundToInt(ClampPosition(CurrentPosition + inertiaMoveValue));
                    }
                    return;
                }

                var positionCount = positionList.Count;
                // A single point gives no previous Y to compare with.
                if (positionCount < 2) return;

                dragPositionList = positionList;

                var current = dragPositionList[positionCount - 1].Y;
                var before = dragPositionList[positionCount - 2].Y;
                // Moving 100 units down the screen (before greater than current) adds 0.3 entries;
                // moving up subtracts.
                var move = (before - current) * 0.003f;

                CurrentPosition = ClampPosition(CurrentPosition + move);

                // Stores the speed in entries per second for the release inertia. Only the newest
                // 10 samples are kept.
                inertiaList.Add(move / Time.deltaTime);
                if (inertiaList.Count > 10)
                {
                    inertiaList.RemoveAt(0);
                }
            };

        builder.Update += () =>
            {
                // Idle until an arrow, a drag release or the end popup sets a target.
                if (TargetPosition == null) return;

                // The start is captured on the first eased frame. A target changed mid-ease keeps
                // this start and the running timer.
                if (startPosition == null)
                {
                    startPosition = CurrentPosition;
                    Debug.Log("startPosition : " + startPosition);
                }

                timer += Time.deltaTime;
                // Ease-out cubic over 0.5 s. At 0.25 s the rate is 1 - 0.5³ = 0.875; past 0.5 s
                // the base goes negative, the result exceeds 1 and is clamped.
                progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - (timer / 0.5f), 3));
                CurrentPosition = CalcProgress((float)startPosition, (int)TargetPosition, progressRate);
                Debug.Log("CurrentPosition : " + CurrentPosition);
                // On arrival CurrentPosition is whole again, so IsMove turns false and the
                // controls rebuild.
                if (progressRate == 1)
                {
                    timer = 0f;
                    progressRate = 0f;
                    startPosition = null;
                    TargetPosition = null;
                }
            };
        return builder;
    }

    /// <summary>
    /// Chooses the controls for the entry resting in front. Arrows are shown only where a neighbour
    /// exists, and the remaining buttons depend on the entry's role and its cleared and playing
    /// state, checked in that order.
    /// </summary>
    private static VFPanelBuilder CreateControlPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Control;

        // The up arrow is omitted on the last entry and the down arrow on entry 0.
        if (CurrentIndex != DoubtDtoList.Count - 1)
        {
            builder.Children.Add(CreateUpArrowBuilder());
        }
        if (CurrentIndex != 0)
        {
            builder.Children.Add(CreateDownArrowBuilder());
        }

        // 余韻の場合はここで終了
        if (CurrentDto.IsClearAnimation) return builder;

        // Prologue(orrユーザーガイド)
        if (CurrentIndex == (int)IndexPosition.GoToDoubtOne)
        {
            builder.Children.Add(CreateGoToDoubtOneButtonBuilder());
            return builder;
        }

        builder.Children.Add(CreateReadDoubtButtonBuilder());

        if (CurrentIndex == (int)IndexPosition.Prologue)
        {
            builder.Children.Add(CreateExplainInvalidEndButtonBuilder());
            return builder;
        }

        if (CurrentDto.IsCleared)
        {
            // クリア済みの場合はエンドが読める
            builder.Children.Add(CreateReadEndButtonBuilder());
            // 終了情報ボタンを作る
            builder.Children.Add(CreateRankButtonBuilder());
        }
        else
        {
            // クリアしていない時は終了条件の説明だけ
            builder.Children.Add(CreateExplainEndButtonBuilder());

            // An entry in progress shows its status and rank-help icon, except at entry 2.
            if (CurrentDto.IsPlaying && CurrentIndex != (int)IndexPosition.FirstDoubt)
            {
                builder.Children.Add(CreatePlayStatusBaseBuilder());
                builder.Children.Add(CreateQuestionRankIconButton());
            }
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreatePlayStatusBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.PlayStatus;
        // The status base sits near the top, with the early-clear text as its child.
        builder.LocalPosition = new VFPosition(0, 164);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.PlayStatusBase;

        builder.Children.Add(CreateEarlyClearBonusLabelBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateEarlyClearBonusLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ControlDepth.EarlyClearBonusLabel;
        builder.Position = new VFPosition(64, 150);
        // Text comes from the entry resting in front at build time. The panel is rebuilt after
        // each move, so it stays in step.
        builder.Message = CurrentDto.EarlyClearBonus;
        builder.Height = 32;
        builder.Width = 320;
        return builder;
    }

    private static IVFGameObjectBuilder CreateAppliInsentiveBonusLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ControlDepth.AppliInsentiveBonusLabel;
        // Same size as the early-clear label and 43 units lower.
        builder.Position = new VFPosition(64, 107f);
        builder.Message = CurrentDto.AppliInsentiveBonus;
        builder.Height = 32;
        builder.Width = 320;
        return builder;
    }

    /// <summary>
    /// The rank image rises from y 0 to 153 while growing and fading in, then drifts in a wiggle.
    /// On the first frame after arrival it spawns the four end buttons, which fly out from the same
    /// spot.
    /// </summary>
    private static IVFGameObjectBuilder CreateRankButtonBuilder()
    {
        const float duration = 0.5f;
        var timer = 0f;
        var progressRate = 0f;
        // Starts at -0.5 and only advances after arrival, so the wiggle time is held at 0 (no
        // offset) for the first half second after the button lands.
        var wiggleTimer = 0 - (duration);
        var wiggleDto = new WiggleDto();
        var position = new VFPosition(1, 0);
        var targetPosition = new VFPosition(1, 153);
        Vector3 scale = Vector3.zero;
        UITexture uiTexture = null;
        var alpha = 0f;
        var HasChildren = false;


        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.RankButton;
        builder.LocalPosition = position;
        builder.Texture = CurrentDto.RankImage;
        // A missing rank image falls back to a transparent texture so the button can still be
        // built.
        if (CurrentDto.RankImage == null)
        {
            Debug.LogError("ランクが設定されていません");
            builder.Texture = new VFTexture("TransparencyBG.png");
        }
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            StoryMapAchievementBuildHelper.Create(CurrentDto);
        };
        builder.Update += () =>
        {
            timer += Time.deltaTime;
            // Same ease-out cubic as the scroll. For example, at 0.25 s the button is at y 153 ×
            // 0.875 ≈ 133.9 with scale 0.875.
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - (timer / duration), 3));

            // 移動
            position.Y = CalcProgress(0f, 153, progressRate);
            scale.x = progressRate;
            scale.y = scale.x;
            alpha = progressRate;
            if (progressRate < 1)
            {
                return;
            }

            // After arrival, the position comes from the wiggle around the target, not from the
            // rise.
            position = Wiggle(targetPosition, wiggleDto, wiggleTimer < 0f ? 0f : wiggleTimer);
            wiggleTimer += Time.deltaTime;
            if (HasChildren) return;

            // 終了するとボタンが出現
            IVFTexture trueEndTexture;
            if (CurrentDto.IsTrueEndRelease)
            {
                trueEndTexture = StoryMapDoubtPartTexture.TrueEndButtonOn;
            }
            else
            {
                trueEndTexture = StoryMapDoubtPartTexture.TrueEndButtonOff;
            }
            // The four end buttons go to the corners around the rank button: (-175, 229), (-175,
            // 107), (174, 229) and (174, 107). On and off textures follow each end's release flag.
            CreateEndButtonBuilder(trueEndTexture, targetPosition, new VFPosition(-175, 229)).Create(builder.Parent);

            IVFTexture secretEndTexture;
            if (CurrentDto.IsSecretEndRelease)
            {
                secretEndTexture = StoryMapDoubtPartTexture.SecretEndButtonOn;
            }
            else
            {
                secretEndTexture = StoryMapDoubtPartTexture.SecretEndButtonOff;
            }
            CreateEndButtonBuilder(secretEndTexture, targetPosition, new VFPosition(-175, 107)).Create(builder.Parent);

            IVFTexture loveEndTexture;
            if (CurrentDto.IsLoveEndRelease)
            {
                loveEndTexture = StoryMapDoubtPartTexture.LoveEndButtonOn;
            }
            else
            {
                loveEndTexture = StoryMapDoubtPartTexture.LoveEndButtonOff;
            }
            CreateEndButtonBuilder(loveEndTexture, targetPosition, new VFPosition(174, 229)).Create(builder.Parent);

            IVFTexture damemberTexture;
            if (CurrentDto.IsDameoEndRelease)
            {
                damemberTexture = DoubtTwoStoryMapDoubtPartTexture.DamemberEndButtonOn;
            }
            else
            {
                damemberTexture = DoubtTwoStoryMapDoubtPartTexture.DamemberEndButtonOff;
            }
            CreateEndButtonBuilder(damemberTexture, targetPosition, new VFPosition(174, 107)).Create(builder.Parent);

            // Set once, so the end buttons are created only on the first arrived frame.
            HasChildren = true;
        };
        builder.UpdatePosition += () => position;
        builder.UpdateScale += () => scale;
        // Draws nothing below 0.8, so the button pops in. The eased rate reaches 0.8 at about 0.21
        // s, since 1 - (1 - t / 0.5)³ = 0.8 gives t ≈ 0.208.
        builder.Update += () => uiTexture.alpha = alpha < 0.8f ? 0f : alpha;

        return builder;
    }

    /// <summary>
    /// Moves a button from startPosition to targetPosition with the same 0.5 s ease-out cubic and
    /// pop-in alpha as the rank button, then wiggles it at once around the target.
    /// </summary>
    private static IVFGameObjectBuilder CreateEndButtonBuilder(IVFTexture texture, VFPosition startPosition, VFPosition targetPosition)
    {
        const float duration = 0.5f; // 0.5秒

        UITexture uiTexture = null;
        var timer = 0f;
        var progressRate = 0f;
        var wiggleTimer = 0f;
        var wiggleDto = new WiggleDto();
        var position = new VFPosition(startPosition.X, startPosition.Y);
        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });

        builder.NameAndDepth = ControlDepth.EndButton;
        builder.Texture = texture;
        builder.LocalPosition = position;

        builder.OnClick += () =>
        {
            // Opens the end screen for the entry resting in front at click time.
            DoubtTwoStoryMapDoubtEndBuildHelper.Create(CurrentIndex);
        };
        builder.SE = ResourceSE.SE_01;

        builder.Update += () =>
        {
            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(1 - Mathf.Pow(1 - (timer / duration), 3));

            // For example, from (1, 153) to (-175, 229) at rate 0.875, the position is (-153,
            // 219.5).
            position.X = CalcProgress(startPosition.X, targetPosition.X, progressRate);
            position.Y = CalcProgress(startPosition.Y, targetPosition.Y, progressRate);
            alpha = progressRate;

            if (progressRate < 1)
            {
                return;
            }

            // Unlike the rank button, the wiggle time starts at 0 right on arrival.
            position = Wiggle(targetPosition, wiggleDto, wiggleTimer);
            wiggleTimer += Time.deltaTime;
        };
        builder.UpdatePosition += () => position;
        builder.Update += () => uiTexture.alpha = alpha < 0.8f ? 0f : alpha;

        return builder;
    }

    private static IVFGameObjectBuilder CreateReadBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ChessPieceDepth.ReadButtonBackground;
        // Sits behind the read buttons placed at y -293.
        builder.LocalPosition = new VFPosition(0, -282);
        builder.Texture = StoryMapDoubtPartTexture.ReadBackground;
        return builder;
    }

    private static IVFGameObjectBuilder CreateGoToDoubtOneButtonBuilder()
    {
        const float duration = 0.5f; // 0.5秒
        var timer = 0f;
        var progressRate = 0f;

        UITexture uiTexture = null;
        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });

        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(0, -293);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.GoToDoubtOne;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // Points the story and the map at this part and clears the selected episode before
            // asking for the season switch.
            SessionManager.Story.SeasonId = SeasonId.DoubtPart;
            SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
            SessionManager.StoryMap.EpisodeId = null;
            var switchSeasonDao = new SwitchSeasonDao(result =>
            {
                // The scene changes only if the switch reports success.
                if (!result) return;

                Scene.StoryMap.Move();
            }, null);
            switchSeasonDao.Execute();
        };

        builder.Update += () =>
        {
            // The fade-in is paused, not reset, while a clear animation plays.
            if (IsAnimationPlay) return;

            timer += Time.deltaTime;
            progressRate = Mathf.Clamp01(timer / duration);
            uiTexture.alpha = progressRate;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateReadEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104, -293);
        builder.Texture = StoryMapDoubtPartTexture.ReadEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            DoubtTwoStoryMapDoubtEndBuildHelper.Create(CurrentIndex);
        };
        // The new badge appears only while the entry has an unread end.
        if (CurrentDto.HasUnreadEnd)
        {
            builder.Children.Add(CreateNewIconBuilder());
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateNewIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.NewIcon;
        builder.Position = new VFPosition(-163, -266);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.EndNewIcon;
        builder.HasBoxCollider = false;
        return builder;
    }

    private static IVFGameObjectBuilder CreateExplainEndButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.LocalPosition = new VFPosition(-104, -293);
        builder.Texture = StoryMapDoubtPartTexture.ExplainEndButton;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            DoubtTwoStoryMapDoubtEndExplainBuildHelper.Create();
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateExplainInvalidEndButtonBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.ReadEndButton;
        builder.Name = "InvalidEndExplanationButton"; // チュートリアルで使っているため変更時は確認すること
        builder.LocalPosition = new VFPosition(-104, -293);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.InvalidEndExplanation;
        return builder;
    }

    private static IVFGameObjectBuilder CreateReadDoubtButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.ReadDoubtButton;
        builder.LocalPosition = new VFPosition(105, -293);
        // The button texture comes from the entry, and the child shown depends on whether this is
        // the prologue.
        builder.Texture = CurrentDto.ReadDoubtButton;
        if (CurrentIndex == (int)IndexPosition.Prologue)
        {
            builder.Children.Add(CreateReadFreeIconBuilder());
        }
        else
        {
            builder.Children.Add(CreateChapterProgressLabelBuilder());
        }
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // ゲーム本編の場合のストーリー本文表示
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
            {
                StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TD15WaitTriggerNext);
            }
            if (CurrentIndex == (int)IndexPosition.Prologue)
            {
                StoryManager.SelectPrologueStoryStart(CurrentDto.StoryId);
            }
            else
            {
                // In-progress entries, and uncleared ones that are playable, start directly. Every
                // other case asks for confirmation in a popup that includes the episode name, then
                // starts the same story.
                if (CurrentDto.IsPlaying)
                {
                    StoryManager.SelectStoryStart(CurrentDto.StoryId);
                }
                else if (!CurrentDto.IsCleared && CurrentDto.IsPlayable)
                {
                    StoryManager.SelectStoryStart(CurrentDto.StoryId);
                }
                else
                {
                    var message = new VFMessage(string.Format(Message.StoryMapReStartMessage.Message, CurrentDto.EpisodeName));
                    StoryMapDoubtAttentionBuildHelper.Create(message, () =>
                    {
                        StoryManager.SelectStoryStart(CurrentDto.StoryId);
                    });
                }
            }
        };
        // The prologue is always enabled; other entries follow IsPlayable.
        builder.IsEnabled += () => CurrentIndex == (int)IndexPosition.Prologue ? true : CurrentDto.IsPlayable;
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            // Gives the tutorial arrow the same click handler, so the tutorial step can trigger
            // the read action.
            StoryMapTutorialHelper.SetOnClickAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, builder.OnClick);
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateChapterProgressLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = ControlDepth.ChapterProgressLabel;
        builder.LocalPosition = new VFPosition(-40, -10);
        // Shows read against total chapters, for example "3 / 10".
        builder.Message = new VFMessage(CurrentDto.ReadChapter + " / " + CurrentDto.TotalChapter);

        return builder;
    }

    private static IVFGameObjectBuilder CreateReadFreeIconBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = ControlDepth.FreeIcon;
        builder.LocalPosition = new VFPosition(82, 28);
        builder.Texture = DoubtTwoStoryMapDoubtPartTexture.FreeIcon;
        builder.HasBoxCollider = false;
        return builder;
    }

    private static IVFGameObjectBuilder CreateUpArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0f;

        Action moveNextDoubt = () =>
        {
            // From a resting position, this targets the next whole entry; clamping keeps the last
            // entry the limit.
            TargetPosition = (int)ClampPosition(CurrentPosition + 1);
        };

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.UpArrow;
        builder.LocalPosition = new VFPosition(-210, -100);
        builder.Texture = StoryMapDoubtPartTexture.UpArrow;
        builder.OnClick += () =>
        {
            moveNextDoubt();
        };
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD15)
        {
            // During this tutorial step, the tutorial can trigger the same move without a click.
            StoryMapTutorialHelper.SetExecuteAction(StoryMapTutorialHelper.TutorialMap.TD15Arrow2, moveNextDoubt);
        }
        builder.Update += () =>
        {
            // Only the alpha is changed here; the button itself stays built while hidden.
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0;
                return;
            }
            uiTexture.alpha = 1;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateDownArrowBuilder()
    {
        UITexture uiTexture = null;
        var alpha = 0f;

        var builder = new VFButtonBuilder(gameObject =>
        {
            uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.alpha = alpha;
        });
        builder.NameAndDepth = ControlDepth.DownArrow;
        builder.LocalPosition = new VFPosition(-210, -200);
        builder.Texture = StoryMapDoubtPartTexture.DownArrow;
        builder.OnClick += () =>
        {
            // Targets the previous whole entry, clamped at 0.
            TargetPosition = (int)ClampPosition(CurrentPosition - 1);
        };
        builder.Update += () =>
        {
            if (IsAnimationPlay)
            {
                uiTexture.alpha = 0;
                return;
            }
            uiTexture.alpha = 1;
        };

        return builder;
    }

    private static VFButtonBuilder CreateQuestionRankIconButton()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = ControlDepth.RankQuestionIcon;
        builder.LocalPosition = new VFPosition(-102, 157);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.Texture = StoryMapDoubtPartTexture.RankHeartQuestionButton;
        builder.OnClick += () =>
        {
            // The episode id is set before the request and again in its callback, just before the
            // end info opens.
            SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;

            var achievementDao = new AchievementDao(dto =>
            {
                SessionManager.Story.EpisodeId = CurrentDto.EpisodeId;
                DoubtPartEndInfoBuildHelper.CreateFromStoryMap();
            });
            achievementDao.Execute();
        };

        return builder;
    }

    private static void InitCurrentPosition()
    {
        // A pending map episode id takes priority over the story's current one.
        var episodeId = SessionManager.DoubtTwoStoryMap.EpisodeId ?? SessionManager.Story.EpisodeId;
        SessionManager.DoubtTwoStoryMap.EpisodeId = null; // ここでpopしないときちんと表示されない
        // Starts at the first entry whose episode id matches. With no match, CurrentPosition keeps
        // whatever value it already held.
        for (var i = 0; i < DoubtDtoList.Count; i++)
        {
            if (episodeId == DoubtDtoList[i].EpisodeId)
            {
                CurrentPosition = i;
                break;
            }
        }
    }

    private static void InitEndPopup()
    {
        // The popup shows at most once per flag: the flag is cleared before the popup is built.
        if (!SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup) return;

        SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup = false;

        // Reads the position set by InitCurrentPosition, which is why Create calls that first.
        var currentIndex = CurrentIndex;
        DoubtTwoStoryMapDoubtEndBuildHelper.Create(currentIndex, () =>
        {
            // 次のストーリーまで移動
            TargetPosition = (int)ClampPosition(CurrentPosition + 1);
        });
    }

    private static float ClampPosition(float position)
    {
        // Limits a position to the first and last list indexes, for example 7.4 → 5 with six
        // entries.
        return Mathf.Clamp(position, 0, DoubtDtoList.Count - 1);
    }

    private static ChessPiecePosition GetChessPiecePosition(int doubtIndex)
    {
        // Each entry is two relative units apart, and each unit is two slot steps. With
        // CurrentPosition 2, entry 3 has relative position 2 → slot 6, entry 2 has 0 → slot 2, and
        // entry 1 has -2 → slot -2, clamped to 0. At 2.25, entry 3 is at 1.5, halfway between
        // slots 4 and 6.
        var relativePosition = (doubtIndex - CurrentPosition) * 2;

        var current = Mathf.FloorToInt(relativePosition);
        var forward = Mathf.CeilToInt(relativePosition);

        var progressRate = relativePosition - current;

        // Clamping to 0–10 parks far and passed entries on the end slots. current is an integer,
        // so the slot is always one of the even table keys.
        var currentPosition = Mathf.Clamp(current * 2 + 2, 0, 10);
        var forwardPosition = Mathf.Clamp(forward * 2 + 2, 0, 10);

        var x = 0;
        // Entries 10 and later use the centre column; below that, even entries go right and odd
        // ones go left.
        if (doubtIndex >= 10)
        {
            x = 0;
        }
        else if (doubtIndex % 2 == 0)
        {
            x = 1;
        }
        else
        {
            x = -1;
        }

        var currentChessPiecePosition =
            ChessBoardPosition[new Vector2(x, currentPosition)];
        var forwardChessPiecePosition = ChessBoardPosition[new Vector2(x, forwardPosition)];

        // Interpolates X, Y and scale between the two neighbouring slots by the fraction of the
        // relative position.
        var resultX = CalcProgress(currentChessPiecePosition.X, forwardChessPiecePosition.X, progressRate);
        var resultY = CalcProgress(currentChessPiecePosition.Y, forwardChessPiecePosition.Y, progressRate);
        var resultMagnification = CalcProgress(currentChessPiecePosition.Magnification,
            forwardChessPiecePosition.Magnification,
            progressRate);
        return new ChessPiecePosition(resultX, resultY, resultMagnification);
    }

    /// <summary>
    /// Linear interpolation without clamping. For example, (0, 153, 0.5) gives 76.5.
    /// </summary>
    private static float CalcProgress(float current, float forward, float progressRate)
    {
        return (current + (forward - current) * progressRate);
    }

    /// <summary>
    /// Scales the goal by 1.15^((index - 11) × 2), interpolated between the current and next entry.
    /// Index 11 gives 1, index 10 gives about 0.756, and at 10.5 the result is about 0.878.
    /// </summary>
    private static float CalcGoalMagnification()
    {
        // 拡大比率の2乗ずつ計算するため
        var rankIndex = (CurrentIndex - 11) * 2;
        var currentMagnification = Mathf.Pow(SquareMagnification, rankIndex);

        var forwardRankIndex = (ForwardIndex - 11) * 2;
        var forwardMagnification = Mathf.Pow(SquareMagnification, forwardRankIndex);

        return CalcProgress(currentMagnification, forwardMagnification, ProgressRate);
    }

    /// <summary>
    /// Maps a slot to a scale, with slot 2 as 1. For example, slot 4 gives 1.15^-2 ≈ 0.756 and slot
    /// 0 gives 1.3225.
    /// </summary>
    private static float CalcPieceMagnification(int rankIndex)
    {
        // 拡大比率の2乗ずつ計算するため
        var addMagnification = (2 - rankIndex);
        return Mathf.Pow(SquareMagnification, addMagnification);
    }

    #region ごちゃごちゃ

    /// <summary>
    /// Randomised wiggle settings for one button. Every field multiplies its base value by a fresh
    /// factor between 0.8 and 1, and the amplitudes also get a random sign, so buttons drift
    /// differently.
    /// </summary>
    private class WiggleDto
    {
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

        /// <summary>
        /// Each read draws a new random value, so every field gets its own factor.
        /// </summary>
        private static float RandomMagnification { get { return UnityEngine.Random.Range(0.8f, 1f); } }
        private static float RandomSign { get { return UnityEngine.Random.value > 0.5f ? -1 : 1; } }
    }

    /// <summary>
    /// Immutable X, Y and scale of a piece, used both for table entries and for interpolated
    /// results.
    /// </summary>
    private class ChessPiecePosition
    {
        public ChessPiecePosition(float x, float y, float magnification)
        {
            X = x;
            Y = y;
            Magnification = magnification;
        }

        /// <summary>
        /// Table rows without a column get X 0.
        /// </summary>
        public ChessPiecePosition(float y, float magnification) : this(0, y, magnification)
        {
        }

        /// <summary>
        /// Copies Y and scale from a ChessBoardY row and sets the column's X.
        /// </summary>
        public ChessPiecePosition(ChessPiecePosition position, float x) : this(x, position.Y, position.Magnification)
        {
        }

        public float X { get; private set; }
        public float Y { get; private set; }
        public float Magnification { get; private set; }
    }

    /// <summary>
    /// Offsets the base position on each axis by its own wave, with time stretched per axis by
    /// timeMagX or timeMagY.
    /// </summary>
    private static VFPosition Wiggle(VFPosition basePosition, WiggleDto dto, float time)
    {
        var xAxisMoveValue = Wiggle(dto.freqX, dto.ampX, dto.octavesX, dto.ampMultX, time * dto.timeMagX);
        var yAxisMoveValue = Wiggle(dto.freqY, dto.ampY, dto.octavesY, dto.ampMultY, time * dto.timeMagY);
        return new VFPosition(basePosition.X + xAxisMoveValue, basePosition.Y + yAxisMoveValue);
    }

    /// <summary>
    /// Adds a slow sine wave and a faster one. With freq 0.3, amp 5 and time 0.8333, theta is π/2,
    /// so the main term is 5, and a 0.5 ripple at octave 1 adds 0.5 × sin(2π × 0.8333) ≈ -0.433.
    /// </summary>
    private static float Wiggle(float freq, float amp, float octaves, float ampMult, float time)
    {
        const float PiTimes2 = 2 * Mathf.PI;
        float theta = PiTimes2 * freq * time;
        float a = amp * Mathf.Sin(theta); // ベースとなる振れ
        float b = ampMult * Mathf.Sin(PiTimes2 * octaves * time); // 細かな震え
        return a + b;
    }

    #endregion
}
