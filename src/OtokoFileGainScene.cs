/*
 * Shows newly gained files one popup at a time, driven by per-frame lambdas that all read and
 * write CurrentStatus and CurrentIndex. The DAO callback stores the list and continues the story
 * at once if it is empty. For each file, the frame turns in and fades up, the thumbnail fades in,
 * and the heart stamp shrinks into place. Then either a "complete" banner wipes in (UnGainCount 0)
 * or an effect prefab plays. The next button advances the index and starts the fade-out, after
 * which the frame destroys itself and is rebuilt for the new file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class OtokoFileGainScene : AbstractVFScene {

    /// <summary>
    /// Shared x offset for the ungained-count image and the next button.
    /// </summary>
    private const float CenterPosX = -5.0f;

    /// <summary>
    /// Set by the DAO callback; while it is null or empty, no panel is built.
    /// </summary>
    private IList<OtokoFileGainDto> OtokoFileList;
    /// <summary>
    /// Index of the file on screen; only the next button increments it.
    /// </summary>
    private int CurrentIndex = 0;
    /// <summary>
    /// While false, the next button is disabled; the level-up popup's close callback sets it back
    /// to true.
    /// </summary>
    private bool IsNextEnabled = true;
    /// <summary>
    /// Current animation step; each lambda switches on it, so the step order is kept here rather
    /// than in any one method.
    /// </summary>
    private Status CurrentStatus = Status.PopupAppear;
    /// <summary>
    /// Copy of CurrentIndex taken when the stamp lands; the coroutines compare it later so a
    /// level-up popup for a file the user has already left is skipped.
    /// </summary>
    private int LevelUpIndex;

    /// <summary>
    /// Each read builds a new DAO whose callback stores the list and ends the scene via
    /// ContinueStory when nothing was gained.
    /// </summary>
    protected override IVFDao Dao {
        get {
            return new OtokoFileGainDao(list => {
                OtokoFileList = list;
                if (OtokoFileList == null || OtokoFileList.Count == 0) {
                    StoryManager.ContinueStory();
                }
            });
        }
    }

    /// <summary>
    /// With no data this returns an empty list, so CreateFrameBuilder, which indexes the list, is
    /// never reached.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList {
        get {
            var list = new List<IVFPanelBuilder>();
            if (OtokoFileList != null && OtokoFileList.Count > 0) {
                list.Add(this.CreateBackgroundPanelBuilder());
            }
            return list;
        }
    }

    public override IVFResourceBGM BGM {
        get {
            return ResourceBGM.BGM01;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder() {
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.Background,
            Children = {
                this.CreateBackgroundBuilder(),
                this.CreateFrameBuilder(),
                this.CreateNextButton()
            }
        };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Texture = OtokoFileGainTexture.Background
        };
    }

    /// <summary>
    /// timer, progressRate and popupBase are captured per call, so each rebuilt frame runs its own
    /// animation from zero.
    /// </summary>
    private IVFGameObjectBuilder CreateFrameBuilder() {
        float timer = 0.0f;
        float progressRate = 0.0f;
        GameObject popupBase = null;

        VFGameObjectBuilder builder = null;
        // The creation callback records the frame's GameObject so the thumbnail can later be
        // created as its child.
        builder = new VFGameObjectBuilder(gameObject => popupBase = gameObject) {
            NameAndDepth = Depth.Frame,
            Position = new VFPosition(0f, 45f, 0f),
            LocalEulerAngles = new Vector3(0f, 90f, 0f),
            Texture = OtokoFileGainTexture.Frame,
            Children = {
                this.CreateTitleLabelBuilder(),
                this.CreateRarityLabelBuilder(),
                this.CreateGetConditionLabelBuilder()
            },
            Update = () => {
                switch (CurrentStatus) {
                    case Status.PopupAppear:
                        timer += Time.deltaTime;
                        // progressRate runs from 0 to 1 over 0.4 s; for example, after 0.2 s it is
                        // 0.5.
                        progressRate = timer / .4f;
                        if (progressRate > 1f) {
                            CurrentStatus = Status.ThumbnailAppear;
                            // The thumbnail appears 0.1 s later, parented to this frame.
                            VFSceneManager.SceneController.StartCoroutine(WaitNextAction(.1f, () => {
                                CreateThumbnailbuilder().Create(popupBase);
                            }));
                        }
                        break;
                    case Status.PopupDisappear:
                        timer += Time.deltaTime;
                        progressRate = timer / .4f;
                        // Once the fade-out is done, PopupDestroy makes IsDestroy return true.
                        if (progressRate > 1f && CurrentIndex < OtokoFileList.Count) {
                            CurrentStatus = Status.PopupDestroy;
                        }
                        break;
                    default:
                        // Any other status clears the timer, so a later PopupDisappear starts its
                        // 0.4 s fade from zero.
                        timer = 0f;
                        progressRate = 0f;
                        break;
                }
            },
            UpdateRotation = () => {
                switch (CurrentStatus) {
                    case Status.PopupAppear:
                        if (progressRate > 1f) {
                            return Vector3.zero;
                        }
                        // The frame starts at a Y angle of 90° and turns 90° per 0.4 s, edge-on to
                        // flat while appearing and flat to edge-on while disappearing; at 60 fps
                        // that is about -3.75° per frame.
                        return new Vector3(0f, -Time.deltaTime * 90f / .4f, 0f);
                    case Status.PopupDisappear:
                        if (progressRate > 1f) {
                            return Vector3.zero;
                        }
                        return new Vector3(0f, -Time.deltaTime * 90f / .4f, 0f);
                    default:
                        return Vector3.zero;
                }
            },
            UpdateAlpha = () => {
                switch (CurrentStatus) {
                    case Status.PopupAppear:
                        if (progressRate > 1f) {
                            return 1f;
                        }
                        return progressRate;
                    case Status.PopupDisappear:
                        if (progressRate > 1f) {
                            return 0f;
                        }
                        return 1f - progressRate;
                    default:
                        // Steps other than the two fades return null here, as the other
                        // UpdateAlpha lambdas do outside their own step.
                        return null;
                }
            },
            IsDestroy = () => {
                return CurrentStatus == Status.PopupDestroy;
            },
            AfterDestroy = () => {
                // builder is declared before assignment so this lambda can reach its Parent. After
                // 0.1 s, a fresh frame is built under the same parent for the now-advanced
                // CurrentIndex.
                CurrentStatus = Status.PopupAppear;
                VFSceneManager.SceneController.StartCoroutine(WaitNextAction(.1f, () => {
                    this.CreateFrameBuilder().Create(builder.Parent);
                }));
            }
        };
        // The ungained count and its image are added only while some files remain ungained.
        if (OtokoFileList[CurrentIndex].UnGainCount != 0) {
            builder.Children.Add(this.CreateUngainCountLabelBuilder());
            builder.Children.Add(this.CreateUngainImagebuilder());
        }
        return builder;
    }

    /// <summary>
    /// Fades in over 0.25 s while ThumbnailAppear holds. It then moves to GetStamp and creates the
    /// heart 0.1 s later under the same parent.
    /// </summary>
    private IVFGameObjectBuilder CreateThumbnailbuilder() {
        float alpha = 0f;
        VFGameObjectBuilder builder = null;
        builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Thumbnail,
            Texture = OtokoFileList[CurrentIndex].Thumbnail,
            Position = new VFPosition(-2f, 127f, 0f),
            Height = 158,
            Width = 158,
            Alpha = alpha,
            UpdateAlpha = () => {
                if (CurrentStatus != Status.ThumbnailAppear) {
                    return null;
                }
                alpha += Time.deltaTime / .25f;
                if (alpha > 1f) {
                    CurrentStatus = Status.GetStamp;
                    VFSceneManager.SceneController.StartCoroutine(this.WaitNextAction(.1f, () => {
                        CreateGetHeartBuilder().Create(builder.Parent);
                        ResourceSE.AchievementAppear.Play();
                    }));
                    return 1f;
                }
                return alpha;
            }
        };
        return builder;
    }

    /// <summary>
    /// The heart scale starts at 4 and falls by 3 per 0.25 s; for example, after 0.125 s it is 2.5.
    /// </summary>
    private IVFGameObjectBuilder CreateGetHeartBuilder() {
        float scale = 4f;
        float alpha = 0f;
        float gapScale = scale - 1f;
        VFGameObjectBuilder builder = null;
        builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.GetHeart,
            Texture = OtokoFileGainTexture.Get,
            Position = new VFPosition(93f, 68f, 0f),
            UpdateScale = () => {
                if (CurrentStatus != Status.GetStamp) {
                    return Vector3.one;
                }
                scale -= gapScale * Time.deltaTime / .25f;
                // When the stamp lands, the index is recorded for the level-up check. UnGainCount
                // 0 leads to the Complete banner after 0.3 s, and anything else leads to the
                // effect prefab after 0.3 s.
                if (scale < 1f) {
                    LevelUpIndex = CurrentIndex;
                    if (OtokoFileList[CurrentIndex].UnGainCount == 0) {
                        CurrentStatus = Status.Complete;
                        VFSceneManager.SceneController.StartCoroutine(this.WaitNextAction(.3f, () => {
                            CreateClippingPanelBuilder().Create();
                            ResourceSE.SE_05.Play();
                        }));
                    }
                    else {
                        CurrentStatus = Status.Doutyna;
                        VFSceneManager.SceneController.StartCoroutine(this.WaitNextAction(.3f, () => this.CreateDoutynaBuilder().Create(builder.Parent)));
                    }
                    return Vector3.one;
                }
                return new Vector3(scale, scale);
            },
            UpdateAlpha = () => {
                if (CurrentStatus != Status.GetStamp) {
                    return null;
                }
                alpha += Time.deltaTime / .25f;
                if (alpha > 1f) {
                    return 1f;
                }
                return alpha;
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateTitleLabelBuilder() {
        return new VFLabelBuilder {
            NameAndDepth = Depth.TitleLabel,
            Position = new VFPosition(-5f, 252f, 0f),
            Message = OtokoFileList[CurrentIndex].FileTitle,
            Alignment = NGUIText.Alignment.Center,
            Width = 240,
            Height = 58,
            FontSize = 24,
            SpacingY = 5,
            FontColor = "#7c5512".HexToColor()
        };
    }

    private IVFGameObjectBuilder CreateRarityLabelBuilder() {
        return new VFLabelBuilder {
            NameAndDepth = Depth.RarityLabel,
            Position = new VFPosition(32f, -11f, 0f),
            Message = new VFMessage(this.CreateRarityStar(OtokoFileList[CurrentIndex].Rarity)),
            Alignment = NGUIText.Alignment.Left,
            Width = 100,
            Height = 20,
            FontSize = 20,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    /// <summary>
    /// The condition text gets a prefix in black markup, where [-] closes that colour so the
    /// condition itself uses FontColor.
    /// </summary>
    private IVFGameObjectBuilder CreateGetConditionLabelBuilder() {
        return new VFLabelBuilder {
            NameAndDepth = Depth.GetConditionLabel,
            Position = new VFPosition(-5f, -41f, 0f),
            Message = new VFMessage("[000000]条件：[-]" + OtokoFileList[CurrentIndex].GetCondition),
            Alignment = NGUIText.Alignment.Center,
            Width = 360,
            Height = 18,
            FontSize = 18,
            FontColor = SiteSettings.SiteColorMain,
        };
    }

    private IVFGameObjectBuilder CreateUngainCountLabelBuilder() {
        return new VFLabelBuilder {
            NameAndDepth = Depth.UngainCount,
            Position = new VFPosition(55f, -107f, 0f),
            Message = new VFMessage("[b]" + OtokoFileList[CurrentIndex].UnGainCount),
            Alignment = NGUIText.Alignment.Right,
            Width = 60,
            Height = 40,
            FontSize = 40,
            FontColor = SiteSettings.SiteColorMain,
            Effect = UILabel.Effect.Outline
        };
    }

    private IVFGameObjectBuilder CreateUngainImagebuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.UngainCountImage,
            Texture = OtokoFileGainTexture.Ungain,
            Position = new VFPosition(CenterPosX, -105f, 0f),
        };
    }

    /// <summary>
    /// Built once per panel, so its OnClick works for every file through the shared fields.
    /// </summary>
    private IVFGameObjectBuilder CreateNextButton() {
        var button = new VFButtonBuilder {
            NameAndDepth = Depth.NextButton,
            Texture = OtokoFileGainTexture.NextButton,
            Position = new VFPosition(CenterPosX, -330f, 0f),
            SE = ResourceSE.SE_01,
            OnClick = () => {
                // Clicks during the fade-out are ignored, so one transition cannot advance the
                // index twice.
                if (CurrentStatus == Status.PopupDisappear || CurrentStatus == Status.PopupDestroy) {
                    return;
                }
                // On the last file, pressing next leaves the scene instead of advancing.
                if (CurrentIndex >= OtokoFileList.Count - 1) {
                    StoryManager.ContinueStory();
                } else {
                    CurrentIndex++;
                    CurrentStatus = Status.PopupDisappear;
                    // If the next file brings a level-up, the button stays disabled until that
                    // popup closes.
                    if (OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag) {
                        IsNextEnabled = false;
                    }
                }
            }
        };
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Covers the first file, which no click has checked.
        if (OtokoFileList[CurrentIndex].ShowZukanLevelUpFlag) {
            IsNextEnabled = false;
        }
        button.IsEnabled = () => {
            return IsNextEnabled;
        };
        return button;
    }

    private IVFGameObjectBuilder CreateDoutynaBuilder() {
        var builder = new VFPrefabBuilder {
            NameAndDepth = Depth.Doutyna,
            Prefab = new OtokoFileGainEffectPrefab(),
            Position = new VFPosition(VFPositionType.Center),
        };
        builder.AddSetting += gameobject => {
            // The effect's panel depth is set by hand to 83.
            gameobject.GetComponent<UIPanel>().depth = 83;
            VFSceneManager.SceneController.StartCoroutine(this.ShowLevelUpEffectAfterDoutyna(gameobject.GetComponent<Animation>()));
        };
        return builder;
    }

    /// <summary>
    /// Waits for the effect animation to stop, then 0.2 s more. The popup is shown only if the user
    /// is still on the file that was captured when this started.
    /// </summary>
    private IEnumerator ShowLevelUpEffectAfterDoutyna(Animation anim) {
        int index = LevelUpIndex;
        while (anim.isPlaying) {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);
        if (index == CurrentIndex) {
            this.ShowZukanLevelUpEffect();
        }
    }

    /// <summary>
    /// The same check as above, used after the complete banner with no animation to wait for.
    /// </summary>
    private IEnumerator ShowLevelUpEffectAfterComplete() {
        int index = LevelUpIndex;
        yield return new WaitForSeconds(0.2f);
        if (index == CurrentIndex) {
            this.ShowZukanLevelUpEffect();
        }
    }

    /// <summary>
    /// A clipped panel whose clip region widens from 0 to 560 wide over 1.5 s, so the banner wipes
    /// in; for example, at 0.75 s the width is 280. It is destroyed once the status leaves
    /// Complete, that is, once next is pressed.
    /// </summary>
    private IVFGameObjectBuilder CreateClippingPanelBuilder() {
        UIPanel uiPanel = null;

        var builder = new VFPanelBuilder(gameObject => uiPanel = gameObject.GetComponent<UIPanel>()) {
            NameAndDepth = PanelDepth.Control,
            Height = 0f,
            Width = 0f,
            SoftnessX = 40f,
            Position = new VFPosition(-84f, -148f, 0f),
            Children = {
                this.CreateCompleteBuilder(),
            },
            IsDestroy = () => {
                return CurrentStatus != Status.Complete;
            }
        };

        bool isStop = false;
        float timer = 0.0f;
        // Captured when the banner is built, so a later file's stamp cannot trigger this banner's
        // level-up check.
        int levelUpIndex = LevelUpIndex;

        var value = new Vector4(0, 0, 560f, 103f);
        builder.Update += () => {
            if (isStop) {
                // After the wipe ends, the full region is reapplied every frame.
                uiPanel.baseClipRegion = value;
                return;
            }
            timer += Time.deltaTime;
            if (timer > 1.5f) {
                isStop = true;
                uiPanel.baseClipRegion = value;
                if (levelUpIndex == CurrentIndex) {
                    VFSceneManager.SceneController.StartCoroutine(ShowLevelUpEffectAfterComplete());
                }
            }
            else {
                var width = value.z * timer / 1.5f;
                uiPanel.baseClipRegion = new Vector4(0, 0, width, 103f);
            }
        };
        return builder;
    }

    /// <summary>
    /// Fades the banner from 0 to 1 over 1.5 s, in step with the clip wipe, then returns null.
    /// </summary>
    private IVFGameObjectBuilder CreateCompleteBuilder() {
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Complete,
            Texture = OtokoFileGainTexture.Complete,
            LocalPosition = new VFPosition(128.5f, 0f, 0f),
            Alpha = 0f
        };
        bool isStop = false;
        float timer = 0.0f;
        builder.UpdateAlpha = () => {
            if (isStop) {
                return null;
            }
            timer += Time.deltaTime;
            if (timer > 1.5f) {
                isStop = true;
                return 1f;
            }
            return timer / 1.5f;
        };
        return builder;
    }

    /// <summary>
    /// Runs nextAction after the given delay; every delayed step in the scene goes through this
    /// helper on the scene controller.
    /// </summary>
    private IEnumerator WaitNextAction(float second, Action nextAction) {
        yield return new WaitForSeconds(second);
        nextAction();
    }

    /// <summary>
    /// Always five stars after the bold tag, for example 3 gives "[b]★★★☆☆". Values of 5 or more
    /// give all filled stars, and values of 0 or less give none.
    /// </summary>
    private string CreateRarityStar(int rarity) {
        var sb = new StringBuilder("[b]");
        for (int i = 0; i < 5; i++) {
            if (i < rarity) {
                sb.Append('★');
            }
            else {
                sb.Append('☆');
            }
        }
        return sb.ToString();
    }

    private void ShowZukanLevelUpEffect() {
        var dto = OtokoFileList[CurrentIndex];
        // Nothing is shown if this file has no level-up or the popup is already fading out.
        if (!dto.ShowZukanLevelUpFlag || this.CurrentStatus == Status.PopupDisappear) {
            return;
        }
        var popup = new MyPageZukanLevelUpPopup();
        popup.BackgroundTexture = dto.ZukanLevelUpBackground;
        popup.CurrentLevel = dto.CurrentLevel;
        popup.PreviousLevel = dto.PreviousLevel;
        popup.Create(() => {
            // Closing the popup re-enables the next button that was disabled for it.
            this.IsNextEnabled = true;
        });
    }

    private enum Depth {
        Background,
        Frame,
        UngainCountImage,
        TitleLabel,
        RarityLabel,
        GetConditionLabel,
        UngainCount,
        Doutyna,
        Complete,
        Thumbnail,
        GetHeart,
        NextButton
    }

    /// <summary>
    /// Normal order is PopupAppear, ThumbnailAppear, GetStamp, then Doutyna or Complete. A next
    /// click sets PopupDisappear, then PopupDestroy, and the rebuild returns to PopupAppear.
    /// </summary>
    private enum Status {
        PopupAppear,
        ThumbnailAppear,
        GetStamp,
        Doutyna,
        PopupDisappear,
        PopupDestroy,
        Complete
    }
}
