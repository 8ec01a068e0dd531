/*
 * Shows a level-up popup that animates from the previous level to the current one. Create builds a
 * panel with a mask and a popup body. When the body is set up, it becomes nearly transparent and
 * gains a level-up prefab placed off screen. Two frames later a rotate animation is added to the
 * body and the prefab moves into place; when the rotation ends, the level-up animation plays after
 * 0.2 seconds. The OK button sets the status to closing, the panel's Update turns that into
 * destruction, and the caller's action runs after the panel is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class MyPageZukanLevelUpPopup : IMyPagePopup
{
    // 画像
    public IVFTexture BackgroundTexture;

    // 現在のレベル
    public int CurrentLevel;

    // 状態
    private Status AnimeStatus;

    // ポップアップ削除フラグ
    private bool IsPanelDestroy;

    // アニメーションコントローラー
    OtokoZukanAnimationController LevelUpAnimationController;

    // 直前のレベル
    public int PreviousLevel;

    /// <summary>
    /// depth
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Ordinals from 0 set the draw order, with the mask lowest; the level-up prefab reuses
        /// Background's depth.
        /// </summary>
        Mask = 0,
        Background,
        OKButton,
        LevelLabel,
        LvLetterLabel,
    }

    /// <summary>
    /// 状態
    /// </summary>
    private enum Status
    {
        Idle,
        OpenAnime,
        CloseAnime,
    }

    /// <summary>
    /// ポップアップ作成
    /// </summary>
    /// <param name="itemGetPopupCloseAction">閉じるボタンが押されたときに実行するアクション</param>
    public void Create(Action itemGetPopupCloseAction)
    {
        CreatePanel(itemGetPopupCloseAction).Create();
    }

    /// <summary>
    /// パネル作成
    /// </summary>
    /// <returns>パネル</returns>
    private IVFPanelBuilder CreatePanel(Action itemGetPopupCloseAction)
    {
        // IsDestroy reads IsPanelDestroy, which only the Update handler sets. Closing therefore
        // runs from the OK button to CloseAnime, then to the destroy flag, then to the
        // AfterDestroy callback.
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.OtokoZukanLvUpPopup,
            IsDestroy = () => this.IsPanelDestroy,
            AfterDestroy = delegate
            {
                if (itemGetPopupCloseAction != null)
                {
                    itemGetPopupCloseAction();
                }
            }
        };

        panelBuilder.Children.Add(this.CreateMaskBuilder());
        panelBuilder.Children.Add(this.CreateItemGetPopupBuilder());

        // The panel's alpha is set to this value, 1, when its GameObject is set up.
        float alpha = 1;
        UIPanel panel = null;
        panelBuilder.AddSetting += delegate (GameObject gameObject)
        {
            panel = gameObject.GetComponent<UIPanel>();
            panel.alpha = alpha;
        };

        // Set to opening before the panel exists; Update acts only once the OK button changes the
        // status to CloseAnime.
        AnimeStatus = Status.OpenAnime;
        panelBuilder.Update += delegate
        {
            if (AnimeStatus == Status.CloseAnime)
            {
                IsPanelDestroy = true;
            }
        };
        return panelBuilder;
    }

    /// <summary>
    /// ポップアップ作成
    /// </summary>
    /// <returns>ポップアップ</returns>
    private IVFGameObjectBuilder CreateItemGetPopupBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            Texture = BackgroundTexture,
            LocalPosition = new VFPosition(0, 0, 0),
            NameAndDepth = Depth.Background,
        };
        builder.Children.Add(this.CreateOKButtonBuilder());
        // Besides the OK button and the Lv. text, the body's setup fades its own texture to 0.01
        // alpha and adds the level-up prefab as a child, passing the body as the object to rotate.
        builder.Children.Add(CreateLvLetter());
        // AddSetting
        builder.AddSetting += delegate (GameObject gameobject)
        {
            // テクスチャ透明化
            gameobject.GetComponent<UITexture>().alpha = 0.01f;
            // レベルアップ演出
            builder.Children.Add(CreateMyPageZukanLevelUpPrefab(gameobject));
        }; 
        return builder;
    }

    /// <summary>
    /// アニメーション開始。
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator PlayLevelUpAnimation()
    {
        // This coroutine starts only when the rotate animation ends, so the pause comes after the
        // rotation.
        yield return new WaitForSeconds(0.2f);
        LevelUpAnimationController.PlayLevelUp();
    }

    /// <summary>
    /// レベルアップ演出作成
    /// </summary>
    /// <returns>レベルアップ演出</returns>
    private IVFGameObjectBuilder CreateMyPageZukanLevelUpPrefab(GameObject parent)
    {
        // The prefab starts at 10000, 10000 and moves to the body's origin only after the rotate
        // animation has been added.
        var builder = new VFPrefabBuilder
        {
            Prefab = new MyPageZukanLevelUpPrefab(),
            NameAndDepth = Depth.Background,
            AddSetting = delegate(GameObject gameobject)
            {
                var controller = gameobject.GetComponent<OtokoZukanAnimationController>();

                // The old-level label goes under the controller's LabelBeforeRoot and registers
                // itself as LvBeforeLabel. Levels are shown as three digits: a previous level of 7
                // shows 007, and a current level of 12 becomes the AfterText 012.
                CreateLevelLabel(controller).Create(controller.LabelBeforeRoot);

                controller.AfterText = CurrentLevel.ToString("000");
                // Stored so PlayLevelUpAnimation can reach the controller; that coroutine runs
                // only after the rotate animation ends, which is later than this assignment.
                LevelUpAnimationController = controller;             
                VFSceneManager.SceneController.StartCoroutine(SetPopupRotateAnimation(parent, gameobject));
            },
            Position = new VFPosition(10000, 10000, 0),
        };
        return builder;
    }

    /// <summary>
    /// ポップアップレベルアップラベル作成
    /// </summary>
    /// <returns>ポップアップレベルアップラベル</returns>
    private IVFGameObjectBuilder CreateLevelLabel(OtokoZukanAnimationController controller)
    {
        return new VFLabelBuilder
        {  
            LocalPosition = new VFPosition(32, 36.5f, 0f),
            NameAndDepth = Depth.LevelLabel,
            Message = new VFMessage(PreviousLevel.ToString("000")),
            Font = ResourceFont.MainFont,
            FontSize = 109,
            FontColor = Color.white,
            Width = 485,
            Height = 400,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ClampContent,
            AddSetting = gameobject =>
            {
                controller.LvBeforeLabel = gameobject;
            }
        };
    }

    /// <summary>
    /// LVの文字
    /// </summary>
    private IVFGameObjectBuilder CreateLvLetter()
    {
        return new VFLabelBuilder
        {  
            LocalPosition = new VFPosition(-98, 25f, 0f),
            NameAndDepth = Depth.LvLetterLabel,
            Message = new VFMessage("Lv."),
            Font = ResourceFont.MainFont,
            FontSize = 65,
            FontColor = Color.white,
            Width = 485,
            Height = 400,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    // アニメーションセットアップ    
    private IEnumerator SetPopupRotateAnimation(GameObject parent, GameObject self)
    {
        // Waits two frames before touching the body. It then attaches the controller whose end
        // callback starts the level-up animation, adds the rotation and brings the prefab to the
        // body's origin.
        yield return null;
        yield return null; 
        var animController = parent.AddComponent<VFAnimationController>();
        animController.OnAnimationEnd = delegate
        {
            VFSceneManager.SceneController.StartCoroutine(PlayLevelUpAnimation());
        };
        VFBuildHelper.AddAnimation(parent, new PopupRotateAnimation());
        self.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// OKボタン作成
    /// </summary>
    /// <returns>OKボタン</returns>
    private IVFGameObjectBuilder CreateOKButtonBuilder()
    {
        return new VFButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupOK,
            LocalPosition = new VFPosition(0,-140.3f,0f),
            NameAndDepth = MyPageZukanLevelUpPopup.Depth.OKButton,
            AddSetting = gameObject => ButtonUtility.PressedScaleUpEffect.Invoke (gameObject),
            OnClick = delegate
            {
                // Only marks the status; the panel's Update handler sees CloseAnime and sets the
                // destroy flag.
                AnimeStatus = Status.CloseAnime;
            }
        };
    }

    /// <summary>
    /// 黒背景を作成する。
    /// </summary>
    /// <returns>ビルダー</returns>
    private VFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

}
