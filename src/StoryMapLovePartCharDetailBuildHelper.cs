/*
 * Shows a popup with one character-detail image over a full-screen mask. Create stores the image
 * in a static field and builds the panel, whose background holds the image and a close button.
 * When SessionManager.UserStatus.SubmissionFlag is true, the background holds the image directly.
 * Otherwise it holds the image inside a scroll view, where the image's AddSetting hides it and
 * records the UIScrollView, Create then resets the scroll position, and the background's
 * OnAnimationEnd shows the image. Closing works through a flag local to each CreatePanel call,
 * captured by both the close action and the panel's IsDestroy predicate.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// キャラクター詳細画面部品ビルドヘルパー
/// </summary>
public static class StoryMapLovePartCharDetailBuildHelper
{
    /// <summary>
    /// 深度の定義
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        CloseButton,

        DetailTexture,
    }

    /// <summary>
    /// These static references are shared by the builders below and filled in by AddSetting
    /// handlers. Each new popup overwrites them.
    /// </summary>
    static GameObject ScrollObject;

    static DlTexture Texture;

    static UIScrollView ScrollView;

    static GameObject BackGroundGameObject;

    /// <summary>
    /// Height of the scroll viewport.
    /// </summary>
    static int ScrollViewHeight = 620;
    /// <summary>
    /// モデルを作る
    /// </summary>
    public static void Create(DlTexture texture)
    {
        Texture = texture;
        CreatePanel().Create();

        // Only the scrolling layout has a scroll view. ScrollView is assigned while the panel is
        // built, so this reset must come after CreatePanel().Create().
        if(SessionManager.UserStatus.SubmissionFlag==false){
            ScrollView.ResetPosition();
        }

    }

    static IVFPanelBuilder CreatePanel()
    {
        /** 閉じるときに使う **/
        bool isPanelDestroy = false;
        // Each call captures its own flag, so closing one popup does not close another.
        System.Action panelCloseAction = () => isPanelDestroy = true;


        VFPanelBuilder builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryMapAlbum,
        };

        builder.IsDestroy = () => isPanelDestroy;

        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBackgroundBuilder(panelCloseAction));

        return builder;
    }

    static IVFGameObjectBuilder CreateBackgroundBuilder(System.Action panelCloseAction)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            Sprite = StoryMapAtlas.CharDetailBackground,
            NameAndDepth = Depth.Background,
        };


        if (SessionManager.UserStatus.SubmissionFlag==true)
        {
            builder.Position = new VFPosition(-2, 10, 0);
            builder.Children.Add(CreateCharaDetailBuilder());
        }
        else
        {
            builder.Position = new VFPosition(-2, 0, 0);
            builder.Children.Add(CreateScrollView());
            builder.OnAnimationEnd += delegate{

                // Shows the image, which CreateScrollTexture's AddSetting hid, once the popup
                // animation has ended.
                UITexture alpha =  BackGroundGameObject.GetComponent<UITexture>();
                alpha.alpha = 1.0f;
            };


        }

        

        builder.Children.Add(CreateCloseButtonBuilder(panelCloseAction));

        builder.Animation = new PopupAnimation();

        return builder;
    }

    static IVFGameObjectBuilder CreateCloseButtonBuilder(System.Action panelCloseAction)
    {
        VFButtonBuilder builder = new VFButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(0, -353, 0),
            NameAndDepth = Depth.CloseButton,
            SE = ResourceSE.SE_02,
        };

        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick = delegate
        {
            //チュートリアル
            if(SessionManager.UserStatus.RegStep==UStatusRegStep.TUTORIAL_TL00){
                // During tutorial step TL00, closing the popup sets the tutorial marker to
                // TL00Arrow1 before the panel closes.
                StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TL00Arrow1);
            }

            panelCloseAction();
        };

        return builder;
    }

    static IVFGameObjectBuilder CreateCharaDetailBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            Position = new VFPosition(-2, 10, 0),
            NameAndDepth = Depth.DetailTexture,
            Texture = Texture,
        };

        return builder;
    }

    static IVFGameObjectBuilder CreateMaskBuilder()
    {

        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth          = Depth.Mask,
            Position              = new VFPosition(0, 0, 0),
            Sprite                = PopUpAtlas.CommonMaskBackground,
            SpriteType            = UIBasicSprite.Type.Sliced,
            Height                = ScreenUtil.MaskHeight,
            Width                 = ScreenUtil.MaskWidth,
        };
        return builder;
    }

    static IVFPanelBuilder CreateScrollView()
    {

        VFScrollViewBuilder builder = new VFScrollViewBuilder
        {
            NameAndDepth            = PanelDepth.StoryMapAlbumDetail,
            Width                   = 400,
            Height                  = ScrollViewHeight,
            Position                = new VFPosition(-2, 0, 0),
            DisableDragIfFits       = true,
        };

        builder.AddSetting += delegate(GameObject gameObject)
        {
            // Keeps the scroll view's object so that its child texture can fetch the UIScrollView.
            ScrollObject = gameObject;
        };

        builder.Children.Add(CreateScrollTexture());


        return builder;
    }

    static IVFGameObjectBuilder CreateScrollTexture()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = ShopDepth.Icon,
            Texture = Texture,
            Position = new VFPosition(0, 0, 0),
        };

        builder.AddSetting += delegate(GameObject gameObject)
        {
            // Depends on the parent scroll view's AddSetting having already set ScrollObject; if
            // it is still null, this line throws.
            UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
            ScrollView = scrollView;

            BackGroundGameObject = gameObject;
            UITexture alpha =  gameObject.GetComponent<UITexture>();
            // The image stays hidden until the background's OnAnimationEnd raises alpha to 1.
            alpha.alpha = 0.0f;
        };

        return builder;
    }


}
