/*
 * Builds the help and settings screen as a scene that exposes its DAO list, its panel builders and
 * its background music. The panel list puts together a common header, a non-story footer with all
 * buttons enabled, a background panel and a footer banner. The background panel holds one
 * background image and six buttons stacked in a column. Each button opens its own popup through
 * HelpAndSettingBuildHelper when clicked, plays SE_01 and gets a pressed scale-up effect. Init
 * clears the story session's between-story flag.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class HelpAndSettingScene : AbstractVFScene
{
	/// <summary>
	/// Passes AddDaoList and BannerType.FooterAndroid to BannerBuildHelper; PanelList also builds
	/// its banner with FooterAndroid, so keep the two types matching when either changes.
	/// </summary>
	protected override IList<IVFDao> DaoList { get { return BannerBuildHelper.GetDaoList(AddDaoList, BannerType.FooterAndroid); } }
	
	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			// A new list and new builders are created on every read of the property, so no builder
			// instance is shared between reads.
			List<IVFPanelBuilder> panelBuildList = new List<IVFPanelBuilder>();
			panelBuildList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
			panelBuildList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
			panelBuildList.Add(CreateBackgroundPanel());
            panelBuildList.Add(BannerBuildHelper.CreateBannerPanel(BannerType.FooterAndroid));
			return panelBuildList;
		}
	}
	
	public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    public override void Init()
    {
        // The flag is reset only when it is set, so after Init it is always false.
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }
    
    IVFPanelBuilder CreateBackgroundPanel()
    {
        // Children are added in draw-list order: the background image first, then the buttons from
        // top to bottom.
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateNameEditButtonBuilder());
        panelBuilder.Children.Add(CreateBgmSeButtonBuilder());
        panelBuilder.Children.Add(CreateFaqButtonBuilder());
        panelBuilder.Children.Add(CreateHowToPlayButtonBuilder());
        panelBuilder.Children.Add(CreateInquiryButtonBuilder());
        panelBuilder.Children.Add(CreateTransferButtonBuilder());
        return panelBuilder;
    }

    IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        // The background is shifted up 9 units from the panel centre.
        builder.LocalPosition = new VFPosition(0f, 9f, 0f);
        builder.Texture = HelpAndSettingTexture.BgHelp;
        return builder;
    }

    IVFGameObjectBuilder CreateNameEditButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.NameEditButton;
        // The button y positions step down by 78 each: 221, 143, 65, -13, -91 and -169, all at x
        // 1.5, which gives six evenly spaced rows.
        builder.Position = new VFPosition(1.5f, 221, 0f);
        // The click handler only creates the popup; the click sound comes from the SE property set
        // below.
        builder.OnClick = () =>
        {
            HelpAndSettingBuildHelper.CreateNameEditPopup();
        };
        // AddSetting is combined with +=, so other setup steps can be added alongside it; each one
        // receives the created button object.
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateBgmSeButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.BgmSeButton;
        builder.Position = new VFPosition(1.5f, 143, 0f);
        builder.OnClick = () =>
        {
            HelpAndSettingBuildHelper.CreateBgmSeSettingPopup();
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateFaqButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.FaqButton;
        builder.Position = new VFPosition(1.5f, 65, 0f);
        builder.OnClick = () =>
        {
            HelpAndSettingBuildHelper.CreateFaqWebViewPopup();
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateHowToPlayButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.HowToPlayButton;
        builder.Position = new VFPosition(1.5f, -13, 0f);
        builder.OnClick = () =>
        {
            HelpAndSettingBuildHelper.CreateHowToPlayWebViewPopup();
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateInquiryButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.InquiryButton;
        builder.Position = new VFPosition(1.5f, -91, 0f);
        builder.OnClick = () =>
        {
            HelpAndSettingBuildHelper.CreateInquiryWebViewPopup();
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }

    IVFGameObjectBuilder CreateTransferButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HelpAndSettingAtlas.TransferButton;
        builder.Position = new VFPosition(1.5f, -169, 0f);
        builder.OnClick = () =>
        {
            HelpAndSettingBuildHelper.CreateConfirmTransferIdPopup();
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.SE = ResourceSE.SE_01;
        return builder;
    }
    
    /// <summary>
    /// These names are passed as NameAndDepth for the children, with Background declared before
    /// Button.
    /// </summary>
    enum Depth
    {
        Background,
        Button,
    }
}
