/*
 * Builds the story start screen from two panels: a background panel holding a full-screen button,
 * and a control panel holding a label. The label shows the user's uid and the project version.
 * StoryId is filled only through the callback given to the Dao, and the button's click handler
 * reads it later. A click either starts that story straight away or, when downloaded data is out
 * of date and RegStep is below 226, stores the story in the session and shows a popup that leads
 * to the initial download scene. Init sets the tutorial-shown flag in prefs.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoStartScene : AbstractVFScene
{
    /// <summary>
    /// Written only by the Dao callback and read by the click handler, so a click before that
    /// callback runs passes the int default of 0.
    /// </summary>
    private int StoryId;

    enum Depth
    {
        Background = 0,
        Button = 1,
        Transfer = 2,
        Label = 3,
    }

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM14; } }

    /// <summary>
    /// A new Dao is created on each read; its first argument copies the story id it receives into
    /// StoryId.
    /// </summary>
    protected override IVFDao Dao { get { return new DoubtTwoTutorialTopDao(storyId => StoryId = storyId, null); } }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var list = new List<IVFPanelBuilder>();

            list.Add(CreateBackgroundPanel());
            list.Add(CreateControlPanel());

            return list;
        }
    }

    public override void Init()
    {
        DoubtTwoMyPagePrefs.IsTutorialShow = true;
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateBackgroundBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // The background is a button, so a tap anywhere on it runs OnClick; Hover and Pressed are
        // white, which leaves the texture's colour unchanged.
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = StartTexture.DoubtTwoReleaseBackground;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            long lastUpdate = DownloadPrefs.GetLastUpdate();

            // Both conditions are needed for the popup: with a local time of 100, a server time of
            // 120 and RegStep 100 it appears, but equal times or a RegStep of 226 or more fall
            // through to a direct start.
            if (lastUpdate < SessionManager.Download.LastUpdate && (int)SessionManager.UserStatus.RegStep < 226)
            {
                // Story id and next scene name go into the session before the popup, so they are
                // already set when the OK callback moves to the download scene.
                SessionManager.Story.StoryId = StoryId;
                SessionManager.Download.NextSceneName = Scene.Name.SelectStory.ToString();
                // 初回ダウンロード案内ポップ(特別版)
                PopupBuildHelper.CreateCommonOKPopup
                (
                    Message.InitDownloadPopup,
                    PopUpAtlas.ButtonPopupOK,
                    () =>
                    {
                        SessionManager.Download.IsInitDownload = true;
                        Scene.DoubtTwoInitDownload.Move();
                    },
                    PopUpAtlas.CommonMaskBackground
                );
            }
            else
            {
                // Starts the story with the id delivered through the Dao and skips the download
                // popup.
                StoryManager.SelectStoryStart(StoryId);
            }
        };

        return builder;
    }

    private IVFPanelBuilder CreateControlPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Control;
        builder.Children.Add(CreateLabelBuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateLabelBuilder()
    {
        var dlapUid = UserPrefs.DlapUid;
        var projectVersion = WebCgi.PROJECT_VERSION;

        var vf = new VFLabelBuilder();
        vf.NameAndDepth = Depth.Label;
        vf.Font = ResourceFont.MainFont;
        vf.FontSize = 16;
        vf.Width = 300;
        vf.FontColor = StringUtil.HexToColor("#8fbff0");
        // The text is the uid and the version joined by an underscore, so uid abc and version 3
        // show as abc_3.
        vf.Message = new VFMessage(dlapUid + "_" + projectVersion);
        vf.Alignment = NGUIText.Alignment.Left;
        vf.LocalPosition = new VFPosition(-85, -415, 0);

        return vf;
    }
}
