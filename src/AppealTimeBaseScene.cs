/*
 * Sets up the appeal-time scene with BGM08, the banner data sources, and the header, footer, mask
 * and banner panels. In Init, it either starts the opening animation or builds the top screen,
 * depending on SessionManager.AppealTime.IsStartAnimation. When that flag is set, the panel list
 * is returned as null and a coroutine creates the same panels three seconds later. A display-sized
 * mask object is shown or hidden by scale according to MaskValidFlag, which Init clears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class AppealTimeBaseScene : AbstractVFScene
{
    private enum Depth
    {
        Mask
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Stays null while FeverStartFlag is set, so no footer banner DAO list is returned
            // during fever.
            IList<IVFDao> daoList = null;

            if (!SessionManager.AppealTime.FeverStartFlag)
            {
                daoList = BannerBuildHelper.GetDaoList(AddDaoList, new[] { BannerType.FooterAndroid });
            }

            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM08;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new List<IVFPanelBuilder>();

            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            panelList.Add(CreateMaskPanel());

            if (!SessionManager.AppealTime.FeverStartFlag)
            {
                panelList.Add(BannerBuildHelper.CreateBannerPanel(new[] { BannerType.FooterAndroid }));
            }

            // もし、途中からの開始の場合、Panelを後描画にする為、Coroutineを呼び出すようにする
            if (SessionManager.AppealTime.IsStartAnimation)
            {
                // 開始演出を行わずに、ボタン押下を行った場合再度実行されてしまうので、Falseにする
                SessionManager.AppealTime.IsStartAnimation = false;
                VFSceneManager.SceneController.StartCoroutine(CreatePanelList(panelList));
                // Returning null hands no panels to the base scene, because CreatePanelList builds
                // them itself after its delay.
                return null;
            }

            return panelList;
        }
    }

    public override void Init()
    {
        AppealTimeHelper.IsTop = false;
        SessionManager.AppealTime.MaskValidFlag = false;

        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }

        if (SessionManager.AppealTime.IsStartAnimation)
        {
            AppealTimeAnimationBuildHelper.LoadAndStartInitialAnimation();
        }
        else
        {
            AppealTimeTopBuildHelper.Create();
        }
    }

    /// <summary>
    /// マスクパネルを生成
    /// </summary>
    /// <returns>パネルのビルダー</returns>
    private IVFPanelBuilder CreateMaskPanel()
    {
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AppealTimeTotalMask
        };

        builder.Children.Add(CreateMaskBuilder());

        return builder;
    }

    // マスクゲームオブジェクトを生成
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Starts at zero scale, so the mask stays hidden until MaskValidFlag becomes true.
        var scale = Vector3.zero;

        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            LocalScale = scale,
            LocalPosition = new VFPosition(VFPositionType.Center, (UISpriteData)null, 0),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth
        };

        // Recomputes the scale from MaskValidFlag on each call: true gives (1,1,1) and false gives
        // zero. It also writes the result back into the captured local.
        builder.UpdateScale += () =>
        {
            if (SessionManager.AppealTime.MaskValidFlag == true)
            {
                scale = Vector3.one;
            }
            else
            {
                scale = Vector3.zero;
            }
            return scale;
        };

        return builder;
    }

    private IEnumerator CreatePanelList(IList<IVFPanelBuilder> panelList)
    {
        // After 3.0 s, the panels are created in list order: header, footer, mask, then the banner
        // if present.
        yield return new WaitForSeconds(3.0f);

        // バックグラウンドでパネルを描画する
        foreach (var panel in panelList)
        {
            panel.Create();
        }
    }
}
