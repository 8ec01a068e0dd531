/*
 * Shows the login bonus stamp board and plays its sequence. The board appears with a rotate
 * animation and the stamps already earned are drawn. A coroutine then stamps today's slot, opens
 * the reward popup and fades the board out. Create copies its arguments into fields and builds and
 * creates the panel before starting the coroutine, because the coroutine needs StampBoardObject,
 * which the board's AddSetting assigns. Board and popup are linked through IsPanelDestroy: closing
 * the popup sets it, the board panel is destroyed, and AfterCloseLoginStamp runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class LoginBonusStampBoardBuildHelper
{

    //使用画像
    private string GotCoinIconFileName;
    private string GotBonusBackgroundFileName;
    /// <summary>
    /// One-based count that includes today's stamp; StampCount - 1 is the index of today's slot in
    /// StampPositionList, so it must lie between 1 and that list's length.
    /// </summary>
    private int StampCount;
    private string StampboardFileName;
    private List<VFPosition> StampPositionList;
    /// <summary>
    /// Each entry at index i is drawn at StampPositionList[i], so the position list must be at
    /// least as long as this one.
    /// </summary>
    private List<DlTexture> StampBoardStampList;
    //ログインボーナス：コメントで利用
    private string CommentSubject;

    private GameObject StampBoardObject;
    private GameObject StampObject;

    private enum Depth
    {
        Mask,
        Background,
        StampBoardStamp,
        OKButton,
        Stamp,
    }
    private enum Status
    {
        Idle,
        OpenAnime,
        FadeoutAnime,
    }

    /// <summary>
    /// 変数
    /// </summary>
    private bool IsPanelDestroy = false;

    /// <summary>
    /// Invoked from the board panel's AfterDestroy.
    /// </summary>
    private Action AfterCloseLoginStamp;

    /// <summary>
    /// Set to FadeoutAnime by the coroutine; the board's Update then fades the texture and sets the
    /// status back to Idle.
    /// </summary>
    private Status AnimeStatus;

    /// <summary>
	/// 入力を受け取ったら単独で動くパネルを作る
	/// </summary>
	public void Create(string iconFileName, string popupFileName, int stampCount, string stampboardFileName, List<VFPosition> stampPositionList, List<DlTexture> stampBoardStampList, string commentSubject, Action afterCloseLoginStamp)
    {
        //使用画像
        GotCoinIconFileName = iconFileName;
        GotBonusBackgroundFileName = popupFileName;

        StampCount = stampCount;
        StampboardFileName = stampboardFileName;
        StampPositionList = stampPositionList;

        StampBoardStampList = stampBoardStampList;

        //ログインボーナス：コメントで利用
        AfterCloseLoginStamp = afterCloseLoginStamp;
        CommentSubject = commentSubject;

        CreatePanel().Create();

        // Started after the panel is created, so the board GameObject already exists when the
        // coroutine uses it.
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
    }

    /// <summary>
    /// Timeline: 1 second for the board to open, then the animated stamp, 2 more seconds, then the
    /// reward popup and the start of the board fade in the same frame.
    /// </summary>
    private IEnumerator AnimationCoroutine()
    {
        //ポップアップ開く
        yield return new WaitForSeconds(1f);

        //スタンプ
        VFPosition stampPosition = StampPositionList[StampCount - 1];
        // Created under the board object so it shares the board's coordinates with the static
        // stamps; for example, StampCount 3 animates slot index 2, while slots 0 and 1 were drawn
        // at build time.
        CreateAnimationStampBuilder(stampPosition).Create(StampBoardObject);

        yield return new WaitForSeconds(2f);

        //報酬表示

        LoginBonusItemGetPopupBuildHelper itemGetPopup = new LoginBonusItemGetPopupBuildHelper();
        // The popup's close action sets IsPanelDestroy, which destroys this board and in turn
        // triggers AfterCloseLoginStamp.
        itemGetPopup.Create(GotBonusBackgroundFileName, GotCoinIconFileName, CommentSubject, () => { IsPanelDestroy = true; });

        // ダイアログを閉じる
        AnimeStatus = Status.FadeoutAnime;
    }

    private IVFPanelBuilder CreatePanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.LoginBonus;

        builder.IsDestroy = () =>
        {
            return IsPanelDestroy;
        };

        builder.AfterDestroy += () =>
        {
            AfterCloseLoginStamp();
        };

        builder.Children.Add(CreateMaskBuilder());

        builder.Children.Add(CreateStampBoardBuilder());

        //紙吹雪出す用
        builder.Children.Add(CreatePrefabBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateStampBoardBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.Texture = new DlTexture(StampboardFileName);
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        builder.NameAndDepth = Depth.Background;

        //フェードイン
        UITexture uiTexture = null;
        // Keeps the board object for the coroutine and the texture for the fade, and hides the
        // texture with alpha 0 at creation.
        builder.AddSetting += (gameObject) =>
        {
            StampBoardObject = gameObject;
            uiTexture = StampBoardObject.GetComponent<UITexture>();
            uiTexture.alpha = 0f;
        };

        builder.Animation = new PopupRotateAnimation();
        // Local fade value: each update in FadeoutAnime subtracts 0.2, so from 1 it reaches about
        // 0 after five updates, and the following update sets Idle.
        float alpha = 1f;

        builder.Update += () =>
        {
            switch (AnimeStatus)
            {
                case Status.FadeoutAnime:
                    {

                        if (alpha > 0f)
                        {
                            alpha = alpha - 0.2f;

                            // Relies on uiTexture having been assigned in AddSetting.
                            uiTexture.alpha = alpha;
                        }
                        else
                        {
                            AnimeStatus = Status.Idle;
                        }

                        break;

                    }

                default:
                    break;
            }
        };

        //すでに押したスタンプ再生
        for (int i = 0; i < StampBoardStampList.Count; i++)
        {
            // Each earned stamp texture is drawn at 95 by 95 at the slot with the same index.
            builder.Children.Add(CreateStampBoardStampBuilder(StampPositionList[i], StampBoardStampList[i]));
        }

        //すでに押したスタンプ再生
        for (int i = 1; i < StampCount; i++)
        {
            VFPosition stampPosition = StampPositionList[i - 1];
            // The loop starts at 1, so StampCount - 1 plain stamps fill slots 0 to StampCount - 2
            // and today's slot is left for the animated stamp; with StampCount 1 no plain stamp is
            // drawn.
            builder.Children.Add(CreateStampBuilder(stampPosition));
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        return builder;
    }

    private IVFGameObjectBuilder CreateStampBuilder(VFPosition stampPosition)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = stampPosition;
        builder.Sprite = MyPageAtlas.LoginStamp;
        builder.NameAndDepth = Depth.Stamp;

        return builder;
    }

    private IVFGameObjectBuilder CreateStampBoardStampBuilder(VFPosition stampPosition, IVFTexture stampBoardStamp)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.LocalPosition = stampPosition;
        builder.Texture = stampBoardStamp;
        builder.NameAndDepth = Depth.StampBoardStamp;

        builder.Width = 95;
        builder.Height = 95;

        return builder;
    }

    private IVFGameObjectBuilder CreateAnimationStampBuilder(VFPosition stampPosition)
    {
        // Each update lowers the angle by 3 degrees, and progress is sin(angle). On the first
        // update the angle is 87, progress about 0.999, scale about 5.79 and alpha about 0.50.
        // After 30 updates the angle is 0, progress 0, scale 0.8 and alpha 1.5. The next update
        // takes the else branch and settles the scale at 1.
        float startScale = 5f;
        float animeSpeed = 3f;
        float angle = 90f;
        float scale = startScale;
        float progress = 1f;

        UISprite stampSprite = null;

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = stampPosition;
        builder.Sprite = MyPageAtlas.LoginStamp;
        builder.NameAndDepth = Depth.Stamp;
        // Starts at scale 5, so the stamp is large before the first update shrinks it.
        builder.LocalScale = new Vector3(scale, scale, 1f);

        builder.AddSetting += (gameObject) =>
        {
            StampObject = gameObject;
            stampSprite = StampObject.GetComponent<UISprite>();
            // Hidden until the first update raises its alpha.
            stampSprite.alpha = 0f;
        };

        builder.Update += () =>
        {
            angle -= animeSpeed;

            if (progress > 0f)
            {

                progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                scale = startScale * progress + 0.8f;
                stampSprite.alpha = 1f - progress + 0.5f;
            }
            else
            {
                scale = 1f;
            }
        };

        // Polled to apply the scale computed in Update.
        builder.UpdateScale += () =>
        {
            return new Vector3(scale, scale);
        };

        return builder;
    }

    /// <summary>
    /// Adds the confetti effect prefab as a child of the board panel; the callback sets the depth
    /// of the UIPanel on the prefab's own GameObject.
    /// </summary>
    static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(
            (gameObject) =>
            {
                //紙吹雪はポップアップの下に表示する

                UIPanel panel = gameObject.GetComponent<UIPanel>();
                panel.depth = 87;
            }
        );

        LoginBonusEffectPrefab loginBonusEffectPrefab = new LoginBonusEffectPrefab();

        prefabBuilder.Name = "LoginBonusEffect";

        prefabBuilder.Prefab = loginBonusEffectPrefab;
        return prefabBuilder;
    }
}
