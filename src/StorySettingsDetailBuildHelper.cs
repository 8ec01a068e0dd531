/*
 * Builds the story's quick-settings popup, with on/off button pairs for vibration, BGM and SE, a
 * charm sprite and a close button, as a tree of builders: panel, full-screen mask, background,
 * then the buttons. Each toggle writes a UserPrefs flag and passes the new value to
 * StoryManager.StoryDelegateDto. Each button pair keeps its sprites and enabled state in line with
 * that flag through closures. The static IsDestroy flag is the only state shared across the tree.
 * Create clears it, the close button sets it, the panel reads it through a delegate, and
 * AfterDestroy clears it again.
 */
using UnityEngine;
using LANNEZO.Core;

public class StorySettingsDetailBuildHelper
{
    /// <summary>
    /// かんたん設定ポップアップのレイヤー
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Members are numbered from 0 in declaration order, so Mask is 0 and CloseButton is 9.
        /// Inserting or reordering a member renumbers every later one and changes the NameAndDepth
        /// each builder passes on.
        /// </summary>
        Mask = 0,                   // マスク
        Background,                 // 背景
        Charm,                      // お守り
        VibrationOnButton,          // 震動ボタンON（Traditional Chinese Version only）
        VibrationOffButton,         // 震動ボタンOFF（Traditional Chinese Version only）
        BgmOnButton,                // BGMボタンON
        BgmOffButton,               // BGMボタンOFF
        SeOnButton,                 // SEボタンON
        SeOffButton,                // SEボタンOFF
        CloseButton,                // 閉じるボタン
    }

    /// <summary>
    /// The lambdas given to the panel read and write this property live rather than capturing a
    /// copy. Because it is static, every popup built by this class shares the one flag.
    /// </summary>
    private static bool IsDestroy { get; set; }

    /// <summary>
    /// ポップアップを作成.
    /// </summary>
    public static void Create()
    {
        // Reset before building so that a flag left true earlier does not make the new panel's
        // IsDestroy delegate report true straight away.
        IsDestroy = false;
        StorySettingsDetailBuildHelper.CreateStorySettingsDetailPanel().Create();
    }

    /// <summary>
    /// かんたん設定PANEL(small)を作成.
    /// </summary>
    private static IVFPanelBuilder CreateStorySettingsDetailPanel()
    {
        // The panel's only child is the mask, and everything else hangs below it. IsDestroy and
        // AfterDestroy wire the panel to the static flag.
        var vfPanelBuilder = new VFPanelBuilder(null)
                             {
                                 NameAndDepth = PanelDepth.StorySettingsItem,
                                 Children	  = { CreateStorySettingsDetailMaskBuilder() },
            IsDestroy = () => IsDestroy,
                                 AfterDestroy = () => IsDestroy = false
                             };
        return vfPanelBuilder;
    }

    /// <summary>
    /// かんたん設定を開く全体のマスク.
    /// </summary>
    private static IVFGameObjectBuilder CreateStorySettingsDetailMaskBuilder()
    {
        var vfGameObjectBuilder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = (int)ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom, //ポップアップを表示するとCommonFooterがマスクされないように高さを指定する
            Width = ScreenUtil.MaskWidth,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Children = { CreateStorySettingsDetailBackgroundBuilder() }
        };
        return vfGameObjectBuilder;
    }


    /// <summary>
    /// かんたん設定の設定ポップアップ.
    /// </summary>
    private static IVFGameObjectBuilder CreateStorySettingsDetailBackgroundBuilder()
    {
        // Child order here does not follow Depth order. Charm is listed seventh but has depth 2,
        // so the list order and the depth values are separate.
        var builder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Background,
            Sprite = StorySettingsAtlas.DetailBackground,
            Position = new VFPosition(-0.5f, 30.5f),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateVibrationOnButtonBuilder(),
                CreateVibrationOffButtonBuilder(),
                CreateBgmOnButtonBuilder(),
                CreateBgmOffButtonBuilder(),
                CreateSeOnButtonBuilder(),
                CreateSeOffButtonBuilder(),
                CreateCharmBuilder(),
                CreateCloseButtonBuilder()
            }
        };
        return builder;
    }

    /// <summary>
    /// 震動ボタンON（Traditional Chinese Version only）.
    /// </summary>
    private static IVFGameObjectBuilder CreateVibrationOnButtonBuilder()
    {
        // This snapshot sets the initial sprite and is captured by UpdateSprite, which updates it
        // in place. It is not re-read from UserPrefs until the flag is seen to differ.
        var isVibrationOn = UserPrefs.VibrationFlag;
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.VibrationOnButton,
            Sprite = isVibrationOn ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, 131),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // The pref is written first, so the value passed to SetVibrationSetting is the one
                // just stored. IsEnabled allows this button only while the flag is false, so at
                // any time only one button of the pair is enabled.
                UserPrefs.VibrationFlag = true;
                StoryManager.StoryDelegateDto.SetVibrationSetting(UserPrefs.VibrationFlag);
            },
            IsEnabled = () => !UserPrefs.VibrationFlag,
            UpdateSprite = () =>
            {
                // Returns null while nothing has changed; otherwise it stores the new flag and
                // returns the matching sprite. For example, if the popup opens with the flag true,
                // this button shows ValidOnButton. After tapping Off the flag is false, so the
                // next call stores false and returns InvalidOnButton, and later calls return null.
                if (isVibrationOn == UserPrefs.VibrationFlag)
                {
                    return null;
                }
                isVibrationOn = UserPrefs.VibrationFlag;
                return isVibrationOn ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton;
            },
            Disabled = Color.white
        };
        return vfButtonBuilder;
    }

    /// <summary>
    /// 震動ボタンOFF（Traditional Chinese Version only）.
    /// </summary>
    private static IVFGameObjectBuilder CreateVibrationOffButtonBuilder()
    {
        // This is the same pattern as the On button, with the sprite choice inverted:
        // InvalidOffButton while vibration is on and ValidOffButton while it is off. The snapshot
        // here is separate from the On button's copy.
        var isVibrationOn = UserPrefs.VibrationFlag;
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.VibrationOffButton,
            Sprite = isVibrationOn ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton,
            Position = new VFPosition(58f, 131),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // Writes false first, then forwards the stored value. IsEnabled allows this tap
                // only while the flag is true.
                UserPrefs.VibrationFlag = false;
                StoryManager.StoryDelegateDto.SetVibrationSetting(UserPrefs.VibrationFlag);
            },
            IsEnabled = () => UserPrefs.VibrationFlag,
            UpdateSprite = () =>
            {
                if (isVibrationOn == UserPrefs.VibrationFlag)
                {
                    return null;
                }
                isVibrationOn = UserPrefs.VibrationFlag;
                return isVibrationOn ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton;
            },
            Disabled = Color.white
        };
        return vfButtonBuilder;
    }
    
    /// <summary>
    /// BGM ONボタン.
    /// </summary>
    private static IVFGameObjectBuilder CreateBgmOnButtonBuilder()
    {
        // BGM On uses the same pattern as vibration On, driven by UserPrefs.BgmFlag, and sits at y
        // 22 instead of 131.
        var isBgmOn = UserPrefs.BgmFlag;
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.BgmOnButton,
            Sprite = isBgmOn ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, 22),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.BgmFlag = true;
                StoryManager.StoryDelegateDto.SetBgmSetting(UserPrefs.BgmFlag);
            },
            IsEnabled = () => !UserPrefs.BgmFlag,
            UpdateSprite = () =>
            {
                // The BGM On button keeps its own copy of isBgmOn, so the two BGM buttons each
                // notice the change independently.
                if (isBgmOn == UserPrefs.BgmFlag)
                {
                    return null;
                }
                isBgmOn = UserPrefs.BgmFlag;
                return isBgmOn ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton;
            },
            Disabled = Color.white
        };
        return vfButtonBuilder;
    }

    /// <summary>
    /// BGM OFFボタン.
    /// </summary>
    private static IVFGameObjectBuilder CreateBgmOffButtonBuilder()
    {
        // BGM Off mirrors BGM On: its sprite is inverted and it is enabled only while BgmFlag is
        // true.
        var isBgmOn = UserPrefs.BgmFlag;
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.BgmOffButton,
            Sprite = isBgmOn ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton,
            Position = new VFPosition(58f, 22),
            SE = ResourceSE.SE_01,
            OnClick = () =>
                      {
                          UserPrefs.BgmFlag = false;
                          StoryManager.StoryDelegateDto.SetBgmSetting(UserPrefs.BgmFlag);
                      },
            IsEnabled = () => UserPrefs.BgmFlag,
            UpdateSprite = () =>
            {
                if (isBgmOn == UserPrefs.BgmFlag)
                {
                    return null;
                }
                isBgmOn = UserPrefs.BgmFlag;
                return isBgmOn ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton;
            },
            Disabled = Color.white
        };
        return vfButtonBuilder;
    }
    
    /// <summary>
    /// SE ONボタン.
    /// </summary>
    private static IVFGameObjectBuilder CreateSeOnButtonBuilder()
    {
        // SE On uses the same pattern with UserPrefs.SeFlag and SetSeSetting, placed at y −91.
        var isSeOn = UserPrefs.SeFlag;
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.SeOnButton,
            Sprite = isSeOn ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, -91f),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.SeFlag = true;
                StoryManager.StoryDelegateDto.SetSeSetting(UserPrefs.SeFlag);
            },
            IsEnabled = () => !UserPrefs.SeFlag,
            UpdateSprite = () =>
            {
                if (isSeOn == UserPrefs.SeFlag)
                {
                    return null;
                }
                isSeOn = UserPrefs.SeFlag;
                return isSeOn ? StorySettingsAtlas.ValidOnButton : StorySettingsAtlas.InvalidOnButton;
            },
            Disabled = Color.white
        };
        return vfButtonBuilder;
    }

    /// <summary>
    /// SE OFFボタン.
    /// </summary>
    private static IVFGameObjectBuilder CreateSeOffButtonBuilder()
    {
        // SE Off is enabled only while SeFlag is true and shows ValidOffButton when SE is off.
        var isSeOn = UserPrefs.SeFlag;
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.SeOffButton,
            Sprite = isSeOn ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton,
            Position = new VFPosition(58f, -91f),
            SE = ResourceSE.SE_01,
            OnClick = () =>
                      {
                          UserPrefs.SeFlag = false;
                          StoryManager.StoryDelegateDto.SetSeSetting(UserPrefs.SeFlag);
                      },
            IsEnabled = () => UserPrefs.SeFlag,
            UpdateSprite = () =>
            {
                if (isSeOn == UserPrefs.SeFlag)
                {
                    return null;
                }
                isSeOn = UserPrefs.SeFlag;
                return isSeOn ? StorySettingsAtlas.InvalidOffButton : StorySettingsAtlas.ValidOffButton;
            },
            Disabled = Color.white
        };
        return vfButtonBuilder;
    }

    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        // The constructor callback receives the created GameObject and sets its UIWidget pivot to
        // Top.
        var vfGameObjectBuilder = new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
            Position = new VFPosition(147.5f, 238),
            Animation = new CharmRightAnimation()
        };
        return vfGameObjectBuilder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var vfButtonBuilder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5.5f, -252),
            SE = ResourceSE.SE_02,
            OnClick = () =>
            {
                // Only raises the shared flag; the panel's IsDestroy delegate reports it, and
                // AfterDestroy lowers it again. Unlike the toggles, this button uses SE_02.
                IsDestroy = true;
            }
        };
        return vfButtonBuilder;
    }
}
