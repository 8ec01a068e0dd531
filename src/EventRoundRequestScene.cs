/*
 * Shows a round-cleared screen: the DAO from DaoList stores its result in Dto, and the panel
 * builders then read Dto for the background, an animated body image holding a label with the
 * cleared episode name, and a button that continues the story. Dto is only set inside the DAO
 * callback, so PanelList relies on the DAOs having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventRoundRequestScene : AbstractVFScene
{
    private EventRoundRequestDto Dto;

    private enum Depth
    {
        Background,
        Body,
        ClearedMessage,
        ProceedButton,
    }


    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Starts from the banner helper's DAO list for the footer-Android banner, which
            // matches the banner panel added in PanelList, then appends the DAO that fills Dto.
            IList<IVFDao> result = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.FooterAndroid);
            result.Add(new EventRoundRequestDao(
                (dto) => { Dto = dto; }
                ));

            return result;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> result = new List<IVFPanelBuilder>();

            result.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            result.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            result.Add(CreateBasePanelBuilder());
            result.Add(BannerBuildHelper.CreateBannerPanel(BannerType.FooterAndroid));

            return result;
        }
    }

    private IVFPanelBuilder CreateBasePanelBuilder()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Base;
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateBodyBuilder());
        builder.Children.Add(CreateProceedButtonBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = Dto.BackgroundImage;

        return builder;
    }

    private IVFGameObjectBuilder CreateBodyBuilder()
    {
        // The three lambdas below all capture these locals as their shared animation state, and
        // each call of this method gets its own pair.
        float timer = 0;
        float progressRate = 0;

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Body;
        builder.Texture = Dto.BodyImage;
        builder.Position = new VFPosition(0f, 82, 0f);
        // Starts turned 90 degrees about Y, and UpdateRotation turns it back by 90 degrees over
        // 0.4 seconds, e.g. 90 / 0.4 = 225 degrees per second, about 3.75 degrees per frame at 60
        // fps.
        builder.LocalEulerAngles = new Vector3(0f, 90f, 0f);
        builder.Children.Add(CreateCleardMessageLabelBuilder());

        builder.Update += () =>
        {
            // Once progressRate passes 1 the timer stops, which freezes both the rotation and the
            // alpha.
            if (progressRate > 1)
            {
                return;
            }
            timer += Time.deltaTime;
            progressRate = timer / 0.4f;
        };

        builder.UpdateRotation += () =>
        {
            if (progressRate > 1)
            {
                return Vector3.zero;
            }

            return new Vector3(0, -Time.deltaTime * 90 / 0.4f, 0);
        };

        builder.UpdateAlpha += () =>
        {
            if (progressRate > 1)
            {
                // Alpha follows progressRate from 0 to 1, e.g. 0.5 at 0.2 seconds, and stays at 1
                // afterwards.
                return 1f;
            }

            return progressRate;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateCleardMessageLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ClearedMessage;
        // The bracketed colour code switches the text after the episode name to black, while the
        // name itself keeps FontColor.
        builder.Message = new VFMessage(Dto.ClearedEpisodeName + "[" + VFStringUtil.ColorToString(Color.black) + "]を" + "\nクリアしました！");
        builder.Position = new VFPosition(0, 1f, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 25;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 358;
        builder.Height = 200;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 3;
        builder.SpacingY = 6;
        // ShrinkContent shrinks the text to fit the 358 by 200 box, within at most 3 lines,
        // instead of clipping it.
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;

    }

    private IVFGameObjectBuilder CreateProceedButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ProceedButton;
        builder.Texture = Dto.BackToCharactorSelectionButton;
        builder.SE = ResourceSE.SE_01;
        builder.Position = new VFPosition(0f, -213f, 0f);
        // Clicking hands control back to StoryManager to continue the story.
        builder.OnClick += () =>
        {
            StoryManager.ContinueStory();
        };

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }
}
