/*
 * Shows the popup that reports a finished comment send. Create builds two labels, a main message
 * and a notice below it. It then hands them to the shared OK-popup helper along with the OK button
 * sprite and the common mask. The confirmation popup calls this only after a successful send
 * request.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// コメント送信完了を表示するポップアップ
/// </summary>
public class JudgeCommentSendFinishPopUpBuildHelper
{
    private enum Depth
    {
        Background = 0,
        Label = 1,
    }

    public JudgeCommentSendFinishPopUpBuildHelper()
    {
    }

    public static void Create()
    {
        IList<LANNEZO.Core.IVFGameObjectBuilder> children = new List<LANNEZO.Core.IVFGameObjectBuilder>();
        children.Add(CreateCommentSendFinishlabelBuilder());
        children.Add(CreateCommentSendFinishNoticelabelBuilder());

        // The third argument is passed as null, and the mask sprite is the same one the
        // confirmation popup uses.
        PopupBuildHelper.CreateCommonOKPopup(children, PopUpAtlas.ButtonPopupOK, null, PopUpAtlas.CommonMaskBackground);
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateCommentSendFinishlabelBuilder()
    {
        var labelBuilder = new LANNEZO.Core.VFLabelBuilder();
        labelBuilder.Message = Message.CommentSendFinish;
        labelBuilder.NameAndDepth = Depth.Label;
        // Depth is set explicitly to 2 after NameAndDepth has been assigned, and the notice label
        // does the same.
        labelBuilder.Depth = 2;
        labelBuilder.FontSize = 20;
        labelBuilder.Width = 200;
        labelBuilder.Height = 40;
        labelBuilder.FontColor = SiteSettings.SiteColorMain;
        // The heading sits at y 53, above the notice at y 2, and uses the site's main color. The
        // notice has no color set here.
        labelBuilder.LocalPosition = new LANNEZO.Core.VFPosition(0, 53, 0);
        return labelBuilder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateCommentSendFinishNoticelabelBuilder()
    {
        var labelBuilder = new LANNEZO.Core.VFLabelBuilder();
        labelBuilder.Message = Message.CommentSendFinishNotice;
        labelBuilder.NameAndDepth = Depth.Label;
        labelBuilder.Depth = 2;
        labelBuilder.FontSize = 15;
        labelBuilder.Width = 250;
        labelBuilder.Height = 30;
        labelBuilder.LocalPosition = new LANNEZO.Core.VFPosition(0, 2, 0);
        return labelBuilder;
    }
}
