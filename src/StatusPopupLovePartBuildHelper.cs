/*
 * Builds the love-part scroll list inside the status popup. Create resets the shared state and
 * hands a callback to StatusPopupLovePartDao. When the DAO delivers a non-empty list, the callback
 * stores it in LoveStatusList, assembles a scroll view builder and creates it under the popup base
 * panel. CurrentPositionFrame is a static vertical cursor: each episode icon and each character
 * part is placed at the current Y, then the cursor moves down one row. Because the list and the
 * cursor are static, Create must run before the scroll view is assembled, and the cursor is reset
 * on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ステータスポップアップLove編ビルド領域 仕様書3-1
/// </summary>
public static class StatusPopupLovePartBuildHelper
{
    /// <summary>
    /// StatusPopupLovePartEpisodeDto型リスト
    /// </summary>
    public static IList<StatusPopupLovePartEpisodeDto> LoveStatusList;

    #region 対象画面を表示するPopupでのみ共有するPublic

    /// <summary>
    /// LovePartScroll削除判定フラグ
    /// </summary>
    public static bool IsLovePartScrollDestroy;

    #endregion

    /// <summary>
    /// LovePart画面表示位置Y座標
    /// </summary>
    private static float CurrentPositionFrame = 209f;

    /// <summary>
    /// 表示深度(0~9まで使用可能 PanelDepth.StatusPopup_LovePart_のドキュメント参照)
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values 0 to 7 of the documented 0 to 9 range are used, and they are passed as
        /// NameAndDepth on each builder.
        /// </summary>
        Subject = 0,
        Line = 1,
        IconImage = 2,
        CharaInfo = 3,
        CharaNameIcon = 4,
        GoodEndLamp = 5,
        HappyEndLamp = 6,
        SecretCover = 7,
    }

    /// <summary>
    /// LovePartFrame作成
    /// </summary>
    public static void Create()
    {
        // 座標初期化
        CurrentPositionFrame = 209f;

        // 初期化
        IsLovePartScrollDestroy = false;

        // データ取得後作成処理
        Action<IList<StatusPopupLovePartEpisodeDto>> exec = dataList =>
        {
            // On null or empty data nothing is built, and LoveStatusList keeps whatever it held
            // before.
            if (dataList == null || dataList.Count == 0)
            {
                return;
            }

            // StatusPopupLovePartEpisodeDtoを保存
            LoveStatusList = dataList;

            // スクロールビューパネル作成
            var scrollViewPanelBuilder = CreateEndLampScrollViewPanel();

            // 作成実行
            scrollViewPanelBuilder.Create(StatusPopupBuildHelper.PopupBasePanelGameObject);
        };

        // Dao作成
        var loveDao = new StatusPopupLovePartDao(exec);

        // 実行
        loveDao.Execute();
    }

    /// <summary>
    /// ScrollView作成
    /// </summary>
    private static IVFPanelBuilder CreateEndLampScrollViewPanel()
    {
        // パネル生成
        var builder = new VFScrollViewBuilder();

        // The panel spans 380 by 513 and scrolls only vertically. Its children use local Y values
        // that start at 246 for the subject and then step down from 209.
        builder.NameAndDepth = PanelDepth.StatusPopupScrollView;
        builder.Height = 513;
        builder.Width = 380;
        builder.Movement = UIScrollView.Movement.Vertical;
        builder.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        builder.Position = new VFPosition(0f, -60f, 0f);

        // Subject作成
        builder.Children.Add(CreateSubjectBuilder());

        // 1章以上進むまでのスクロール制限
        builder.AddSetting += gameObject =>
        {
            // The lambda reads the cursor after the loop below has placed every row. For example,
            // 11 rows end at 209 - 11*44 = -275, so scrolling stays disabled; 12 rows end at -319,
            // so it stays enabled.
            if (CurrentPositionFrame > -280f)
            {
                gameObject.GetComponent<UIScrollView>().enabled = false;
            }
        };

        // エピソード数分作成処理実行
        foreach (var dataDto in LoveStatusList)
        {
            // エピソードごとにicon作成
            if (dataDto.EpisodeTypeDtoList.Count > 0)
            {
                // An episode gets an icon row only if it has at least one episode type. An episode
                // with no types takes no space.
                builder.Children.Add(CreateIconImageBuilder(dataDto));
                MoveNextPosition();

                // エピソードタイプ = 彼女クエスト数 * パーツ作成
                foreach (var episodeTypeDto in dataDto.EpisodeTypeDtoList)
                {
                    // 彼女クエストChapterがなければパーツを作成しない
                    if (episodeTypeDto.ChapterDtoList.Count == 0)
                    {
                        // Skipping here also skips the cursor move, so empty character entries
                        // leave no gap in the list.
                        continue;
                    }

                    // 彼女クエスト分、Partsを作成
                    builder.Children.Add(CreateCharaPartsBuilder(episodeTypeDto));
                    // Each character part, whether locked or not, takes exactly one 44-unit row
                    // below its episode icon.
                    MoveNextPosition();
                }
            }
        }

        // ビルダー削除条件
        builder.IsDestroy += () => IsLovePartScrollDestroy || StatusPopupBuildHelper.IsPopupMaskPanelDestroy;

        // 削除後に初期化
        builder.AfterDestroy += () => IsLovePartScrollDestroy = false;

        // Both destroy conditions are read each time IsDestroy is evaluated. Clearing the love
        // flag afterwards keeps a stale true value from tearing down the next scroll view.
        return builder;
    }

    /// <summary>
    /// Subject作成(吹き出しの起点となるsubject矩形VFObject)
    /// </summary>
    private static IVFGameObjectBuilder CreateSubjectBuilder()
    {
        // 要素作成
        var subject = new VFGameObjectBuilder
                          {
                              HasBoxCollider = true,
                              NameAndDepth = Depth.Subject,
                              Sprite = StatusPopupAtlas.LovePartSubject,
                              LocalPosition = new VFPosition(0f, 246f, 0f)
                          };

        // The subject sits at a fixed Y of 246, above the first row at 209, so the cursor never
        // moves it.
        return subject;
    }

    /// <summary>
    /// エピソードアイコン、タイトル画像作成
    /// </summary>
    private static IVFGameObjectBuilder CreateIconImageBuilder(StatusPopupLovePartEpisodeDto dto)
    {
        // The icon is placed at the cursor value at call time, so the caller must advance the
        // cursor only after this call.
        var iconImage = new VFGameObjectBuilder
                            {
                                NameAndDepth = Depth.IconImage,
                                Texture = dto.IconImage,
                                HasBoxCollider = true,
                                LocalPosition = new VFPosition(-4f, CurrentPositionFrame, 0f)
                            };

        return iconImage;
    }

    /// <summary>
    /// キャラパーツ作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaPartsBuilder(StatusPopupLovePartEpisodeTypeDto dto)
    {
        // Children of this part use positions local to it, so the cover, name icon and lamps all
        // share this row's Y.
        var part = new VFGameObjectBuilder
                       {
                           NameAndDepth = Depth.CharaInfo,
                           LocalPosition = new VFPosition(0, CurrentPositionFrame, 0f)
                       };

        // 彼女クエストを解放していない場合
        if (!dto.CharacterReleaseFlag)
        {
            // 彼女クエストがロックされている場合、Cover画像を作成
            part.Children.Add(CreateSecretCoverBuilder());

            // 以降処理を実行しない
            return part;
        }

        // 非ロック解放時、キャラパーツ追加
        part.Children.Add(CreateCharaNameIConBuilder(dto));

        // ChapterDtoListの数だけLampを追加する
        if (dto.ChapterDtoList.Count > 0)
        {
            // Only chapter type ids 17 and 18 produce a lamp; any other id adds nothing. Lamps
            // have fixed X offsets, so two chapters of the same type would overlap.
            foreach (var chapter in dto.ChapterDtoList)
            {
                // ChapterTypeIdによってGOOD/HAPPYの作成判定
                switch (chapter.ChapterTypeId)
                {
                    case 17:
                        part.Children.Add(CreateGoodEndLampBuilder(chapter.ChapterClearFlag));
                        break;

                    case 18:
                        part.Children.Add(CreateHappyEndLampBuilder(chapter.ChapterClearFlag));
                        break;
                }
            }
        }

        // A locked character returns earlier with only the cover. An unlocked one has its name
        // icon plus zero or more lamps.
        return part;
    }

    /// <summary>
    /// 彼女クエスト非公開表示作成
    /// </summary>
    private static IVFGameObjectBuilder CreateSecretCoverBuilder()
    {
        var cover = new VFGameObjectBuilder
                        {
                            NameAndDepth = Depth.SecretCover,
                            HasBoxCollider = true,
                            Texture = StatusPopupTexture.LovePartSecretCover,
                            LocalPosition = new VFPosition(-6f, 0f, 0f)
                        };

        // UIDragScrollView lets drags that start on this collider move the parent scroll view
        // instead of being swallowed by the collider.
        cover.AddSetting += gameObject => { gameObject.AddComponent<UIDragScrollView>(); };

        return cover;
    }

    /// <summary>
    /// 彼女アイコン画像作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaNameIConBuilder(StatusPopupLovePartEpisodeTypeDto dto)
    {
        // X -6 matches the secret cover offset, so locked and unlocked rows line up.
        var position = new VFPosition(-6f, 0f, 0f);

        var charaNameIcon = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CharaNameIcon,
            LocalPosition = position,
            HasBoxCollider = true,
            Texture = dto.CharaIcon
        };

        // This does the same drag forwarding as the cover, since the icon has its own box
        // collider.
        charaNameIcon.AddSetting += gameObject => { gameObject.AddComponent<UIDragScrollView>(); };

        return charaNameIcon;
    }

    /// <summary>
    /// GOODEndLamp画像作成
    /// </summary>
    private static IVFGameObjectBuilder CreateGoodEndLampBuilder(bool isClear)
    {
        var goodEndLamp = new VFGameObjectBuilder
                              {
                                  LocalPosition = new VFPosition(15f, -0f, 0f),
                                  HasBoxCollider = true
                              };

        // The GOOD lamp sits at local X 15, to the left of the HAPPY lamp at 111.
        goodEndLamp.AddSetting += gameObject => { gameObject.AddComponent<UIDragScrollView>(); };

        // クリア状態により表示画像を分岐させる
        if (isClear)
        {
            // The depth is the same in both branches; only the sprite changes with the clear
            // state.
            goodEndLamp.Sprite = StatusPopupAtlas.GoodEndOn;
            goodEndLamp.NameAndDepth = Depth.GoodEndLamp;
        }
        else
        {
            goodEndLamp.Sprite = StatusPopupAtlas.GoodEndOff;
            goodEndLamp.NameAndDepth = Depth.GoodEndLamp;
        }

        return goodEndLamp;
    }

    /// <summary>
    /// HappyEndLamp画像作成
    /// </summary>
    private static IVFGameObjectBuilder CreateHappyEndLampBuilder(bool isClear)
    {
        var happyEndLamp = new VFGameObjectBuilder
        {
            HasBoxCollider = true,
            LocalPosition = new VFPosition(111f, -0f, 0f)
        };

        happyEndLamp.AddSetting += gameObject => { gameObject.AddComponent<UIDragScrollView>(); };

        // This follows the same On/Off choice as the GOOD lamp, using the HAPPY sprite pair.
        if (isClear)
        {
            happyEndLamp.Sprite = StatusPopupAtlas.HappyEndOn;
            happyEndLamp.NameAndDepth = Depth.HappyEndLamp;
        }
        else
        {
            happyEndLamp.Sprite = StatusPopupAtlas.HappyEndOff;
            happyEndLamp.NameAndDepth = Depth.HappyEndLamp;
        }

        return happyEndLamp;
    }

    /// <summary>
    /// 次のOjbect表示Position
    /// </summary>
    private static void MoveNextPosition()
    {
        // Y decreases downward, so each call moves the next row 44 units lower. Starting from 209,
        // the rows land at 209, 165, 121 and so on.
        CurrentPositionFrame -= 44f;
    }
}
