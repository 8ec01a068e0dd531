/*
 * Builds a zooming background layer from a StorySeekForwardAngleDto and runs it through a small
 * state machine whose state lives in closure variables shared by the builder's hooks. Create picks
 * the parent and hands off to CreateBuilder, which sets the name, image and transform, builds the
 * child items and other children, and wires the Update, UpdatePosition, UpdateScale and IsDestroy
 * hooks. The layer starts at zero scale at dto.Position and grows toward the origin over WaitTime.
 * A downward flick on the layer or on any child item reverses this and then flags the object for
 * destruction, but only once the layer is idle.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 奥行き前の背景構築クラス
/// </summary>
public static class StorySeekForwardAngleBuildHelper
{
    /// <summary>状態</summary>
    private enum Status
    {
        Idle,
        /// <summary>
        /// Initial state: the layer grows and fades in while its position moves from dto.Position
        /// toward the origin.
        /// </summary>
        ZoomUp,
        /// <summary>
        /// Set by Update when the zoom-in wait ends; the next UpdateScale applies the final scale
        /// and alpha and switches to Idle.
        /// </summary>
        ZoomUpEnd,
        ZoomDown
    }

    /// <summary>待機時間</summary>
    private const float WaitTime = 0.2f;

    /// <summary>
    /// 生成する。
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="parent"></param>
    public static void Create(StorySeekForwardAngleDto dto, GameObject parent = null)
    {
        if (dto == null)
        {
            return;
        }
        // With no parent given, the layer goes under the story seek view parent, which is how
        // OtherAction in the item helper opens a next background.
        if (parent == null)
        {
            parent = SessionManager.StorySeek.ViewParent;
        }
        CreateBuilder(dto).Create(parent);
    }

    /// <summary>ビルダーを生成する。</summary>
    private static IVFGameObjectBuilder CreateBuilder(StorySeekForwardAngleDto dto)
    {
        // Every delegate below captures these locals, so each built layer has its own animation
        // state; threshold keeps the starting offset while myPosition changes frame by frame.
        var status = Status.ZoomUp;
        var waitTime = 0.0f;
        var progressRate = 0f;
        var threshold = dto.Position;
        // A zero starting scale keeps the layer invisible until the first scale update.
        var myScale = Vector3.zero;
        var myPosition = new VFPosition(threshold.X, threshold.Y, 0f);
        var isDestroy = false;
        UISprite uiSprite = null;
        UITexture uiTexture = null;

        // 下にフリックされたら、ズームアウト開始
        Action<VFFlickDirection> flickDelegate = direction =>
        {
            // Flicks are ignored during any animation, so a zoom-in can't be interrupted and a
            // zoom-out can't restart partway.
            if (status != Status.Idle)
            {
                return;
            }
            if (direction == VFFlickDirection.Bottom)
            {
                // Resetting both counters makes the shrink run over a full WaitTime, starting from
                // rate 0.
                waitTime = 0f;
                progressRate = 0f;
                status = Status.ZoomDown;
            }
        };

        var builder = new VFGameObjectBuilder();
        if (dto.Name != null)
        {
            builder.Name = dto.Name;
            builder.Depth = dto.Depth;
        }
        else
        {
            builder.NameAndDepth = dto.NameAndDepth;
        }
        if (dto.Sprite != null)
        {
            builder.Sprite = dto.Sprite;
        }
        else if (dto.Texture != null)
        {
            builder.Texture = dto.Texture;
        }
        builder.LocalPosition = myPosition;
        builder.LocalScale = myScale;
        builder.LocalEulerAngles = new Vector3(0, 0, dto.Rotation);
        builder.AddSetting += gameObject =>
        {
            // アイテムの生成
            if (dto.ChildrenItems != null && dto.ChildrenItems.Count > 0)
            {
                foreach (var childrenItem in dto.ChildrenItems)
                {
                    // Items get the same flick delegate, so a downward flick on an item also
                    // closes this layer.
                    StorySeekItemBuildHelper.Create(childrenItem, gameObject, flickDelegate);
                }
            }

            // 子供達の生成
            if (dto.ChildrenOthers != null && dto.ChildrenOthers.Count > 0)
            {
                foreach (var childrenOther in dto.ChildrenOthers)
                {
                    var builder2 = childrenOther as VFGameObjectBuilder;
                    if (builder2 != null)
                    {
                        // 上下にフリックイベントの実装
                        builder2.OnFlick += flickDelegate;
                        builder.FlickThreshold = 15f;

                        // 生成
                        builder2.Create(gameObject);
                    }
                    else
                    {
                        childrenOther.Create(gameObject);
                    }
                }
            }

            // Looked up after the children are built; the texture is read only when no sprite
            // exists, and with neither component UpdateScale leaves alpha alone.
            uiSprite = gameObject.GetComponent<UISprite>();
            if (uiSprite == null)
            {
                uiTexture = gameObject.GetComponent<UITexture>();
            }
        };

        // 更新の実装
        builder.Update += () =>
        {
            if (status == Status.Idle)
            {
                return;
            }
            // The rate is the elapsed share of WaitTime; after 0.1 seconds it is 0.5.
            if (waitTime < WaitTime)
            {
                waitTime += Time.deltaTime;
                progressRate = waitTime / WaitTime;
                return;
            }
            // The last frame can overshoot: waitTime 0.19 plus a 0.03 delta gives 0.22 and a rate
            // of 1.1. waitTime is pulled back to WaitTime here, but progressRate keeps 1.1.
            waitTime = WaitTime;

            // At the TUTORIAL_TD03 registration step, every Update of an active animation after
            // the wait sets the tutorial number.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD03)
            {
                StorySeekTutorialHelper.SetTutorialNumber(StorySeekTutorialHelper.TutorialSeek.TD03Popup2);
            }

            // Continuing the example, 1.1 exceeds 1.080 and becomes 1.042, while a rate of 1.05
            // stays unchanged.
            if (progressRate > 1.080f)
            {
                progressRate = 1.042f;
            }
            switch (status)
            {
                // Finishing ZoomUp only hands off to ZoomUpEnd; UpdateScale then finalises the
                // layer and moves it to Idle.
                case Status.ZoomUp:
                    myScale = new Vector3(progressRate, progressRate);
                    status = Status.ZoomUpEnd;
                    break;
                // ZoomDown ends at zero scale with the destroy flag set, which IsDestroy reports;
                // Idle stops any further animation.
                case Status.ZoomDown:
                    myScale = Vector3.zero;
                    isDestroy = true;
                    status = Status.Idle;
                    break;
            }
        };

        // 削除判定の実装
        builder.IsDestroy += () => isDestroy;

        // ポジションの更新
        builder.UpdatePosition += () =>
        {
            switch (status)
            {
                case Status.ZoomUp:
                case Status.ZoomUpEnd:
                    // Moves from dto.Position toward the origin: threshold (100, 50) at rate 0.5
                    // gives (50, 25), and rate 1 gives (0, 0).
                    myPosition.X = threshold.X * (1f - progressRate);
                    myPosition.Y = threshold.Y * (1f - progressRate);
                    break;
                case Status.ZoomDown:
                    // The reverse path runs from the origin back out toward dto.Position as the
                    // rate rises.
                    myPosition.X = threshold.X * progressRate;
                    myPosition.Y = threshold.Y * progressRate;
                    break;
            }
            return myPosition;
        };

        // 大きさの更新
        builder.UpdateScale += () =>
        {
            switch (status)
            {
                case Status.ZoomUp:
                    myScale = new Vector3(progressRate, progressRate);
                    if (uiSprite != null)
                    {
                        uiSprite.alpha = progressRate;
                    }
                    if (uiTexture != null)
                    {
                        uiTexture.alpha = progressRate;
                    }
                    break;
                case Status.ZoomUpEnd:
                    myScale = new Vector3(progressRate, progressRate);
                    if (uiSprite != null)
                    {
                        uiSprite.alpha = progressRate;
                    }
                    if (uiTexture != null)
                    {
                        uiTexture.alpha = progressRate;
                    }
                    status = Status.Idle;
                    break;
                case Status.ZoomDown:
                    // Shrinks and fades from full size: rate 0.25 gives scale 0.75 and alpha 0.75.
                    myScale = new Vector3(1 - progressRate, 1 - progressRate);
                    if (uiSprite != null)
                    {
                        uiSprite.alpha = 1f - progressRate;
                    }
                    if (uiTexture != null)
                    {
                        uiTexture.alpha = 1f - progressRate;
                    }
                    break;
                case Status.Idle:
                    break;
            }
            return myScale;
        };

        // 上下にフリックイベントの実装
        builder.OnFlick += flickDelegate;
        builder.FlickThreshold = 15f;

        return builder;
    }
}
