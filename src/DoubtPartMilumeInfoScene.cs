/*
 * Builds the screen shown before a doubt part, listing miss-count tiers and the amounts received
 * for each, all read from SessionManager.Story.DoubtPartMilumeInfo. PanelList assembles a header,
 * a footer and an info panel. The info panel always holds the start button base, then either a
 * fixed round-play background or a scroll view wrapping a taller first-play background, depending
 * on IsFirstPlay. Both variants reuse the same rank image and label group builders. Pressing the
 * start button hands control to StoryManager.AfterGettingStoryInfoProcess. The incentive banner,
 * mask and popup builders open an installed app or a store link after an activation call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtPartMilumeInfoScene : AbstractVFScene
{
    private const int FirstPlayBackgroundImageHeight = 1145;
    /// <summary>
    /// Height kept free at the bottom of the body area for the start button base. It is subtracted
    /// both in ScrollViewHeight and when positioning the first-play background, so the scroll
    /// view's centre-based offsets line up.
    /// </summary>
    private const int DoubtStartButtonBaseImageHeight = 100;
    /// <summary>
    /// Body area height minus the button base height, truncated to int; for example, a body area of
    /// 1000.7 gives 900.
    /// </summary>
    private int ScrollViewHeight
    {
        get { return (int) ScreenUtil.BodyAreaHeight - DoubtStartButtonBaseImageHeight; }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM08; }
    }

    /// <summary>
    /// A fresh list is built on every read, in the order header, footer, info panel.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelBuilders = new List<IVFPanelBuilder>();
            panelBuilders.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panelBuilders.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.DoubtPartMilumeInfoSceneState));
            panelBuilders.Add(CreateMilumeInfoPanel());
            return panelBuilders;
        }
    }

    /// <summary>
    /// The button base is added first in both branches. The second child is the fixed round-play
    /// background when IsFirstPlay is false, and otherwise a scroll view holding the first-play
    /// content.
    /// </summary>
    private IVFPanelBuilder CreateMilumeInfoPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateButtonBaseBuilder());

        if (!SessionManager.Story.IsFirstPlay)
        {
            builder.Children.Add(CreateRoundPlayBackgroundBuilder());
        }
        else
        {
            builder.Children.Add(CreateScrollViewBuilder());
        }

        return builder;
    }

    /// <summary>
    /// Uses a sliced sprite, so the base can stretch to the full display width while its borders
    /// keep their size; the start button is built as its child.
    /// </summary>
    private IVFGameObjectBuilder CreateButtonBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ButtonBase;
        builder.Texture = DoubtPartMilumeInfoTexture.ButtonBase;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = new VFPosition(0, -284, 0);
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Children.Add(CreateButtonBuilder());
        return builder;
    }

    /// <summary>
    /// On click, plays SE_01 and continues the story through
    /// StoryManager.AfterGettingStoryInfoProcess; PressedScaleUpEffect is attached through
    /// AddSetting once the object exists.
    /// </summary>
    private IVFGameObjectBuilder CreateButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Texture = DoubtPartMilumeInfoTexture.DoubtPartStartButton;
        builder.Position = new VFPosition(4, -293, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            StoryManager.AfterGettingStoryInfoProcess();
        };
        
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// Round-play variant: one non-scrolling background at y 10, with the rank image and label
    /// group nested under it as children.
    /// </summary>
    private IVFGameObjectBuilder CreateRoundPlayBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = DoubtPartMilumeInfoTexture.RoundPlayBackground;
        builder.Position = new VFPosition(0, 10, 0);
        builder.Children.Add(CreateRankImageBuilder());
        builder.Children.Add(CreateMissCountAndHurdleMilumeLabels());
        return builder;
    }

    /// <summary>
    /// The scroll view fills the display width and ScrollViewHeight, with 572-unit margins above
    /// and below. Momentum drag lets the taller first-play background keep moving after release.
    /// </summary>
    private IVFPanelBuilder CreateScrollViewBuilder()
    {
        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;

        builder.Height = ScrollViewHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        builder.MarginTop = 572;
        builder.MarginBottom = 572;

        builder.Position = new VFPosition(0, 65, 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        builder.Children.Add(CreateFirstPlayPanelBuilder());
        return builder;
    }

    /// <summary>
    /// In the first-play variant, the background, rank image and labels are siblings inside one
    /// panel, so they scroll together.
    /// </summary>
    private IVFPanelBuilder CreateFirstPlayPanelBuilder()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Foreground;
        builder.Children.Add(CreateFirstPlayBackgroundBuilder());
        builder.Children.Add(CreateRankImageBuilder());
        builder.Children.Add(CreateMissCountAndHurdleMilumeLabels());
        return builder;
    }

    private IVFGameObjectBuilder CreateFirstPlayBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = DoubtPartMilumeInfoTexture.FirstPlayBackground;

        // The position is set in AddSetting, which runs with the created GameObject, so
        // builder.Height is read at that point. The y value is half the scroll view height minus
        // half the background height; a body area of 1000 and a height of 1145 give 450 - 572.5 =
        // -122.5.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            builder.LocalPosition = new VFPosition(0.0f, (ScreenUtil.BodyAreaHeight - DoubtStartButtonBaseImageHeight)/2 - (builder.Height/2f), 0.0f);
            // UIDragScrollView forwards drags on the background to the enclosing scroll view. It
            // is added only while SubmissionFlag is false, so with the flag set, dragging the
            // background does not scroll.
            if(!SessionManager.UserStatus.SubmissionFlag)
            {
                gameObject.AddComponent<UIDragScrollView>();
            }
        };

        return builder;
    }

    /// <summary>
    /// The texture comes from RankImageFileName in the story data. A drag-forwarding component is
    /// needed only in the first-play case, because only there does the image sit inside the scroll
    /// view.
    /// </summary>
    private IVFGameObjectBuilder CreateRankImageBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RankImage;
        builder.Texture = SessionManager.Story.DoubtPartMilumeInfo.RankImageFileName;
        builder.Position = new VFPosition(130, 6, 0);

        if (SessionManager.Story.IsFirstPlay && !SessionManager.UserStatus.SubmissionFlag)
        {
            builder.AddSetting += delegate(GameObject gameObject)
            {
                gameObject.AddComponent<UIDragScrollView>();
            };
        }

        return builder;
    }

    /// <summary>
    /// Groups the S-rank hurdle value with five rows: least, less, middle, more and most. Each row
    /// has a miss count at x -130 and a received amount at x -8, with rows 48 units apart from y
    /// 101 down to -91.
    /// </summary>
    private IVFGameObjectBuilder CreateMissCountAndHurdleMilumeLabels()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.LabelBase;
        builder.Position = new VFPosition(0, 0, 0);

        builder.Children.Add(CreateSRankHurdleMilumeLabelBuilder());

        builder.Children.Add(CreateLeastMissCountLabelBuilder());
        builder.Children.Add(CreateLeastMissReceiveMilumeLabelBuilder());
        builder.Children.Add(CreateLessMissCountLabelBuilder());
        builder.Children.Add(CreateLessMissReceiveMilumeLabelBuilder());

        builder.Children.Add(CreateMiddleMissCountLabelBuilder());
        builder.Children.Add(CreateMiddleMissReceiveMilumeLabelBuilder());
        builder.Children.Add(CreateMoreMissCountLabelBuilder());
        builder.Children.Add(CreateMoreMissReceiveMilumeLabelBuilder());
        
        builder.Children.Add(CreateMostMissCountLabelBuilder());
        builder.Children.Add(CreateMostMissReceiveMilumeLabelBuilder());



        return builder;
    }

    /// <summary>
    /// The S-rank hurdle value uses font size 40 and sits at y 180, above the tier rows.
    /// </summary>
    private IVFGameObjectBuilder CreateSRankHurdleMilumeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.SRankHurdleMilume.ToString());
        builder.FontSize = 40;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-27, 180, 0);
        builder.Height = 40;
        builder.Width = 50;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    /// <summary>
    /// Count labels are 35 wide and amount labels 50 wide; all are right-aligned so the numbers
    /// line up on their right edges.
    /// </summary>
    private IVFGameObjectBuilder CreateLeastMissCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LeastMissCount.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-130, 101, 0);
        builder.Height = 30;
        builder.Width = 35;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    private IVFGameObjectBuilder CreateLeastMissReceiveMilumeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LeastMissReceiveMilume.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-8, 101, 0);
        builder.Height = 30;
        builder.Width = 50;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    /// <summary>
    /// Second tier row, at y 53.
    /// </summary>
    private IVFGameObjectBuilder CreateLessMissCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LessMissCount.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-130, 53, 0);
        builder.Height = 30;
        builder.Width = 35;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    private IVFGameObjectBuilder CreateLessMissReceiveMilumeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LessMissReceiveMilume.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-8, 53, 0);
        builder.Height = 30;
        builder.Width = 50;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    /// <summary>
    /// Third tier row, at y 5.
    /// </summary>
    private IVFGameObjectBuilder CreateMiddleMissCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MiddleMissCount.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-130, 5, 0);
        builder.Height = 30;
        builder.Width = 35;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    private IVFGameObjectBuilder CreateMiddleMissReceiveMilumeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MiddleMissReceiveMilume.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-8, 5, 0);
        builder.Height = 30;
        builder.Width = 50;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    /// <summary>
    /// Fourth tier row, at y -43.
    /// </summary>
    private IVFGameObjectBuilder CreateMoreMissCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MoreMissCount.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-130, -43, 0);
        builder.Height = 30;
        builder.Width = 35;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    private IVFGameObjectBuilder CreateMoreMissReceiveMilumeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MoreMissReceiveMilume.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-8, -43, 0);
        builder.Height = 30;
        builder.Width = 50;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    /// <summary>
    /// Last tier row, at y -91.
    /// </summary>
    private IVFGameObjectBuilder CreateMostMissCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MostMissCount.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-130, -91, 0);
        builder.Height = 30;
        builder.Width = 35;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }

    private IVFGameObjectBuilder CreateMostMissReceiveMilumeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MostMissReceiveMilume.ToString());
        builder.FontSize = 28;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Position = new VFPosition(-8, -91, 0);
        builder.Height = 30;
        builder.Width = 50;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }


    /// <summary>
    /// Covers the whole display size at Depth.Mask and has no texture assigned.
    /// </summary>
    private IVFGameObjectBuilder CreateBackgroundMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;

        return builder;
    }

    /// <summary>
    /// A 405 by 140 button at y -508. It starts with the whiteBG.png texture until the downloaded
    /// banner image is drawn onto it.
    /// </summary>
    private IVFGameObjectBuilder CreateIncentiveBannerBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Banner;
        builder.Position = new VFPosition(0, -508, 0);
        builder.Texture = new VFTexture("whiteBG.png", null, null);
        builder.Width = 405;
        builder.Height = 140;
        builder.OnClick += delegate()
        {
            // The campaign id is written to the shop session before either activation call runs.
            SessionManager.Shop.CampaignId = SessionManager.Story.DoubtPartMilumeInfo.MIncentiveCampaignId;
            // The scheme check chooses the follow-up. If CheckOwn is true, the activation callback
            // offers to open the app; otherwise it offers the store link. The callback ignores
            // ret, so the popup appears whatever the activation result.
            if (InstallAppInfoUtil.CheckOwn(SessionManager.Story.DoubtPartMilumeInfo.UrlScheme))
            {
                IncentiveCampaignActivationDao incentiveCampaignActivationDao = new IncentiveCampaignActivationDao(new Action<bool>(delegate(bool ret)
                {
                    OpenInstallApp(SessionManager.Story.DoubtPartMilumeInfo.UrlScheme);
                }));
                incentiveCampaignActivationDao.Execute(null);
                return;
            }
            else
            {
                IncentiveCampaignActivationDao incentiveCampaignActivationDao2 = new IncentiveCampaignActivationDao(new Action<bool>(delegate(bool ret)
                {
                    GotoAppliStore(SessionManager.Story.DoubtPartMilumeInfo.LeadUrl);
                }));
                incentiveCampaignActivationDao2.Execute(null);
            }
        };
        builder.AddSetting += (delegate(GameObject gameObject)
        {
            // The image URL is SrcServer.Incentive, a slash, then the banner file name. The
            // download runs as a coroutine started on VFSceneManager.SceneController.
            string str = SrcServer.Incentive + "/" + SessionManager.Story.DoubtPartMilumeInfo.IncentiveBannerImageFileName;
            UITexture tex = gameObject.GetComponent<UITexture>();
            LANNEZO.Core.VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(str, tex));
        });
        return builder;
    }

    /// <summary>
    /// Yields the WWW object each frame until isDone, then assigns its texture to the target
    /// UITexture. The using block disposes the WWW after the assignment.
    /// </summary>
    private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
    {
        using (var www = new WWW(imageUrl))
        {
            while (!www.isDone)
            {
                yield return www;
            }
            texture.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// On Yes, opens the URL scheme and then quits the application. The No action is null.
    /// </summary>
    private void OpenInstallApp(string url_scheme)
    {
        PopupBuildHelper.CreateCommonYesNoPopup(CreateOpenInstallAppPopupLabelBuilderList(), PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO, delegate()
            {
                // Replace rewrites every occurrence of "zldk" in the scheme to "2ldk" before
                // opening it.
                if (url_scheme.Contains("zldk") ){
                url_scheme = url_scheme.Replace("zldk", "2ldk");
                }
                Application.OpenURL(url_scheme);
                Application.Quit();
            }, null, PopUpAtlas.CommonMaskBackground);

    }



    /// <summary>
    /// Reuses the store label, so the open-app popup and the store popup show the same message.
    /// </summary>
    private IList<IVFGameObjectBuilder> CreateOpenInstallAppPopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateGotoAppliStoreLabel());
        return list;
    }

    /// <summary>
    /// On Yes, opens the store link through VLinkPlugin with "9", the site contents id and the
    /// stored DlapUid, then quits the application; the No action is null.
    /// </summary>
    private void GotoAppliStore(string store_url)
    {
        PopupBuildHelper.CreateCommonYesNoPopup(CreateGotoAppliStorePopupLabelBuilderList(), PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO, delegate()
            {
                VLinkPlugin.OpenStoreLink(store_url, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);
                Application.Quit();
            }, null, PopUpAtlas.CommonMaskBackground);
    }


    private IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateGotoAppliStoreLabel());
        return list;
    }

    /// <summary>
    /// The "[b]" prefix is NGUI markup for bold. The message wraps within 296 by 172 up to 8 lines,
    /// and its colour is parsed from the SiteSettings.SiteColor hex string.
    /// </summary>
    private VFLabelBuilder CreateGotoAppliStoreLabel()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0, 40, 0);
        builder.Message = new VFMessage("[b]" + Message.ShowWebSite.Message);
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.MaxLine = 8;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        return builder;
    }


    /// <summary>
    /// Member order gives the values 0 through 8, from BackgroundBase up to Button, passed as
    /// NameAndDepth for the scene's game objects.
    /// </summary>
    private enum Depth
    {
        BackgroundBase,
        Background,
        RankImage,
        Banner,
        LabelBase,
        Label,
        Mask,
        ButtonBase,
        Button
    }
}
