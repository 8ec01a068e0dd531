/*
 * Builds the part-select panel inside the status popup, where the player chooses between the two
 * story parts and then switches to the chosen one. Create records the playing season and attaches
 * a panel whose background holds a fading thumbnail, two part buttons and two overlapping play
 * buttons. AddSetting callbacks store each created UITexture in a static field. The part-button
 * click handlers use those fields to swap textures, restart the thumbnail fade and show either the
 * Off or the On play button. The On button's click runs SwitchSeasonDao and, on success, moves to
 * the my-page scene for the chosen part.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DoubtTwoStatusPopupPlayDoubtSelectBuildHelper
{
    public static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;
    /// <summary>
    /// Setting this true makes the panel's IsDestroy check pass; AfterDestroy sets it back to
    /// false.
    /// </summary>
    public static bool IsPlayDoubtSelectDestroy;
    /// <summary>
    /// Component handles filled by AddSetting callbacks when the objects are created. The click and
    /// Update handlers dereference them, so the objects must exist before any click or update runs.
    /// </summary>
    private static UITexture PlayDoubtThumnail;
    private static UITexture Doubt1Button;
    private static UITexture Doubt2Button;
    private static UITexture PlaySelectDoubtOffButton;
    private static UITexture PlaySelectDoubtOnButton;

    /// <summary>
    /// Drive the thumbnail fade-in. While the flag is true, each Update adds 0.1 to the alpha, so a
    /// fade from 0 takes about ten Update calls before the flag clears.
    /// </summary>
    private static bool ThumnailAppearAnimeFlag = true;
    private static float ThumnailAlpha;
    /// <summary>
    /// Part the play button will switch to. It starts as the playing season and is overwritten by
    /// either part button.
    /// </summary>
    private static SeasonId SelectDoubtSeason;

    enum Depth
    {
        Background,
        PlayDoubtThumnail,
        PlaySelectDoubtButton,
        DoubtButton,
        Doubt2Button,
        NowPlayLabel,
        SelectPlate,
        NowPlayFrame,
    }

    #region Create

    public static void Create()
    {
        // Without a part-button click, the play button acts on the season already playing.
        SelectDoubtSeason = SessionManager.Story.PlayingSeason;
        IsPlayDoubtSelectDestroy = false;

        CreatePanel().Create(DoubtTwoStatusPopupBuildHelper.PopupBasePanelGameObject);
    }

    private static IVFPanelBuilder CreatePanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StatusPopupScrollView;
        builder.LocalPosition = new VFPosition(0, -13f, 0);
        builder.Children.Add(CreateBackgroundBuilder());
        // The panel is removed either on this helper's own flag or when the parent popup's mask
        // panel is destroyed.
        builder.IsDestroy += (() => IsPlayDoubtSelectDestroy || DoubtTwoStatusPopupBuildHelper.IsPopupMaskPanelDestroy);
        builder.AfterDestroy += (() => IsPlayDoubtSelectDestroy = false);
        return builder;
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = DoubtTwoStatusPopupTexture.BgPopUpSelectPlayDoubt;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.HasBoxCollider = false;
        builder.Children.Add(CreatePlayDoubtThumnailBuilder());
        // The playing part's button starts with its GlaySelectOn texture and the other part's with
        // PinkSelectOff. Each button is paired with the thumbnail its click will show.
        if (DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying)
        {
            builder.Children.Add(CreateDoubt1ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt1ButtonGlaySelectOn, DoubtTwoStatusPopupTexture.Doubt1ThumnailNowPlay));
            builder.Children.Add(CreateDoubt2ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt2ButtonPinkSelectOff, DoubtTwoStatusPopupTexture.Doubt2ThumnailPlayConfirm));
        }
        else
        {
            builder.Children.Add(CreateDoubt1ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt1ButtonPinkSelectOff, DoubtTwoStatusPopupTexture.Doubt1ThumnailPlayConfirm));
            builder.Children.Add(CreateDoubt2ButtonBuilder(DoubtTwoStatusPopupTexture.Doubt2ButtonGlaySelectOn, DoubtTwoStatusPopupTexture.Doubt2ThumnailNowPlay));
        }
        // Off and On share position (0, -267). On starts at alpha 0, and the part-button clicks
        // flip the two alphas, so only one of them is visible at a time.
        builder.Children.Add(CreatePlaySelectDoubtOffButtonBuilder());
        builder.Children.Add(CreatePlaySelectDoubtOnButtonBuilder());
        return builder;
    }

    private static IVFGameObjectBuilder CreatePlayDoubtThumnailBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.PlayDoubtThumnail;
        // Starts on the playing part's thumbnail, matching the initial SelectDoubtSeason.
        if (DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying)
        {
            builder.Texture = DoubtTwoStatusPopupTexture.Doubt1ThumnailNowPlay;
        }
        else
        {
            builder.Texture = DoubtTwoStatusPopupTexture.Doubt2ThumnailNowPlay;
        }
        builder.LocalPosition = new VFPosition(0, 92, 0);
        builder.HasBoxCollider = false;
        builder.AddSetting += gameObject => PlayDoubtThumnail = gameObject.GetComponent<UITexture>();
        builder.Update += () =>
        {
            if (ThumnailAppearAnimeFlag)
            {
                ThumnailAlpha += 0.1f;
                PlayDoubtThumnail.alpha = ThumnailAlpha;
                if (ThumnailAlpha >= 1f)
                {
                    ThumnailAppearAnimeFlag = false;
                }
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateDoubt1ButtonBuilder(IVFTexture buttonTexture, IVFTexture thumnailTexture)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.DoubtButton;
        builder.Hover = new Color?(Color.white);
        builder.Texture = buttonTexture;
        builder.LocalPosition = new VFPosition(-71, -119, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => Doubt1Button = gameObject.GetComponent<UITexture>();
        // Choosing part 1 while part 1 is playing restores the initial textures and shows the Off
        // play button. Otherwise part 1 is highlighted and the On play button shows. Example: with
        // part 2 playing, a click on part 1 sets Doubt1ButtonPinkSelectOn and
        // Doubt2ButtonGlaySelectOff, with On at alpha 1 and Off at 0.
        builder.OnClick += () =>
        {
            SelectDoubtSeason = SeasonId.DoubtPart;
            var PlayDoubtThumnailTexture = PlayDoubtThumnail.GetComponent<UITexture>();
            PlayDoubtThumnailTexture.mainTexture = thumnailTexture.GetTexture();
            // Resetting the alpha and the flag replays the fade for the new thumbnail from fully
            // transparent.
            ThumnailAlpha = 0;
            ThumnailAppearAnimeFlag = true;
            var PlayDoubt1ButtonTexture = Doubt1Button.GetComponent<UITexture>();
            var PlayDoubt2ButtonTexture = Doubt2Button.GetComponent<UITexture>();
            if (DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying)
            {
                PlayDoubt1ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonGlaySelectOn.GetTexture();
                PlayDoubt2ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonPinkSelectOff.GetTexture();
                PlaySelectDoubtOffButton.alpha = 1;
                PlaySelectDoubtOnButton.alpha = 0;
            }
            else
            {
                PlayDoubt1ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonPinkSelectOn.GetTexture();
                PlayDoubt2ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonGlaySelectOff.GetTexture();
                PlaySelectDoubtOffButton.alpha = 0;
                PlaySelectDoubtOnButton.alpha = 1;
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateDoubt2ButtonBuilder(IVFTexture buttonTexture, IVFTexture thumnailTexture)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.DoubtButton;
        builder.Hover = new Color?(Color.white);
        builder.Texture = buttonTexture;
        builder.LocalPosition = new VFPosition(69, -119, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject => Doubt2Button = gameObject.GetComponent<UITexture>();
        // Mirror of part 1. Selecting part 2 while part 1 plays shows the On play button.
        // Selecting it while part 2 plays restores the initial textures and the Off button.
        builder.OnClick += () =>
        {
            SelectDoubtSeason = SeasonId.DoubtTwo;
            var PlayDoubtThumnailTexture = PlayDoubtThumnail.GetComponent<UITexture>();
            PlayDoubtThumnailTexture.mainTexture = thumnailTexture.GetTexture();
            var PlayDoubt1ButtonTexture = Doubt1Button.GetComponent<UITexture>();
            var PlayDoubt2ButtonTexture = Doubt2Button.GetComponent<UITexture>();
            ThumnailAlpha = 0;
            ThumnailAppearAnimeFlag = true;
            if (DoubtTwoStatusPopupBuildHelper.IsDoubtOnePlaying)
            {
                PlayDoubt1ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonGlaySelectOff.GetTexture();
                PlayDoubt2ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonPinkSelectOn.GetTexture();
                PlaySelectDoubtOffButton.alpha = 0;
                PlaySelectDoubtOnButton.alpha = 1;
            }
            else
            {
                PlayDoubt1ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt1ButtonPinkSelectOff.GetTexture();
                PlayDoubt2ButtonTexture.mainTexture = DoubtTwoStatusPopupTexture.Doubt2ButtonGlaySelectOn.GetTexture();
                PlaySelectDoubtOffButton.alpha = 1;
                PlaySelectDoubtOnButton.alpha = 0;
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreatePlaySelectDoubtOffButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.PlaySelectDoubtButton;
        builder.Texture = DoubtTwoStatusPopupTexture.PlayDoubtButtonOff;
        builder.LocalPosition = new VFPosition(0, -267, 0);
        // Without a collider this button takes no clicks. It only shows that the selected part is
        // the one already playing.
        builder.HasBoxCollider = false;
        builder.AddSetting += gameObject => PlaySelectDoubtOffButton = gameObject.GetComponent<UITexture>();
        return builder;
    }
    private static IVFGameObjectBuilder CreatePlaySelectDoubtOnButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.PlaySelectDoubtButton;
        builder.Texture = DoubtTwoStatusPopupTexture.PlayDoubtButtonOn;
        builder.LocalPosition = new VFPosition(0, -267, 0);
        builder.SE = ResourceSE.SE_05;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
            PlaySelectDoubtOnButton = gameObject.GetComponent<UITexture>();
            // Hidden at creation, since SelectDoubtSeason starts as the playing part.
            PlaySelectDoubtOnButton.alpha = 0;
        };
        builder.OnClick += () =>
        {
            // Both prefs are reset before the season switch, whatever its result.
            StorySnsPrefs.ResetPrefs();
            EvidenceBarPrefs.ResetPrefs();

            // Only DoubtPart and DoubtTwo are handled; any other value ends the click after the
            // prefs reset.
            switch (SelectDoubtSeason)
            {
                case SeasonId.DoubtPart:
                    SessionManager.Story.SeasonId = SeasonId.DoubtPart;
                    // SeasonId is set before the call. A false result from the DAO skips the scene
                    // move.
                    var switchDao1 = new SwitchSeasonDao((result) =>
                    {
                        if (!result)
                        {
                            return;
                        }
                        Scene.MyPage.Move();
                    });
                    switchDao1.Execute();
                    break;
                case SeasonId.DoubtTwo:
                    SessionManager.Story.SeasonId = SeasonId.DoubtTwo;
                    var switchDao2 = new SwitchSeasonDao((result) =>
                    {
                        if (!result)
                        {
                            return;
                        }
                        // Part 2 goes to its own my-page scene rather than Scene.MyPage.
                        Scene.DoubtTwoMypage.Move();
                    });
                    switchDao2.Execute();
                    break; 
            }
        };
        return builder;
    }
    #endregion
}
