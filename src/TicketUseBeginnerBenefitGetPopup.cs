/*
 * Shows a beginner-campaign stamp board popup and then plays a timed sequence on it. The panel
 * holds a screen mask, the stamp board (campaign stamps, earned marks and a first speech balloon),
 * an effect prefab and a close button. After the panel is built, a coroutine on the scene
 * controller drops the new stamp, shrinks the first balloon and shows a second balloon about that
 * stamp; when NextStampIndex is nonzero, it also shows a third balloon and a blinking frame over
 * the next stamp. The coroutine and the Update callbacks share state through StampBoardObject and
 * the TalkBalloon flags. StampIndex and NextStampIndex are 1-based slots.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class TicketUseBeginnerBenefitGetPopup : IBenefitGetPopup
{
    public int TicketUseBegginerCampaignId { get; set; }
    public string GetPopupBackgroundFileName { get; set; }
    public int StampIndex { get; set; }
    public int NextStampIndex { get; set; }
    public string StampCaption { get; set; }
    public string NextStampCaption { get; set; }

    /// <summary>
    /// Parallel lists indexed by slot. StampPositionList needs at least as many entries as
    /// StampBoardStampList, and both need StampIndex entries (and NextStampIndex entries when it is
    /// nonzero).
    /// </summary>
    public List<VFPosition> StampPositionList;
    public List<DlTexture> StampBoardStampList;

    /// <summary>
    /// Captured in the board builder's AddSetting. The coroutine adds new objects under it and
    /// stops once it reads as null, as a destroyed Unity object does.
    /// </summary>
    private GameObject StampBoardObject;
    private GameObject StampObject;

    /// <summary>
    /// Set to true by the coroutine. Each balloon's Update does nothing until its flag is true,
    /// then shrinks the balloon to zero scale.
    /// </summary>
    private bool TalkBalloon1Destroy = false;
    private bool TalkBalloon2Destroy = false;
    private bool TalkBalloon3Destroy = false;

    /// <summary>
    /// Read by the board's Update, where only FadeoutAnime has an effect.
    /// </summary>
    private Status AnimeStatus;

    public delegate bool DestroyStatus(bool status);

    enum Depth
    {
        Mask,
        Background,
        Icon,
        Label,
        StampBoardStamp,
        OKButton,
        CloseButton,

        //アニメーション用(StampBoardにまとめて動かすのをやめる)
        Stamp,
        Balloon,
        BalloonIcon,
        BalloonLabel,
    }

    enum Status
    {
        Idle,
        OpenAnime,
        FadeoutAnime,

    }

    /// <summary>
    /// The coroutine runs on the scene controller rather than on the popup, so it can keep running
    /// after the popup closes; its null checks on StampBoardObject end it in that case.
    /// </summary>
    public void Create(Action afterClosePopup)
    {
        var builder = CreatePanelBuilder(afterClosePopup);
        builder.Create(null);
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());

    }

    private System.Collections.IEnumerator AnimationCoroutine()
    {
        // Timeline from the start: at 1.5 s the stamp drops on slot StampIndex (StampIndex 3 uses
        // StampPositionList[2]). At 2.5 s the first balloon starts shrinking, and at 3.0 s the
        // second balloon appears. With a next stamp, the second balloon shrinks at 5.5 s, the
        // third appears at 6.0 s, and the frame starts blinking at 8.0 s.
        yield return new WaitForSeconds(1.5f);
        // Checked after waits because the popup may have been closed in the meantime.
        if (StampBoardObject == null) yield break;
        var stampPosition = StampPositionList[StampIndex - 1];
        var stampBuilder = CreateAnimationStampBuilder(stampPosition);
        stampBuilder.Create(StampBoardObject);
        
        yield return new WaitForSeconds(1.0f);

        TalkBalloon1Destroy = true;
        yield return new WaitForSeconds(0.5f);
        if (StampBoardObject == null) yield break;
        CreateTalkBalloon2RootBuilder().Create(StampBoardObject);

        // NextStampIndex 0 means there is no next stamp, so the sequence ends with the second
        // balloon.
        if ( NextStampIndex != 0 ) {
	        yield return new WaitForSeconds(2.5f);
	        TalkBalloon2Destroy = true;
	        yield return new WaitForSeconds(0.5f);
	        if (StampBoardObject == null) yield break;
	        CreateTalkBalloon3RootBuilder().Create(StampBoardObject);

	        //NextStamp点滅
	        yield return new WaitForSeconds(2.00f);
	        if (StampBoardObject == null) yield break;
	        // The frame is destroyed once TalkBalloon3Destroy becomes true.
	        Func<bool> destroy = () => { return TalkBalloon3Destroy; };
	        CreateIconHiliteBuilder(destroy, StampPositionList[NextStampIndex - 1]).Create(StampBoardObject);
        }

    }

    private VFPanelBuilder CreatePanelBuilder(Action afterClosePopup)
    {
        // The close button runs close, which clears this flag; IsDestroy then reports true, and
        // afterClosePopup runs after destruction.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.MyPagePopup;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreateStampBoardBuilder());
        panelBuilder.Children.Add(CreatePrefabBuilder());
        panelBuilder.Children.Add(CreateCloseButton(close));

        panelBuilder.IsDestroy += () => { return !isExist; };
        panelBuilder.AfterDestroy += () => { afterClosePopup(); };
        panelBuilder.Animation = new PopupRotateAnimation();

        // Same fade-in as the first campaign popup: alpha rises from 0 by 0.02 per Update, taking
        // about 50 updates. uiPanel must be captured by AddSetting before Update runs.
        float alpha = 0.0f;
        UIPanel uiPanel = null;
        panelBuilder.AddSetting += (gameObject) =>
        {
            uiPanel = gameObject.GetComponent<UIPanel>();
            uiPanel.alpha = alpha;
        };

        panelBuilder.Update += (() =>
        {
            if (alpha < 1.0f)
            {
                alpha += 0.02f;
                uiPanel.alpha = alpha;
            }
        });

        return panelBuilder;
    }

    private VFGameObjectBuilder CreateMask()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.LocalPosition = new VFPosition(VFPositionType.Center);
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        return builder;
    }

    private IVFGameObjectBuilder CreateStampBoardBuilder()
    {
        var builder = new VFGameObjectBuilder();

        //ベース画像
        builder.Texture = new DlTexture(GetPopupBackgroundFileName);
        builder.LocalPosition = new VFPosition(0, 30);
        builder.NameAndDepth = Depth.Background;

        // AddSetting makes the board texture fully transparent and stores the board as the parent
        // for the coroutine's objects.
        UITexture texture = null; 
        builder.AddSetting += (gameObject) =>
        {
            StampBoardObject = gameObject;
            texture = StampBoardObject.GetComponent<UITexture>();
            texture.alpha = 0;
        };

        builder.Animation = new PopupRotateAnimation();
        // Fade-out while AnimeStatus is FadeoutAnime: this alpha goes 1.0, 0.8, 0.6 and so on,
        // falling by 0.2 per update. Once it is no longer above 0, the status returns to Idle.
        // Other statuses leave the texture alone.
        var alpha = 1.0f;
        builder.Update += () =>
        {
            switch (AnimeStatus)
            {
                case Status.FadeoutAnime:
                    if (alpha > 0.0f)
                    {
                        alpha -= 0.2f;
                        texture.alpha = alpha;
                    }
                    else
                    {
                        AnimeStatus = Status.Idle;
                    }
                    break;
            }
        };

        //通常のスタンプ
        for (int i = 0; i < StampBoardStampList.Count; i++)
        {
            // Slot i shows StampBoardStampList[i] at StampPositionList[i].
            builder.Children.Add(CreateStampBoardStampBuilder(StampPositionList[i], StampBoardStampList[i]));
        }
        // Puts earned marks on slots 1 to StampIndex - 1 and leaves slot StampIndex for the
        // coroutine's animated stamp. With StampIndex 3, positions 0 and 1 get marks; with
        // StampIndex 1, none do.
        for (int i = 1; i < StampIndex; i++)
        {
            var stampPosition = StampPositionList[i - 1];
            builder.Children.Add(CreateStampBuilder(stampPosition));
        }

        //吹き出し　スタンプ1つ押したときの台詞
        builder.Children.Add(CreateTalkBalloon1Builder(new VFPosition(62, 180)));
       
        return builder;
    }

    IVFGameObjectBuilder CreateStampBuilder(VFPosition stampPosition)
    {
        // Both stamp builders use 64x66 at positions from the same list, so an earned mark lines
        // up with its slot's stamp.
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = stampPosition;
        builder.Texture = TicketUseBeginnerTexture.GetStamp;
        builder.NameAndDepth = Depth.Stamp;
        builder.Width = 64;
        builder.Height = 66;

        return builder;
    }

    IVFGameObjectBuilder CreateStampBoardStampBuilder(VFPosition stampPosition, IVFTexture stampBoardStamp)
    {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = stampPosition;
        builder.Texture = stampBoardStamp;
        builder.NameAndDepth = Depth.StampBoardStamp;
        builder.Width = 64;
        builder.Height = 66;

        return builder;
    }

    IVFGameObjectBuilder CreateAnimationStampBuilder(VFPosition stampPosition)
    {

        // Drop-in animation: angle falls by 3 per update from 90, and progress is sin(angle). The
        // first update gives angle 87, progress about 0.999, scale about 5.79 and alpha about 0.5.
        // After 30 updates, angle is 0, scale 0.8 and alpha 1.5. The next update sees progress 0
        // and settles the scale at 1. Alpha stays 0 from AddSetting until the first update.
        float startScale = 5;
        float animeSpeed = 3;
        float angle = 90;
        var scale = startScale;
        var progress = 1f;

        UITexture stampSprite = null;

        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = stampPosition;
        builder.Texture = TicketUseBeginnerTexture.GetStamp;
        builder.NameAndDepth = Depth.Stamp;
        builder.LocalScale = new Vector3(scale, scale, 1.0f);
        builder.AddSetting += (gameObject) =>
        {
            StampObject = gameObject;
            stampSprite = StampObject.GetComponent<UITexture>();
            stampSprite.alpha = 0;
        };

        builder.Update += () =>
        {
            angle -= animeSpeed;
            if (progress > 0.0f)
            {
                progress = Mathf.Sin( angle * Mathf.Deg2Rad );
                scale = startScale * progress + 0.8f;

                stampSprite.alpha = 1 - progress + 0.5f;
            }
            else
            {
                scale = 1;
            }

        };

        // Hands the scale computed in Update to the builder each frame.
        builder.UpdateScale += () =>
        {
            return new Vector3(scale, scale);
        };

        return builder;
    }

    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        // The offset works out to y = -380, below the board.
        builder.Position = new VFPosition(5, -167 - 213);
        builder.SE = ResourceSE.SE_02;

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            close();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var builder = new VFPrefabBuilder((gameobject) =>
        {
            var panel = gameobject.GetComponent<UIPanel>();
            // Sets the effect prefab's UIPanel depth to 92 once its object exists.
            panel.depth = 92;
        });

        var prefab = new LoginBonusEffectPrefab();

        builder.Name = "LoginBonusEffect";
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition(
            0f
            , 62.0f);
        return builder;
    }

    IVFGameObjectBuilder CreateTalkBalloon1Builder(VFPosition stampPosition)
    {
        // Waits for TalkBalloon1Destroy, then angle falls by 5 per update and scale is sin(angle).
        // The first step gives about 0.996, and after 18 updates angle 0 gives scale 0, where it
        // stays.
        float startScale = 1;
        float animeSpeed = 5;
        float angle = 90;
        var scale = startScale;
        var progress = 1f;

        // A BottomLeft pivot lays the widget out from its bottom-left corner, so scaling shrinks
        // the balloon toward that point.
        var builder = new VFGameObjectBuilder((gameobject) =>
        {
            var uiWidget = gameobject.GetComponent<UIWidget>();
            uiWidget.pivot = UIWidget.Pivot.BottomLeft;
        });
        builder.LocalPosition = stampPosition;
        builder.Texture = TicketUseBeginnerTexture.TalkBalloon1;
        builder.NameAndDepth = Depth.Balloon;
        builder.Update += () =>
        {
            if (TalkBalloon1Destroy == false)
            {
                return;
            }

            angle -= animeSpeed;
            if (progress > 0.0f)
            {
                progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                scale = startScale * progress;
            }
            else
            {
                scale = 0;
            }

        };

        builder.UpdateScale += () =>
        {
            return new Vector3(scale, scale);
        };

        return builder;
    }

    IVFGameObjectBuilder CreateTalkBalloon2Builder(VFPosition stampPosition)
    {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = stampPosition;
        builder.Texture = TicketUseBeginnerTexture.TalkBalloon2;
        builder.NameAndDepth = Depth.Balloon;
        // Shows the current slot's campaign stamp (index StampIndex - 1) and StampCaption.
        builder.Children.Add(CreateTalkBalloonIconBuilder(StampBoardStampList[StampIndex - 1]));
        builder.Children.Add(CreateTalkBalloonLabelBuilder(StampCaption));

        return builder;
    }

    IVFGameObjectBuilder CreateTalkBalloon3Builder(VFPosition stampPosition)
    {
        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = stampPosition;
        builder.Texture = TicketUseBeginnerTexture.TalkBalloon3;
        // Same as the second balloon, but for slot NextStampIndex - 1 and NextStampCaption;
        // reached only when NextStampIndex is nonzero.
        builder.Children.Add(CreateTalkBalloonIconBuilder(StampBoardStampList[NextStampIndex - 1]));
        builder.Children.Add(CreateTalkBalloonLabelBuilder(NextStampCaption));
        builder.NameAndDepth = Depth.Balloon;

        return builder;
    }

    IVFGameObjectBuilder CreateTalkBalloon2RootBuilder()
    {
        float startScale = 1;
        float animeSpeed = 5;
        float angle = 90;
        var scale = startScale;
        var progress = 1f;

        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(-74, 162);
        builder.Name = "Balloon2Root";
        // AppearScaleAnimation handles the appearance. The shrink in Update starts only after
        // TalkBalloon2Destroy is set and uses the first balloon's 5-degree steps.
        builder.Animation = new AppearScaleAnimation();

        builder.Update += () =>
        {
            if (TalkBalloon2Destroy == false)
            {
                return;
            }

            angle -= animeSpeed;
            if (progress > 0.0f)
            {
                progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                scale = startScale * progress;
            }
            else
            {
                scale = 0;
            }

        };

        builder.UpdateScale += () =>
        {
            return new Vector3(scale, scale);
        };

        // The balloon sits at (134, 18) inside the root, which sits at (-74, 162) on the board, so
        // scaling the root scales the balloon, icon and label together.
        builder.Children.Add(CreateTalkBalloon2Builder(new VFPosition(134, 18)));

        return builder;
    }

    IVFGameObjectBuilder CreateTalkBalloon3RootBuilder()
    {
        float startScale = 1;
        float animeSpeed = 5;
        float angle = 90;
        var scale = startScale;
        var progress = 1f;

        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(-74, 162);
        builder.Name = "Balloon3Root";
        // Mirrors the second balloon's root but is keyed on TalkBalloon3Destroy.
        builder.Animation = new AppearScaleAnimation();

        builder.Update += () =>
        {
            if (TalkBalloon3Destroy == false)
            {
                return;
            }

            angle -= animeSpeed;
            if (progress > 0.0f)
            {
                progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                scale = startScale * progress;
            }
            else
            {
                scale = 0;
            }

        };

        builder.UpdateScale += () =>
        {
            return new Vector3(scale, scale);
        };

        builder.Children.Add(CreateTalkBalloon3Builder(new VFPosition(134, 18)));

        return builder;
    }

    IVFGameObjectBuilder CreateTalkBalloonIconBuilder(IVFTexture icon)
    {
        var builder = new VFGameObjectBuilder();

        builder.LocalPosition = new VFPosition(-61, 1);
        builder.Texture = icon;
        builder.NameAndDepth = Depth.BalloonIcon;
        return builder;
    }

    IVFGameObjectBuilder CreateTalkBalloonLabelBuilder(string message)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.BalloonLabel;
        builder.LocalPosition = new VFPosition(45, 1);
        // The [b] prefix is NGUI markup that renders the caption in bold.
        builder.Message = new VFMessage("[b]" + message);
        builder.Width = 200;
        builder.Height = 40;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.FontSize = 20;
        builder.Alignment = NGUIText.Alignment.Center;

        return builder;
    }

    static IVFGameObjectBuilder CreateIconHiliteBuilder(Func<bool> destroy, VFPosition position)
    {
        // Blinking frame: angle rises by 3.5 per update and alpha is sin(angle), so it climbs to 1
        // at 90 and falls back. Past 160 (first reached at 162 from the start value of 15), angle
        // resets to 20, where alpha is about 0.34. That gives a cycle of about 41 updates. The
        // frame is removed when destroy returns true.
        float angle = 15;

        UITexture effectTexture = null;

        var builder = new VFGameObjectBuilder();
        builder.LocalPosition = position;
        builder.Texture = TicketUseBeginnerTexture.IconHilite;
        builder.NameAndDepth = Depth.BalloonIcon;
        builder.Width = 74;
        builder.Height = 70;
        builder.IsDestroy += destroy;
        builder.HasBoxCollider = false;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            effectTexture = gameObject.GetComponent<UITexture>();
            effectTexture.alpha = 1.0f;
        };
        builder.Update += delegate()
        {
            angle += 3.5f;

            effectTexture.alpha = Mathf.Sin(angle * Mathf.Deg2Rad);

            if (angle > 160)
            {
                angle = 20;
            }
        };

        return builder;
    }


}

/// <summary>
/// Download textures shared by every instance of the popup; as static readonly fields, each is
/// created once.
/// </summary>
public class TicketUseBeginnerTexture
{
 //get stamp
 public static readonly IVFTexture GetStamp = new DlTexture("object_beginner_campaign_get_icon.png");
 public static readonly IVFTexture TalkBalloon1 = new DlTexture("object_beginner_campaign_balloon_1.png");
 public static readonly IVFTexture TalkBalloon2 = new DlTexture("object_beginner_campaign_balloon_2.png");
 public static readonly IVFTexture TalkBalloon3 = new DlTexture("object_beginner_campaign_balloon_3.png");
 public static readonly IVFTexture IconHilite = new DlTexture("object_beginner_campaign_icon_frame.png");
}
