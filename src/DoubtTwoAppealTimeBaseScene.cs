/*
 * Base scene for appeal time, holding the header, the footer, a full-screen touch mask and, unless
 * fever has started, a footer banner with its DAOs. Init chooses between the initial animation
 * sequence and the top screen. When IsStartAnimation is set, PanelList clears it, returns null,
 * and builds the panels itself after 3 s. The mask appears or vanishes through its scale, driven
 * by MaskValidFlag.
 */
using LANNEZO.Core;
using System.Collections;
using System.Collections.Generic;

public class DoubtTwoAppealTimeBaseScene : AbstractVFScene
{
    private enum Depth
    {
        Mask,
    }

    public DoubtTwoAppealTimeBaseScene()
        : base()
    {
    }

    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Stays null when FeverStartFlag is set, so no banner DAOs are requested.
            IList<IVFDao> result = null;
            if (!SessionManager.DoubtTwoAppealTime.FeverStartFlag)
            {
                result = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.FooterAndroid);
            }
            
            return result;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.D2BGM08;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var result = new List<IVFPanelBuilder> ();
            result.Add (HeaderBuildHelper.CreateCommonHeaderPanel ());
            result.Add (FooterBuildHelper.CreateFooterPanel (FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
            result.Add (CreateMaskPanel ());

            if (!SessionManager.DoubtTwoAppealTime.FeverStartFlag)
            {
                // Create on Footer
                result.Add(BannerBuildHelper.CreateBannerPanel(BannerType.FooterAndroid));
            }

            // Init branches on the same flag and does not clear it, so it sees true only if it
            // runs before this getter.
            if (SessionManager.DoubtTwoAppealTime.IsStartAnimation)
            {
                SessionManager.DoubtTwoAppealTime.IsStartAnimation = false;
                // StartAnimationだった時には3秒遅らせてパネルを作る
                VFSceneManager.SceneController.StartCoroutine (CreatePanelList (result));
                return null;
            }
            
            return result;
        }
    }

    public override void Init()
    {
        DoubtTwoAppealTimeHelper.IsTop = false;

        // タッチ制御用マスクを無効化
        SessionManager.DoubtTwoAppealTime.MaskValidFlag = false;

        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }

        if(SessionManager.DoubtTwoAppealTime.IsStartAnimation)
        {
            DoubtTwoAppealTimeAnimationBuildHelper.LoadAndStartInitialAnimation();
        }
        else
        {
            DoubtTwoAppealTimeTopBuildHelper.Create();
        }
    }

    private IVFPanelBuilder CreateMaskPanel()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AppealTimeTotalMask,
            Children = {
                CreateMaskBuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Captured by the UpdateScale lambda. It starts at zero, so the mask is invisible until
        // MaskValidFlag becomes true; then it scales to one and covers the full display size.
        UnityEngine.Vector3 scale = UnityEngine.Vector3.zero;

        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            LocalScale = scale,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            UpdateScale = () => {

                if(SessionManager.DoubtTwoAppealTime.MaskValidFlag)
                {
                    scale = UnityEngine.Vector3.one;
                }
                else
                {
                    scale = UnityEngine.Vector3.zero;
                }

                return scale;
            },
        };
    }

    private IEnumerator CreatePanelList(IList<IVFPanelBuilder> panelList)
    {
        // Waits 3 s, then creates the panels in list order: header, footer, mask, then the banner
        // if one was added.
        yield return new UnityEngine.WaitForSeconds(3.0f);

        foreach (IVFPanelBuilder panel in panelList)
        {
            panel.Create ();
        }
    }
}
