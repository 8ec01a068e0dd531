/*
 * Builds the start screen and decides where a tap on it leads. When the scene's data access object
 * reports back, its callback fills the shared panel list with a background panel, a control panel
 * and, for users without the submission flag, a policy popup when no policy version is stored or
 * the session's is newer. PanelList returns that same list. Init resends stored error logs and may
 * open the transfer-ID confirmation. Tapping the full-screen background follows the current
 * season's route, which either starts or prompts for a download with the next scene recorded in
 * the session, or moves straight to the scene chosen by GetNextSceneName.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;


public class StartScene : AbstractVFScene
{
    /// <summary>
    /// Filled only by the Dao callback and returned as is by PanelList, so panels come in the order
    /// added: background, control, then the optional policy popup.
    /// </summary>
    List<IVFPanelBuilder> PanelLists = new List<IVFPanelBuilder>();
    enum Depth
    {
        Background,
        Button,
        Transfer,
        DownloadButton,
        Label,

    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM14; }
    }

    protected override IVFDao Dao
    {
        get
        {
            return new TopDao(IsUnsupported =>
            {
                PanelLists.Add(CreateBackgroundPanel());
                PanelLists.Add(CreateControlPanel());
                // Users whose SubmissionFlag is set never get the policy popup from here.
                if (!SessionManager.UserStatus.SubmissionFlag)
                {
                    // With no stored version the popup always shows; otherwise only when
                    // TmpPolicyVersion is greater. For example, a stored "1.0" against a session
                    // value of 1.1 shows it, while 1.1 against 1.1 does not. float.Parse throws if
                    // the stored text is not a number.
                    if (string.IsNullOrEmpty(UserPrefs.PolicyVersion))
                    {
                        PanelLists.Add(PolicyPopupBuildHeler.CreatePanel());
                    }
                    else if (SessionManager.UserStatus.TmpPolicyVersion > float.Parse(UserPrefs.PolicyVersion))
                    {
                        PanelLists.Add(PolicyPopupBuildHeler.CreatePanel());
                    }
                }
            }, null);
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return PanelLists;
        }
    }

    public StartScene()
        : base()
    {
    }


    public override void Init()
    {
        // Without a stored policy version, Init skips both the error upload and the transfer-ID
        // check, so the float.Parse below never sees an empty string.
        if (string.IsNullOrEmpty(UserPrefs.PolicyVersion))
        {
            return;
        }

        VFJsonDictionary errorDic = ExternalFileDataUtil.ErrorLog;

        if (errorDic.Count > 0)
        {
            foreach (string key in errorDic.Keys)
            {
                // Copied so each callback captures its own key, because older C# compilers share
                // one foreach variable across iterations.
                string tmpKey = key;

                IVFDao dao = new ErrorSendDao(errorDic.GetString(key, string.Empty), result =>
                {
                    if (result)
                    {
                        Debug.Log("Send Error Success:" + result);
                        // Only a successful send removes the entry, and the whole dictionary is
                        // written back so the stored log drops it. Failed entries stay stored.
                        errorDic.Remove(tmpKey);
                        ExternalFileDataUtil.ErrorLog = errorDic;
                    }
                    else
                    {
                        Debug.LogError("Send Error Failed:" + result);
                    }
                }, (operation, retryCount, e) =>
                {
                    // This handler finishes the operation and logs, but does not remove the entry.
                    operation.Finish();
                    Debug.LogError(e.Message);
                });

                dao.Execute();
            }
        }

        // A newer session policy version, for example 2.0 against a stored 1.5, ends Init here
        // without the transfer-ID prompt.
        if (SessionManager.UserStatus.TmpPolicyVersion > float.Parse(UserPrefs.PolicyVersion))
        {
            return;
        }

        // Shown automatically only while IsTransferIdChecked is unset. The transfer button opens
        // the same popup at any time.
        if (!UserPrefs.IsTransferIdChecked)
        {
            HelpAndSettingBuildHelper.CreateConfirmTransferIdPopup();
        }

    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.Background;
        panel.Children.Add(CreateBackgroundBuilder());
        return panel;
    }


    /// <summary>
    /// The background itself is the start button: it keeps a white tint on hover and press, and a
    /// tap routes by season.
    /// </summary>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.Background;
        button.Texture = StartTexture.CommonBackground;
        button.Hover = Color.white;
        button.Pressed = Color.white;
        button.SE = ResourceSE.SE_01;
        button.OnClick += () =>
        {
            if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
            {
                DoubtTwoMoveScene();
            }
            else
            {
                DoubtOneMoveScene();
            }
        };
        return button;
    }

    /// <summary>
    /// With a stored last-update of 0, the user confirms a popup first, and only then is
    /// IsInitDownload set and the DoubtTwo initial-download scene opened.
    /// </summary>
    private void DoubtTwoMoveScene()
    {
        long lastUpdate = DownloadPrefs.GetLastUpdate();

        if (lastUpdate == 0)
        {
            SessionManager.Download.NextSceneName = GetNextSceneName();
            PopupBuildHelper.CreateCommonOKPopup(Message.InitDownloadPopup, PopUpAtlas.ButtonPopupOK, () =>
            {
                SessionManager.Download.IsInitDownload = true;
                Scene.DoubtTwoInitDownload.Move();
            }, PopUpAtlas.CommonMaskBackground);
        }
        else
        {
            // Past ConfirmationPeriod2 without the DoubtTwo download, or with a stored stamp older
            // than the session's (100 against 120), the second download starts. Equal or newer
            // stamps move on directly.
            if (SessionManager.UserStatus.RegStep > RegStep.ConfirmationPeriod2 && DownloadPrefs.IsDoubtTwoDownload == false)
            {
                SessionManager.Download.IsInitDownload = true;
                SessionManager.Download.NextSceneName = GetNextSceneName();
                SecondDownloadBuildHelper.DownloadInit();
            }
            else if (lastUpdate < SessionManager.Download.LastUpdate)
            {
                SessionManager.Download.IsInitDownload = true;
                SessionManager.Download.NextSceneName = GetNextSceneName();
                SecondDownloadBuildHelper.DownloadInit();
            }
            else
            {
                Scene.Move(GetNextSceneName());
            }
        }
    }

    /// <summary>
    /// While IsInitDelete is false, any nonzero stored stamp starts the second download
    /// unconditionally. Once it is true, the checks match DoubtTwoMoveScene, but a zero stamp leads
    /// to the general initial-download scene.
    /// </summary>
    private void DoubtOneMoveScene()
    {
        long lastUpdate = DownloadPrefs.GetLastUpdate();

        if (DownloadPrefs.IsInitDelete == false)
        {
            if (lastUpdate == 0)
            {
                SessionManager.Download.NextSceneName = GetNextSceneName();
                PopupBuildHelper.CreateCommonOKPopup(Message.InitDownloadPopup, PopUpAtlas.ButtonPopupOK, () =>
                {
                    SessionManager.Download.IsInitDownload = true;
                    Scene.InitDownload.Move();
                }, PopUpAtlas.CommonMaskBackground);
            }
            else
            {
                SessionManager.Download.IsInitDownload = true;
                SessionManager.Download.NextSceneName = GetNextSceneName();
                SecondDownloadBuildHelper.DownloadInit();
            }
        }
        else
        {
            if (lastUpdate == 0)
            {
                SessionManager.Download.NextSceneName = GetNextSceneName();
                PopupBuildHelper.CreateCommonOKPopup(Message.InitDownloadPopup, PopUpAtlas.ButtonPopupOK, () =>
                {
                    SessionManager.Download.IsInitDownload = true;
                    Scene.InitDownload.Move();
                }, PopUpAtlas.CommonMaskBackground);
            }
            else
            {
                if (SessionManager.UserStatus.RegStep > RegStep.ConfirmationPeriod2 && DownloadPrefs.IsDoubtTwoDownload == false)
                {
                    SessionManager.Download.IsInitDownload = true;
                    SessionManager.Download.NextSceneName = GetNextSceneName();
                    SecondDownloadBuildHelper.DownloadInit();
                }
                else if (lastUpdate < SessionManager.Download.LastUpdate)
                {
                    SessionManager.Download.IsInitDownload = true;
                    SessionManager.Download.NextSceneName = GetNextSceneName();
                    SecondDownloadBuildHelper.DownloadInit();
                }
                else
                {
                    Scene.Move(GetNextSceneName());
                }
            }
        }
    }

    /// <summary>
    /// The checks run in order over RegStep comparisons. A DoubtTwo user past ConfirmationPeriod2
    /// goes to the DoubtTwo my page. Otherwise a step before NameSetup goes to name setting, a step
    /// before ConfirmationPeriod goes to the start story, and anything else goes to MyPage.
    /// </summary>
    private string GetNextSceneName()
    {
        if (SessionManager.UserStatus.RegStep > RegStep.ConfirmationPeriod2 && SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            return Scene.Name.DoubtTwoMypage.ToString();
        }

        if (SessionManager.UserStatus.RegStep < RegStep.NameSetup)
        {
            return Scene.Name.NameSetting.ToString();
        }

        if (SessionManager.UserStatus.RegStep < RegStep.ConfirmationPeriod)
        {
            return Scene.Name.StartStory.ToString();
        }

        return Scene.Name.MyPage.ToString();
    }

    private IVFPanelBuilder CreateControlPanel()
    {
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.Control;
        panel.Children.Add(CreateTransferButtonBuilder());
        panel.Children.Add(CreateDownloadButtonBuilder());
        panel.Children.Add(CreateLabelBuilder());
        return panel;
    }

    /// <summary>
    /// Sits at x 202, on the same row as the download button at x 126.
    /// </summary>
    private IVFGameObjectBuilder CreateTransferButtonBuilder()
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.Transfer;
        button.Texture = StartTexture.Transfer;
        button.LocalPosition = new VFPosition(202f, -388f, 0);
        button.SE = ResourceSE.SE_01;
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.OnClick += () =>
        {
            HelpAndSettingBuildHelper.CreateConfirmTransferIdPopup();
        };
        return button;
    }

    private IVFGameObjectBuilder CreateDownloadButtonBuilder()
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.DownloadButton;
        button.Texture = StartTexture.ReDownload;
        button.LocalPosition = new VFPosition(126f, -388f, 0);
        button.SE = ResourceSE.SE_01;
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.OnClick += () =>
        {
            DownloadConfirmPopupBuildHelper.Create();
        };
        return button;
    }

    /// <summary>
    /// Joins the stored DlapUid and project version with an underscore: uid 42 and version 3 give
    /// "42_3". The label sits left-aligned just below the buttons.
    /// </summary>
    private IVFGameObjectBuilder CreateLabelBuilder()
    {
        var dlapUid = UserPrefs.DlapUid;
        var projectVersion = WebCgi.PROJECT_VERSION;

        var label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 16;
        label.Width = 300;
        label.FontColor = SiteSettings.SiteColorMain;
        label.Message = new VFMessage(dlapUid + "_" + projectVersion);
        label.Alignment = NGUIText.Alignment.Left;
        label.LocalPosition = new VFPosition(-85f, -415f, 0);
        return label;
    }

}
