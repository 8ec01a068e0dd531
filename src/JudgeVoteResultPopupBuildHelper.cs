/*
 * Builds and shows a popup with the result of a judge vote, taken from the DTO passed to Create.
 * Create stores the DTO in a static field and then builds the panel tree: a mask, a background
 * with a judge-plan plate and vote-count labels, and a close button. The background and label
 * builders read that static field while the tree is built, so it must be set first, and each call
 * to Create replaces it. The close button clears a flag held by a closure, which the panel's
 * IsDestroy check reads, and then runs the caller's callback.
 */
using UnityEngine;
using System;
using LANNEZO.Core;
using LitJson;

/// <summary>
/// 審査回投票結果ポップアップUI構築クラス
/// </summary>
public static class JudgeVoteResultPopupBuildHelper
{
    /// <summary>
    /// Shared by every builder below; it is assigned only in Create.
    /// </summary>
    private static JudgeVoteExecuteDto VoteExecuteDto;
    //オブジェクトの描画順
    private enum Depth
    {
        /// <summary>
        /// Values follow the declared order, from Mask as 0 up to CloseButton as 5, and each is
        /// passed as NameAndDepth.
        /// </summary>
        Mask,
        Background,
        ApproachPlate,   //審査方法プレート
        TotalVoteCountLabel, //総投票数
        VoteCountlabel,      //投票数
        CloseButton,
    }

    /// <summary>
    /// 審査回投票結果ポップアップUI作成
    /// </summary>
    public static void Create(JudgeVoteExecuteDto dto, Action callBack)
    {
        // This must be assigned before CreatePanel, because CreateBackgroundBuilder and the label
        // builders dereference it during building.
        VoteExecuteDto = dto;
        // Passing null builds the panel with no parent object.
        CreatePanel(callBack).Create(null);
    }

    /// <summary>
    /// パネル作成
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(Action callBack)
    {
        // Both closures below capture this same local, so the close action and the destroy check
        // share one flag per popup.
        var isExist = true;
        Action onDestroyPanel = () =>
        {
            // The flag is cleared before callBack runs, so IsDestroy already reports true during
            // the callback.
            isExist = false;
            callBack();
        };
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MypageEventButtonBalloon;

        //オブジェクト追加設定
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateCloseButtonBuilder(onDestroyPanel));
        // The predicate becomes true only after onDestroyPanel has run from the close button.
        builder.IsDestroy += () =>{ return (!isExist); };
        return builder;
    }

    /// <summary>
    /// マスク生成
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        // The mask is 100 units larger than the configured base height and width.
        builder.Height = VFSettingManager.Config.BaseHeight + 100;
        builder.Width = VFSettingManager.Config.BaseWidth + 100;
        return builder;
    }


    /// <summary>
    /// 背景画像構築
    /// </summary>
    private static VFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.Texture = JudgeVoteTexture.VoteResultPopupBackground;
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Animation = new PopupAnimation();

        // Only plan ids 1 to 4 add a plate, and any other id leaves the background without one,
        // since there is no default case.
        switch (VoteExecuteDto.JudgePlanId)
        {
            case 1:
                builder.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachA));
                break;
            case 2:
                builder.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachB));
                break;
            case 3:
                builder.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachC));
                break;
            case 4:
                builder.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachD));
                break;
        }

        builder.Children.Add(CreateTargetVoteCountLabelBuilder());
        builder.Children.Add(CreateTotalVoteCountLabelBuilder());
        // VoteCountList needs at least four entries. Indexes 0 to 3 fill a two-by-two grid with x
        // at -43 or 92 and y at -43 or -79, so index 1 sits at (92, -43).
        builder.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition(-43, -43, 0), VoteExecuteDto.VoteCountList[0]));
        builder.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition( 92, -43, 0), VoteExecuteDto.VoteCountList[1]));
        builder.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition(-43, -79, 0), VoteExecuteDto.VoteCountList[2]));
        builder.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition( 92, -79, 0), VoteExecuteDto.VoteCountList[3]));

        return builder;
    }

    /// <summary>
    /// 審査方法プレート生成
    /// </summary>
    private static VFGameObjectBuilder CreateVoteResultPopupApproachPlateBuilder(IVFTexture texture)
    {
        var builder = new VFGameObjectBuilder();
        builder.Texture = texture;
        builder.NameAndDepth = Depth.ApproachPlate;
        builder.LocalPosition = new VFPosition(-90, 68, 0);
        return builder;
    }

    /// <summary>
    /// 投票数構築
    /// </summary>
    private static IVFGameObjectBuilder CreateTargetVoteCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.VoteCountlabel;
        builder.LocalPosition = new VFPosition(26f, 72f, 0);
        // The value is wrapped in bold tags and right-aligned in a 70-wide box, and ShrinkContent
        // lets long numbers scale down to fit.
        builder.Message = StringUtil.AddBoldTags(new VFMessage(VoteExecuteDto.ThisTimeVoteCount.ToString()));
        builder.FontSize = 24;
        builder.Width = 70;
        builder.Height = 40;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    /// <summary>
    /// 総投票数構築
    /// </summary>
    private static IVFGameObjectBuilder CreateTotalVoteCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.VoteCountlabel;
        builder.LocalPosition = new VFPosition(51f, -5f, 0);
        // Amount is shown as the total count, bold and in the main site colour like the label
        // above.
        builder.Message = StringUtil.AddBoldTags(new VFMessage(VoteExecuteDto.Amount.ToString()));
        builder.FontSize = 24;
        builder.Width = 60;
        builder.Height = 40;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    /// <summary>
    /// 各枚数ごとの投票数構築
    /// </summary>
    private static IVFGameObjectBuilder CreateEachVoteCountLabelBuilder(VFPosition position, int voteCount)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.VoteCountlabel;
        builder.LocalPosition = position;
        // Unlike the two labels above, this one gets no bold tags or font colour and uses a
        // smaller font size.
        builder.Message = new VFMessage(voteCount.ToString());
        builder.FontSize = 18;
        builder.Width = 50;
        builder.Height = 40;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }

    /// <summary>
    /// 閉じるボタン構築
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action action)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(5f, -162f, 0);
        // Pressing scales the button up, and SE_02 plays on use.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        // The click runs onDestroyPanel, which closes the panel and runs the caller's callback.
        builder.OnClick += action;
        return builder;
    }
}
