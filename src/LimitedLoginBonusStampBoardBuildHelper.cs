/*
 * Shows the limited login-bonus stamp board, plays today's stamp, then hands off to the item-get
 * popup. Callers fill the public fields first. Create builds a panel holding a mask, the board
 * texture with its slot images and already-earned stamps, and an effect prefab, then starts
 * AnimationCoroutine on the scene controller. One second later the coroutine drops an animated
 * stamp onto the board. Two seconds after that it opens LimitedLoginBonusItemGetPopupBuildHelper
 * and switches the status to FadeoutAnime so the board fades. When that popup closes, its callback
 * sets IsPanelDestroy, which destroys this panel and then runs the caller's action.
 */
using System;
using System.Collections;
using LANNEZO.Core;
using UnityEngine;
using System.Collections.Generic;

public class LimitedLoginBonusStampBoardBuildHelper : IMyPagePopup
{
    public string GotItemObjectFileName;
    public string GotBonusBackgroundFileName;
    public int StampCount;
    public string StampboardFileName;
    public List<VFPosition> StampPositionList;
    public List<DlTexture> StampBoardStampList;
    public string CommentSubject;
    private GameObject StampBoardObject;
    private GameObject StampObject;
    private bool IsPanelDestroy = false;
    private Action AfterCloseLoginStamp;
    private Status AnimeStatus = Status.Idle;

    public void Create(Action afterCloseLoginStamp)
    {
        AfterCloseLoginStamp = afterCloseLoginStamp;
        CreatePanel().Create();
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
    }

