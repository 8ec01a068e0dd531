/*
 * Builds a tappable item button from a StorySeekItemDto that plays search effects when tapped and
 * may award evidence. CreateBuilder wires the setup, rotation, click, destroy and optional flick
 * hooks, all sharing closure state. A click builds a SearchEffectBuilder. Its callback goes
 * through OtherAction to build nested children or a next background; if neither applies, it
 * removes take-out items and shows an evidence notice. The static ItemGameobject carries the
 * parent object for nested children from the click callback into OtherAction.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリー奥行き前シーンのアイテムビルダークラス
/// </summary>
public static class StorySeekItemBuildHelper
{
    /// <summary>
    /// Every item's setup overwrites this, and a tap sets it back to the tapped item's object.
    /// OtherAction builds nested children under it.
    /// </summary>
    public static GameObject ItemGameobject;

    /// <summary>
    /// A null dto is ignored; flickDelegate is passed on so a downward flick on the item closes the
    /// layer that contains it.
    /// </summary>
    public static void Create(StorySeekItemDto dto, GameObject parent, Action<VFFlickDirection> flickDelegate = null)
    {
        if (dto == null)
        {
            return;
        }

        CreateBuilder(dto, flickDelegate).Create(parent);
    }

    /// <summary>ビルダーを生成する。</summary>
    private static IVFGameObjectBuilder CreateBuilder(StorySeekItemDto dto, Action<VFFlickDirection> flickDelegate)
    {
        var isSetRotation = false;
        var isDestroy = false;
        GameObject itemObject = null;
        
        var builder = new VFButtonBuilder();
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
        builder.LocalPosition = dto.Position;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;

        builder.AddSetting += gameObject =>
        {
            ItemGameobject = gameObject;
            // Take-out items whose evidence is already gained are flagged for destruction as soon
            // as they are set up.
            itemObject = gameObject;
            
            //証拠品取得済みフラグが立っている場合、アイテムを消すかどうか設定する。
            if (EvidenceBarPrefs.IsGain(dto.EvidenceId) && dto.IsTakeOut)
                isDestroy = true;
        };

        // 回転の更新
        builder.UpdateRotation += () =>
        {
            // Only the first call returns dto.Rotation; every later call returns the zero vector.
            if (!isSetRotation)
            {
                isSetRotation = true;
                return new Vector3(0f, 0f, dto.Rotation);
            }
            return Vector3.zero;
        };
        // クリックイベント
        builder.OnClick += () =>
            {
                // Once the evidence is gained, taps do nothing, so the effect below is not added
                // again after that.
                if (EvidenceBarPrefs.IsGain(dto.EvidenceId))//すでに証拠を獲得している場合
                {
                    Debug.Log("証拠を獲得済みのため、何もしない.");
                    return;
                }

                // A get-evidence effect is appended only for items that have an evidence id and no
                // nested children. It goes into the dto's own list, which builder2 then plays.
                var builder2 = new SearchEffectBuilder();

                // 証拠品取得処理
                if (dto.EvidenceId > 0 && dto.ChildrenOthers.Count == 0)
                {
                    var effect = CreateGetEvidenceSearchEffect(dto.EvidenceId);
                    dto.SearchEffectList.Add(effect);
                }
                builder2.SearchEffectList = dto.SearchEffectList;

                builder2.Callback += () =>
                {
                    // Restores this item's object, because each later item's setup overwrote the
                    // shared field and OtherAction builds under it.
                    ItemGameobject = itemObject;
                    // If nested children or a next background were built, take-out removal and the
                    // evidence notice are skipped.
                    if (OtherAction(dto))
                    {
                        return;
                    }

                    if (dto.IsTakeOut)
                    {
                        isDestroy = true;
                    }

                    //証拠品IDが０以下なら、何もしない。
                    if (dto.EvidenceId <= 0) return;

                    //証拠品を獲得した場合、通知を表示する。
                    var effect2 = new NoticeSearchEffect { Text = Message.NoticeGetEvidence };
                    effect2.Create();
                };
                builder2.Create();
            };

        // 削除判定の実装
        builder.IsDestroy += () => isDestroy;

        // 上下にフリックイベントの実装
        if (flickDelegate != null)
        {
            builder.OnFlick += flickDelegate;
            builder.FlickThreshold = 15f;
        }

        return builder;
    }

    /// <summary>
    /// 証拠品取得の捜索エフェクトの作成
    /// </summary>
    /// <param name="evidenceId">証拠品ID</param>
    /// <returns></returns>
    private static GetEvidenceSearchEffect CreateGetEvidenceSearchEffect(int evidenceId)
    {
        var effect = new GetEvidenceSearchEffect();
        effect.EvidenceId = evidenceId;
        effect.IsTapClose = false;
        effect.IsScreenShot = false;
        // The effect gets its icon texture only when the dao invokes this callback.
        var dao = new StorySeekGetEvidenceDao(ResourceSqlite.Evidence, texture =>
        {
            effect.IconTexture = texture;
        }, evidenceId);
        dao.Execute();
        return effect;
    }

    /// <summary>
    /// その他のアクション
    /// </summary>
    /// <param name="dto">アイテムDto</param>
    /// <returns>フラグ</returns>
    private static bool OtherAction(StorySeekItemDto dto)
    {
        // Nested children take priority; a next background opens only when the item has no
        // children.
        if (dto.ChildrenOthers != null && dto.ChildrenOthers.Count > 0)
        {
            foreach (var childrenOther in dto.ChildrenOthers)
            {
                childrenOther.Create(ItemGameobject);
            }
            return true;
        }
        if (dto.NextBackgroundDto != null)
        {
            // No parent is passed, so the new layer goes under the story seek view parent.
            StorySeekForwardAngleBuildHelper.Create(dto.NextBackgroundDto);
            return true;
        }
        return false;
    }
}
