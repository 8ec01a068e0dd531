/*
 * Builds the profile section of the story SNS scroll view, queueing five builders per profile
 * entry whose AddSetting callbacks place items top to bottom using static fields as a running
 * layout cursor. That cursor (_BottomPositionY, PrevBlockY, PrevBlockHeight) is shared by every
 * entry, so Reset must run before a build and the callbacks must fire in list order. In search
 * mode a body background watches the scroll position; once passed, it stops scrolling, shows a
 * full-screen mask and, after a short wait or a tap, plays the entry's effect set unless already
 * saved, then resumes scrolling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySnsProfileBuildHelper
{
    private const float SpaceHeight = 5.0f;
    private const float WaitTime = 0.5f;
    /// <summary>
    /// Running offset below the header, lowered after each profile block; BottomPositionY adds the
    /// header's bottom to it.
    /// </summary>
    private static float _BottomPositionY;

    private enum Depth
    {
        ProfileCategoryNameBackground,
        ProfileBodyBackground,
        ProfileCategoryIcon,
        ProfileCategoryNameLabel,
        ProfileBodyLabel,
        ProfileMaskButton,
    }

    /// <summary>
    /// States of one body background: Disable never triggers, Standby waits for enough scroll, Wait
    /// counts down before forcing Execute, Execute plays the effect and ends in Disable.
    /// </summary>
    private enum Status
    {
        Disable,
        Standby,
        Wait,
        Execute,
    }

    public static float BottomPositionY { get { return StorySnsHeaderBuildHelper.BottomPositionY + _BottomPositionY; } }
    /// <summary>
    /// Center y and height of the last placed block: the header background writes them for the body
    /// label, which overwrites them for the body background.
    /// </summary>
    private static float PrevBlockHeight;
    private static float PrevBlockY;

    public static IList<IVFGameObjectBuilder> CreateBuilderList(IList<StorySnsProfileDto> dtoList)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();

        foreach (StorySnsProfileDto dto in dtoList)
        {
            // The order of these five adds is what makes the shared cursor work, since later
            // callbacks read what earlier ones stored.
            list.Add(CreateCategoryNameLabelBuilder(dto.CategoryName));
            list.Add(CreateCategoryNameBackgroundBuilder());
            list.Add(CreateCategoryIconBuilder(dto.Icon));
            list.Add(CreateBodyLabelBuilder(dto.Body));
            list.Add(CreateBodyBackgroundBuilder(dto));
        }

        return list;
    }

    public static void Reset()
    {
        // Starts the first block 20 units below the header bottom.
        _BottomPositionY = -20.0f;
        PrevBlockHeight = 0.0f;
        PrevBlockY = 0.0f;
    }

    private static IVFGameObjectBuilder CreateCategoryNameLabelBuilder(string category)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.ProfileCategoryNameLabel,
            Message = new VFMessage(category),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Left,
            Width = 360,
            Overflow = UILabel.Overflow.ResizeHeight,
        };
        builder.AddSetting += gameObject =>
        {
            // Placed left of center and slightly below the header background's center, which uses
            // the same BottomPositionY.
            builder.LocalPosition = new VFPosition(-30.0f, BottomPositionY - 2.0f, 0.0f);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCategoryNameBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ProfileCategoryNameBackground,
            Sprite = StorySnsAtlas.ProfileItemHeaderBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 440,
        };
        builder.AddSetting += gameObject =>
        {
            builder.LocalPosition = new VFPosition(0.0f, BottomPositionY, 0.0f);
            // Recorded so the body label can start directly below this header block.
            PrevBlockHeight = builder.Height;
            PrevBlockY = BottomPositionY;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCategoryIconBuilder(IVFTexture icon)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ProfileCategoryIcon,
            Texture = icon,
        };
        builder.AddSetting += gameObject =>
        {
            builder.LocalPosition = new VFPosition(-195.0f, BottomPositionY - 44.0f, 0.0f);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateBodyLabelBuilder(string body)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.ProfileBodyLabel,
            Message = new VFMessage(StringUtil.ReplaceUserName(body)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            FontColor = Color.gray,
            Alignment = NGUIText.Alignment.Left,
            Width = 360,
            MaxLine = 100,
            Overflow = UILabel.Overflow.ResizeHeight,
        };
        builder.AddSetting += gameObject =>
        {
            // Centers the label under the previous block with 15 padding above and below; e.g.
            // header at y -20, height 40, label height 60 gives -20 - 20 - (60 + 30) / 2 = -85.
            float labelY = PrevBlockY - (PrevBlockHeight / 2.0f) - ((builder.Height + (SpaceHeight * 6)) / 2.0f);
            builder.LocalPosition = new VFPosition(SpaceHeight, labelY, 0);
            PrevBlockY = labelY;
            // From the example, the stored height is 60 + 30 + 1 = 91, which the body background
            // then uses as its own size.
            PrevBlockHeight = builder.Height + (SpaceHeight * 6) + 1.0f;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateBodyBackgroundBuilder(StorySnsProfileDto profileDto)
    {
        float executeDistance = 0.0f;
        float waitTime = 0.0f;
        var status = Status.Standby;
        // The mask panel is destroyed as soon as status leaves Wait, whether by timer or by tap.
        Func<bool> isMaskDestroy = () => (status != Status.Wait);
        // A tap on the mask skips the rest of the wait.
        Action clickMaskAction = () => status = Status.Execute;

        // Outside search, or in search mode without an effect set, an entry never triggers.
        if (!SessionManager.StorySns.IsSearch || profileDto.EffectSetId == 0)
        {
            status = Status.Disable;
        }

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ProfileBodyBackground,
            Sprite = StorySnsAtlas.ProfileItemBodyBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 440,
        };
        builder.AddSetting += gameObject =>
        {
            UISprite sprite = gameObject.GetComponent<UISprite>();
            sprite.type = UIBasicSprite.Type.Sliced;
            // Sized to the body label block, so the background and its collider cover exactly that
            // block.
            sprite.SetDimensions(builder.Width, (int)(PrevBlockHeight));

            gameObject.GetComponent<BoxCollider>().size = new Vector3(440, PrevBlockHeight);

            // Taken before the decrement below, so it reflects this entry's starting y rather than
            // the next one's.
            float backgroundBottomY = (BottomPositionY - (PrevBlockHeight / 2.0f));
            builder.LocalPosition = new VFPosition(0.0f, PrevBlockY, 0.0f);
            // Moves the cursor past this block plus a 50-unit gap between profile entries.
            _BottomPositionY -= (PrevBlockHeight + (SpaceHeight * 10.0f));

            // Scroll travel at which this entry fires; e.g. backgroundBottomY -300, display height
            // 1000 and block height 100 give 96 - (-300 + 500) + 50 = -54.
            executeDistance = (96.0f - (backgroundBottomY + (ScreenUtil.DisplayHeight / 2.0f)) + (PrevBlockHeight / 2.0f));
        };
        builder.Update = () =>
        {
            switch (status)
            {
                case Status.Disable:
                    break;
                case Status.Standby:
                    // Compares how far the view has scrolled from its default top with this
                    // entry's threshold.
                    if (StorySnsScrollBuildHelper.PositionY - StorySnsScrollBuildHelper.DefaultTopPositionY >= executeDistance)
                    {
                        StorySnsScrollBuildHelper.Stop();
                        status = Status.Wait;
                        // Scrolling is frozen through the scroll helper before the mask appears,
                        // so the view cannot move while waiting.
                        CreateMaskPanelBuilder(isMaskDestroy, clickMaskAction).Create();
                    }
                    break;
                case Status.Wait:
                    if (waitTime < WaitTime)
                    {
                        // Frame time accumulates until WaitTime (0.5 s) has passed.
                        waitTime += Time.deltaTime;
                    }
                    else
                    {
                        status = Status.Execute;
                    }
                    break;
                case Status.Execute:
                    // An effect already saved in prefs is skipped and scrolling resumes at once;
                    // otherwise scrolling resumes only in the effect's Callback.
                    if (SessionManager.StorySns.IsSearch && !StorySnsPrefs.IsSaved(profileDto.EffectSetId))
                    {
                        if (profileDto.EffectSetId != 0)
                        {
                            var effectBuilder = new SearchEffectBuilder
                            {
                                EffectSetId = profileDto.EffectSetId,
                                Sqlite = ResourceSqlite.StorySns,
                            };
                            effectBuilder.Callback += () =>
                            {
                                StorySnsPrefs.Save(profileDto.EffectSetId);
                                Debug.Log(" EffectSetId : " + profileDto.EffectSetId + "のイベント実行を保存しました。");

                                StorySnsScrollBuildHelper.Start();
                            };
                            Debug.Log("演出セットID" + effectBuilder.EffectSetId + "をセットする");
                            effectBuilder.Create();
                        }
                        // Disabled right away so later Update calls do not create the effect again
                        // while it plays.
                        status = Status.Disable;
                    }
                    else
                    {
                        status = Status.Disable;
                        StorySnsScrollBuildHelper.Start();
                    }
                    break;
            }
        };
        return builder;
    }

    private static IVFPanelBuilder CreateMaskPanelBuilder(Func<bool> isDestroy, Action onClick)
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.PopupMask,
            Children =
            {
                CreateMaskButtonBuilder(onClick),
            },
        };
        // The panel is polled through this delegate to decide when to remove itself.
        builder.IsDestroy += isDestroy;
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskButtonBuilder(Action onClick)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.ProfileMaskButton,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };
        builder.OnClick += onClick;
        return builder;
    }
}