    private IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(1f);
        // Today's stamp uses slot StampCount - 1, so StampCount must be between 1 and
        // StampPositionList.Count. With StampCount 3 it lands on slot 2, after slots 0 and 1 were
        // drawn as already stamped.
        var stampPosition = StampPositionList[StampCount - 1];
        var stampBuilder = CreateAnimationStampBuilder(stampPosition);
        // Parented to StampBoardObject, which is only set once the board's AddSetting has run
        // inside CreatePanel().Create(). The one-second wait comes after that call.
        stampBuilder.Create(StampBoardObject);
        yield return new WaitForSeconds(2f);
        var itemGetPopup = new LimitedLoginBonusItemGetPopupBuildHelper();
        // The popup's close action is the only place IsPanelDestroy is set, so this board stays
        // until the popup is dismissed.
        itemGetPopup.Create(GotBonusBackgroundFileName, GotItemObjectFileName, CommentSubject, () => IsPanelDestroy = true);
        AnimeStatus = Status.FadeoutAnime;
    }

    /// <summary>パネル作成</summary>
    private IVFPanelBuilder CreatePanel()
    {
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.LoginBonus,
            IsDestroy = () => IsPanelDestroy,
        };
        panel.AfterDestroy += () => AfterCloseLoginStamp();

        panel.Children.Add(CreateMaskBuilder()); //スタンプメニューの背景部分黒塗り
        panel.Children.Add(CreateStampBoardBuilder()); //メニュー背景部分作成処理
        panel.Children.Add(CreatePrefabBuilder());

        return panel;
    }

    /// <summary>
    /// スタンプボード作成
    /// </summary>
    private IVFGameObjectBuilder CreateStampBoardBuilder()
    {
      var stampBoardPanel = new VFGameObjectBuilder
        {
            Texture = new DlTexture(StampboardFileName),
            LocalPosition = new VFPosition(0, 0, 0),
            NameAndDepth = Depth.Background
        };

        UITexture stampBoard = null;

        stampBoardPanel.AddSetting += (gameObject) =>
        {
            // Keeps the board object so the coroutine can parent today's stamp to it. Also keeps
            // the UITexture so Update can fade it.
            StampBoardObject = gameObject;
            stampBoard = StampBoardObject.GetComponent<UITexture>();
            stampBoard.alpha = 0;
        };

        stampBoardPanel.Animation = new PopupRotateAnimation();

        var alpha = 1f;

        stampBoardPanel.Update += () =>
        {
            switch (AnimeStatus)
            {
                case Status.FadeoutAnime:
                    // Each frame in FadeoutAnime lowers alpha by 0.2 from 1 (0.8, 0.6, 0.4, 0.2,
                    // then about 0), so the board fades in roughly five frames. The status then
                    // returns to Idle and later updates do nothing.
                    if (alpha > 0f)
                    {
                        alpha -= 0.2f;
                        stampBoard.alpha = alpha;
                    }
                    else
                    {
                        AnimeStatus = Status.Idle;
                    }
                    break;
            }
        };

        // Each slot image goes at the same index of StampPositionList, so that list must be at
        // least as long as StampBoardStampList.
        for (int i = 0; i < StampBoardStampList.Count; i++)
        {
            stampBoardPanel.Children.Add(CreateStampBoardStampBuilder(StampPositionList[i], StampBoardStampList[i]));
        }

        // Stamps for days already earned fill slots 0 to StampCount - 2. Starting i at 1 leaves
        // the last slot for the animated stamp.
        for (int i = 1; i < StampCount; i++)
        {
            var stampPosition = StampPositionList[i - 1];
            stampBoardPanel.Children.Add(CreateStampBuilder(stampPosition));
        }

        return stampBoardPanel;
    }

    /// <summary>
    /// 背景を暗くして、他のパネルのボタンを押せないようにする
    /// </summary>
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        var maskBuilder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
        return maskBuilder;
    }

    /// <summary>
    /// スタンプ貼り付け作成
    /// </summary>
    private IVFGameObjectBuilder CreateStampBuilder(VFPosition stampPosition)
    {
        var stampBuilder = new VFGameObjectBuilder
        {
            LocalPosition = stampPosition,
            Sprite = MyPageAtlas.LoginStamp,
            NameAndDepth = Depth.Stamp,
        };

        return stampBuilder;
    }

    private IVFGameObjectBuilder CreateStampBoardStampBuilder(VFPosition stampPosition, IVFTexture stampBoardStamp)
    {
        // Slot images are forced to 95 by 95 whatever the texture size.
        var stampBuilder = new VFGameObjectBuilder
        {
            LocalPosition = stampPosition,
            Texture = stampBoardStamp,
            NameAndDepth = Depth.StampBoardStamp,
            Width = 95,
            Height = 95,
        };
        return stampBuilder;
    }

    private IVFGameObjectBuilder CreateAnimationStampBuilder(VFPosition stampPosition)
    {
        // Angle walks down from 90 degrees by 3 per Update, with progress = sin(angle), scale = 5
        // * progress + 0.8 and alpha = 1 - progress + 0.5.
        var startScale = 5f;
        var animeSpeed = 3f;

        var angle = 90f;
        var scale = startScale;
        var progress = 1f;
        UISprite stampSprite = null;

        var stampBuilder = new VFGameObjectBuilder
        {
            LocalPosition = stampPosition,
            Sprite = MyPageAtlas.LoginStamp,
            NameAndDepth = Depth.Stamp,
            LocalScale = new Vector3(scale, scale, 1f),
        };

        stampBuilder.AddSetting += (gameObject) =>
        {
            StampObject = gameObject;
            stampSprite = StampObject.GetComponent<UISprite>();
            // Hidden until the first Update derives alpha from progress.
            stampSprite.alpha = 0f;
        };

        stampBuilder.Update += () =>
        {
            angle -= animeSpeed;
            if (progress > 0f)
            {
                // Example: at 87 degrees progress is about 0.9986, giving scale about 5.79 and
                // alpha about 0.50. After 30 updates the angle is 0, so progress is 0 and scale
                // 0.8. From the next update progress is no longer above 0, so scale is held at 1.
                progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                scale = (startScale * progress)+0.8f;
                stampSprite.alpha = (1 - progress) + 0.5f;
            }
            else
            {
                scale = 1f;
            }
        };

        // Reads the scale computed in Update, so the stamp shrinks from its initial LocalScale of
        // 5.
        stampBuilder.UpdateScale += () =>
        {
            return new Vector3(scale, scale);
        };

        return stampBuilder;
    }

    /// <summary>
    /// KiraEffectの呼び出し
    /// </summary>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var effectCreateAction = new Action<GameObject>((gameObject) => {
            var panelComponent = gameObject.GetComponent<UIPanel>();
            // The effect prefab's UIPanel gets a fixed numeric depth rather than a PanelDepth
            // value.
            panelComponent.depth = 87;
        });

        var effectPrefab = new VFPrefabBuilder(effectCreateAction);
        var kiraEffect = new LoginBonusEffectPrefab();
        effectPrefab.Name = "LoginBonusEffect";
        effectPrefab.Prefab = kiraEffect;

        return effectPrefab;
    }

    enum Depth
    {
        Mask,               // 影
        Background,         // 背景
        StampBoardStamp,    // スタンプボードに貼ってある一度取得済みのスタンプ
        OKButton,           // OKボタン
        Stamp,              // 貼るスタンプ

    }

    /// <summary>
    /// 状態管理列挙体
    /// </summary>
    enum Status
    {
        /// <summary>
        /// アイドル
        /// </summary>
        Idle,
        /// <summary>
        /// 開くアニメ
        /// </summary>
        OpenAnime,
        /// <summary>
        /// 閉じるアニメ
        /// </summary>
        FadeoutAnime,
	}
}
