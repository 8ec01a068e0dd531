/*
 * Builds the confirmation popup shown before a judge comment is posted. Create stores the DTO and
 * clears the close flag in static fields, and every builder below reads them. Create then
 * assembles the panel tree: a mask, plus a popup base holding the header logo, the comment
 * background and the close button. The layout has two variants: a new post, where OriginalPlanInfo
 * is null, shows one comment; an update shows the new comment above the original one. The close,
 * send and rewrite buttons all set IsDestroy, which the panel reads back through its IsDestroy
 * callback.
 */
using System;
using UnityEngine;

public static class JudgeCommentConfirmPopUpBuildHelper
{
    /// <summary>
    /// Values rise from the mask (0) to the buttons (6). Each element receives one of them through
    /// NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        PopupBase = 1,
        Background = 2,
        Logo = 3,
        CommentBackground = 4,
        Label = 5,
        Button = 6,
    }

    /// <summary>
    /// This is shared by all builder methods. It must be assigned before any of them run, which
    /// Create guarantees.
    /// </summary>
    static JudgeCommentConfirmDto Dto;
    /// <summary>
    /// Button clicks set this to true to close the popup. Create resets it so a flag left over from
    /// an earlier popup does not close the new one at once.
    /// </summary>
    static bool IsDestroy = false;

    #region Common
    public static void Create(JudgeCommentConfirmDto dto)
    {
        Dto = dto;
        IsDestroy = false;
        CreateCommentPopUpPanel().Create();
    }

    static LANNEZO.Core.IVFPanelBuilder CreateCommentPopUpPanel()
    {
        var panelBuilder = new LANNEZO.Core.VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreatePopupBaseBuilder());
        // The panel does not take a copy of the flag. It reads the current static value through
        // this lambda, so later button clicks reach it.
        panelBuilder.IsDestroy += () => IsDestroy;
        return panelBuilder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.NameAndDepth = Depth.PopupBase;
        builder.Animation = new PopupAnimation();
        builder.LocalPosition = new LANNEZO.Core.VFPosition(0, 11, 0);
        builder.Children.Add(CreateHeaderLogoBuilder());
        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateCloseButtonBuilder());
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateHeaderLogoBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        // Plan is treated as one-based. A Plan value of 1 reads index 0, so Plan must lie between
        // 1 and the list's count.
        builder.Texture = SessionManager.Judge.JudgeVotePlanList[(int)Dto.Plan - 1].ApproachHeaderPlate;
        builder.NameAndDepth = Depth.Logo;
        builder.LocalScale = new Vector2(0.84f, 0.84f);
        builder.LocalPosition = new LANNEZO.Core.VFPosition(0, 230, 0);
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.NameAndDepth = Depth.Button;
        builder.Position = new LANNEZO.Core.VFPosition(0, -352, 0);
        // This only raises the flag and sends nothing.
        builder.OnClick += () =>
        {
            IsDestroy = true;
        };
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateMask()
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.Position = new LANNEZO.Core.VFPosition(LANNEZO.Core.VFPositionType.Center);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        return builder;
    }
    #endregion

    static LANNEZO.Core.IVFGameObjectBuilder CreateCommentSendButtonBuilder()
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        // An update needs room for a second comment block. Every y position in that branch is 90
        // lower, here -105 becomes -195.
        if (Dto.OriginalPlanInfo == null)
        {
            //新規投稿の場合
            builder.LocalPosition = new LANNEZO.Core.VFPosition(20, -105, 0);
        }
        else
        {
            builder.LocalPosition = new LANNEZO.Core.VFPosition(20, -195, 0);
        }
        builder.LocalScale = new Vector2(0.8f, 0.8f);
        builder.Texture = JudgeCommentSendTexture.JudgeCommentSendButton;
        // The flag is set before the request starts, so the popup closes whatever the result.
        builder.OnClick += () =>
        {
            IsDestroy = true;
            var Dao = new CommentSendCompleteDao((result) =>
            {
                // When the request fails, no completion popup is shown.
                if (!result)
                {
                    // 通信が失敗した時の処理
                    return;
                }

                JudgeCommentSendFinishPopUpBuildHelper.Create();
            });
            Dao.Execute();
        };
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateCommentRewriteButtonBuilder()
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        // This uses the same 90-unit downward shift as the send button, with -185 becoming -275.
        if (Dto.OriginalPlanInfo == null)
        {
            //新規投稿の場合
            builder.LocalPosition = new LANNEZO.Core.VFPosition(0, -185, 0);
        }
        else
        {
            builder.LocalPosition = new LANNEZO.Core.VFPosition(0, -275, 0);
        }
        builder.Texture = JudgeCommentSendTexture.JudgeCommentRewriteButton;
        builder.OnClick += () =>
        {
            // The popup is replaced by the send popup, which is seeded with the new comment so the
            // user can edit it.
            IsDestroy = true;
            JudgeCommentSendPopUpBuildHelper.Create(Dto.UpdatePlanInfo);
        };
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = JudgeCommentSendTexture.CommentConfirmBackground;
        builder.Children.Add(CreateCommentSendButtonBuilder());
        builder.Children.Add(CreateCommentRewriteButtonBuilder());
        // In both branches the new comment sits at y 85 under its bar at 150. An update adds the
        // original comment at -50 under its own bar at 0, plus a white notice line above the black
        // confirmation text.
        if (Dto.OriginalPlanInfo == null)
        {
            builder.Children.Add(CreatBarBuilder(new LANNEZO.Core.VFPosition(0, 150, 0), JudgeCommentSendTexture.NewCommentBar));
            builder.Children.Add(CreateCommentBgBuilder(Dto.UpdatePlanInfo, 85));
            builder.Children.Add(CreateLabelBuilder(new LANNEZO.Core.VFPosition(0, 0, 0), Message.CommentSendConfirm, 16, Color.black));
        }
        else
        {
            builder.Children.Add(CreatBarBuilder(new LANNEZO.Core.VFPosition(0, 150, 0), JudgeCommentSendTexture.NewCommentBar));
            builder.Children.Add(CreateCommentBgBuilder(Dto.UpdatePlanInfo, 85));
            builder.Children.Add(CreatBarBuilder(new LANNEZO.Core.VFPosition(0, 0, 0), JudgeCommentSendTexture.BeforeCommentBar));
            builder.Children.Add(CreateCommentBgBuilder(Dto.OriginalPlanInfo, -50));
            builder.Children.Add(CreateLabelBuilder(new LANNEZO.Core.VFPosition(0, -110, 0), Message.CommentUpdateNotice, 14, Color.white));
            builder.Children.Add(CreateLabelBuilder(new LANNEZO.Core.VFPosition(0, -130, 0), Message.CommentUpdateConfirm, 16, Color.black));
        }
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateLabelBuilder(LANNEZO.Core.VFPosition position, LANNEZO.Core.IVFMessage message, int fontSize, Color color)
    {
        var builder = new LANNEZO.Core.VFLabelBuilder();
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = position;
        builder.Message = message;
        builder.FontColor = color;
        builder.MaxLine = 2;
        builder.Width = 240;
        builder.FontSize = fontSize;
        // The callback returns the same message object captured here, so it supplies no new text
        // on refresh.
        builder.UpdateText += () => message;
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreatBarBuilder(LANNEZO.Core.VFPosition position, LANNEZO.Core.IVFTexture texture)
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        // Bars share the Label depth rather than having their own.
        builder.NameAndDepth = Depth.Label;
        builder.LocalPosition = position;
        builder.Texture = texture;
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateCommentBgBuilder(CommentInfoDto comment, float posY)
    {
        var builder = new LANNEZO.Core.VFGameObjectBuilder();
        builder.Position = new LANNEZO.Core.VFPosition(0, posY, 0);
        builder.NameAndDepth = Depth.CommentBackground;
        // Only Good gets the good sprite; Bad and any other value fall back to the bad sprite. The
        // comment must not be null, because Type is read here.
        switch (comment.Type)
        {
            case CommentType.Good:
                builder.Sprite = JudgeCommentAtlas.GoodComment;
                break;
            case CommentType.Bad:
            default:
                builder.Sprite = JudgeCommentAtlas.BadComment;
                break;
        }
        builder.Width = 300;
        builder.Height = 88;
        builder.Children.Add(CreateCommentBodyLabelBuilder(comment.Body));
        builder.Children.Add(CreateProfileLabelBuilder(comment.Age, comment.Job));
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateCommentBodyLabelBuilder(LANNEZO.Core.IVFMessage body)
    {
        var builder = new LANNEZO.Core.VFLabelBuilder();
        builder.LocalPosition = new LANNEZO.Core.VFPosition(51, 7, 0);
        builder.NameAndDepth = Depth.Label;
        builder.Message = body;
        builder.FontSize = 15;
        builder.Height = 30;
        builder.Width = 180;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = StringUtil.HexToColor("#AEAEAE");
        // The shadow offset is set directly on the UILabel of the created object. Here it is 1.8
        // horizontally and 1 vertically.
        builder.AddSetting += (GameObject gameObject) =>
        {
            var component = gameObject.GetComponent<UILabel>();
            component.effectDistance = new Vector2(1.8f, 1);
        };
        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateProfileLabelBuilder(int age, string job)
    {
        var builder = new LANNEZO.Core.VFLabelBuilder();
        builder.LocalPosition = new LANNEZO.Core.VFPosition(45, -22, 0);
        builder.NameAndDepth = Depth.Label;
        builder.Message = new LANNEZO.Core.VFMessage(age + "歳　" + job);
        builder.FontSize = 12;
        builder.Height = 12;
        builder.Width = 200;
        builder.FontColor = Color.white;
        builder.Alignment = NGUIText.Alignment.Right;
        return builder;
    }
}
