/*
 * Shows a zoomed-image popup: a panel grows from the tapped start position to full size at the
 * centre, adds a title bar and back button, lets the user drag and pinch the image, then shrinks
 * back toward the start position and is destroyed. Each public entry point builds the panel and
 * then stores the title, callback and scene code in static fields, which are shared by every
 * popup. The bar and back button read those fields only when the zoom-up finishes. One popup's
 * animation state lives in closures created by CreatePanelBuilder, and the child builders share
 * its startZoomDown action.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// An helper class to build Image.
/// </summary>
public static class ZoomImageBuildHelper
{
    /// <summary>
    /// Process progress delegate.
    /// </summary>
    private delegate float ProgressDelegate();

    /// <summary>
    /// Build Status
    /// </summary>
    private enum Status
    {
        /// <summary>
        /// Idle.
        /// </summary>
        Idle = 0,

        /// <summary>
        /// ZoomUp.
        /// </summary>
        ZoomUp = 1,

        /// <summary>
        /// ZoomUpEnd.
        /// </summary>
        ZoomUpEnd = 2,

        /// <summary>
        /// ZoomDown.
        /// </summary>
        ZoomDown = 3,

        /// <summary>
        /// Destroy.
        /// </summary>
        Destroy = 4
    }

    /// <summary>
    /// Depth.
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Mask
        /// </summary>
        Mask = 0,

        /// <summary>
        /// Image.
        /// </summary>
        Image = 1,

        /// <summary>
        /// Bar.
        /// </summary>
        Bar = 2,

        /// <summary>
        /// Title.
        /// </summary>
        Title = 3,

        /// <summary>
        /// BackButton.
        /// </summary>
        BackButton = 4,

        /// <summary>
        /// SaveButton.
        /// </summary>
        SaveButton = 5,
    }

    /// <summary>
    /// Wait time.
    /// </summary>
    private const float WaitTime = 0.2f;

    /// <summary>
    /// Scenes
    /// </summary>
    private static int Scenes;

    /// <summary>
    /// Title.
    /// </summary>
    private static string Title;

    /// <summary>
    /// Callback
    /// </summary>
    private static Action Callback;

    /// <summary>
    /// Creates on story chat.
    /// </summary>
    /// <param name="dto">DTO.</param>
    public static void CreateOnStoryChat(ZoomImageDto dto)
    {
        // A null dto builds nothing and leaves the static fields holding the previous popup's
        // values.
        if (dto == null)
        {
            return;
        }

        // Building before the static fields are set is fine, because Title and Scenes are read
        // only when the zoom-up ends and Callback only when zoom-down starts.
        IVFGameObjectBuilder builder = ZoomImageBuildHelper.CreatePanelBuilder(dto);
        builder.Create(null);
        Title = dto.Title;
        Callback = dto.Callback;
        // 21 selects the chat sprites for the bar and back button. Any other value, such as 28
        // from CreateOnStorySns, selects the sns sprites.
        Scenes = 21;
    }

    /// <summary>
    /// Creates on story sns.
    /// </summary>
    /// <param name="dto">DTO.</param>
    public static void CreateOnStorySns(ZoomImageDto dto)
    {
        if (dto == null)
        {
            return;
        }

        IVFGameObjectBuilder builder = ZoomImageBuildHelper.CreatePanelBuilder(dto);
        builder.Create(null);
        Title = dto.Title;
        Callback = dto.Callback;
        Scenes = 28;
    }

    /// <summary>
    /// Creates the image panel builder.
    /// </summary>
    /// <param name="dto">DTO.</param>
    /// <returns>Built builder.</returns>
    private static IVFGameObjectBuilder CreatePanelBuilder(ZoomImageDto dto)
    {
        // Status moves ZoomUp, then ZoomUpEnd, then Idle, then ZoomDown once startZoomDown runs,
        // then Destroy.
        ZoomImageBuildHelper.Status status = ZoomImageBuildHelper.Status.ZoomUp;

        VFPosition startPosition = dto.StartPosition;
        // A separate moving position is kept so that startPosition stays fixed as the reference
        // for both interpolations.
        VFPosition position = new VFPosition(startPosition.X, startPosition.Y, 0);

        float waitTime = 0;
        float progressRate = 0;
        // The delegate reads the captured progressRate each time it is called, so it always
        // reports the current value rather than a copy.
        ZoomImageBuildHelper.ProgressDelegate progress = () => progressRate;

        GameObject parentObject = null;
        // Captures the panel's created GameObject so the bar and back button can later be attached
        // under it.
        Action<GameObject> getParent = gameObject => parentObject = gameObject;

        Vector3 myScale = Vector3.zero;

        VFPanelBuilder builder = new VFPanelBuilder(getParent);
        builder.NameAndDepth = PanelDepth.ZoomImagePopup;
        // Starting at zero scale keeps the panel invisible until UpdateScale begins the zoom-up.
        builder.LocalScale = Vector3.zero;

        // The back button, a downward flick on the mask, or a downward flick on the unzoomed image
        // runs this. Resetting the timer makes the shrink last the full WaitTime, and Callback
        // fires when the shrink starts, not when the popup is destroyed.
        Action startZoomDown = () =>
        {
            waitTime = 0;
            progressRate = 0;
            status = ZoomImageBuildHelper.Status.ZoomDown;

            if (ZoomImageBuildHelper.Callback != null)
            {
                ZoomImageBuildHelper.Callback();
            }

            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
            {
                StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00WaitTutorialFinish);
            }

            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
            {
                StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02WaitTutorialFinish);
            }

        };

        builder.Update += () =>
        {
            // While Idle the timer stops and the panel stays at full scale until startZoomDown
            // resets the status.
            if(status == ZoomImageBuildHelper.Status.Idle)
            {
                return;
            }

            if (waitTime < WaitTime)
            {
                waitTime += Time.deltaTime;
                // progressRate rises linearly over WaitTime. For example, 0.1 s accumulated gives
                // 0.1 / 0.2 = 0.5.
                progressRate = waitTime / WaitTime;
            }
            else
            {
                waitTime = WaitTime;

                if (status == ZoomImageBuildHelper.Status.ZoomUp)
                {
                    progressRate = 1;
                    myScale = new Vector3(progressRate, progressRate);
                    status = ZoomImageBuildHelper.Status.ZoomUpEnd;

                    // Moving to ZoomUpEnd first means the bar and back button are created only
                    // once, under the panel captured by getParent.
                    ZoomImageBuildHelper.CreateBarBuilder().Create(parentObject, null);
                    ZoomImageBuildHelper.CreateBackButtonBuilder(startZoomDown).Create(parentObject, null);
                }
                else if (status == ZoomImageBuildHelper.Status.ZoomDown)
                {
                    progressRate = 0;
                    myScale = Vector3.zero;
                    // Destroy is the state that makes IsDestroy return true.
                    status = ZoomImageBuildHelper.Status.Destroy;
                }
            }
        };

        builder.UpdatePosition += () =>
        {
            switch (status)
            {
            case ZoomImageBuildHelper.Status.ZoomUp:
            case ZoomImageBuildHelper.Status.ZoomUpEnd:
                // The panel moves from the start point toward the origin. With a start of (100,
                // -200) and a rate of 0.5 it sits at (50, -100), and at rate 1 it reaches (0, 0).
                // Idle and Destroy keep the last position.
                position.X = startPosition.X * (1 - progressRate);
                position.Y = startPosition.Y * (1 - progressRate);
                break;
            case ZoomImageBuildHelper.Status.ZoomDown:
                // The reverse path: at rate 0 the panel is at the origin, and at rate 1 it is back
                // at the start point.
                position.X = startPosition.X * progressRate;
                position.Y = startPosition.Y * progressRate;
                break;
            }

            return position;
        };

        builder.UpdateScale += () =>
        {
            switch (status)
            {
            case ZoomImageBuildHelper.Status.ZoomUp:
                myScale = new Vector3(progressRate, progressRate);
                break;
            case ZoomImageBuildHelper.Status.ZoomUpEnd:
                myScale = new Vector3(progressRate, progressRate);
                // After one frame at full scale the status becomes Idle, which stops Update from
                // counting time.
                status = ZoomImageBuildHelper.Status.Idle;
                break;
            case ZoomImageBuildHelper.Status.ZoomDown:
                // The panel shrinks from 1 to 0 while progressRate rises.
                myScale = new Vector3(1 - progressRate, 1 - progressRate);
                break;
            }

            return myScale;
        };

        builder.IsDestroy += () => status == ZoomImageBuildHelper.Status.Destroy;

        builder.Children.Add(ZoomImageBuildHelper.CreateImageBuilder(dto, progress, startZoomDown));
        builder.Children.Add(ZoomImageBuildHelper.CreateMaskBuilder(startZoomDown));

        return builder;
    }

    /// <summary>
    /// Creates the image builder.
    /// </summary>
    /// <param name="dto">DTO.</param>
    /// <param name="progress">Progress.</param>
    /// <param name="startZoomDown">StartZoomDown.</param>
    /// <returns>Built builder</returns>
    private static IVFGameObjectBuilder CreateImageBuilder(ZoomImageDto dto, ZoomImageBuildHelper.ProgressDelegate progress, Action startZoomDown)
    {
        // The image's offset inside the panel. Drags change it, and Update clamps it every frame.
        VFPosition position = new VFPosition(0.0f, 0.0f, 0.0f);

        // Pinching is limited to between 1x and 4x.
        float ScaleMax = 4.0f;
        float ScaleMin = 1.0f;
        float scale = 1.0f;
        // Pinch deltas build up here until they pass 5 units.
        float tmpDiff = 0.0f;
        UITexture texture = null;
        float textureWight = 0.0f;
        float textureHeight = 0.0f;
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = ZoomImageBuildHelper.Depth.Image;
        builder.Texture = dto.Image;
        builder.LocalPosition = position;

        builder.AddSetting += (gameObject) =>
        {
            // The width is set to the base width and the height follows the aspect ratio. The
            // resulting unscaled sizes are stored for the edge clamping in Update.
            texture = gameObject.GetComponent<UITexture>();
            texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            texture.width = VFSettingManager.Config.BaseWidth;

            textureWight = texture.width;
            textureHeight = texture.height;
        };

        builder.OnFlick += (direction) =>
        {
            // The popup closes only when the image is not zoomed in, so a downward flick while
            // zoomed does nothing here.
            if ((scale <= ScaleMin) && (direction == VFFlickDirection.Bottom))
            {
                startZoomDown();
            }
        };

        builder.OnDrag += (positionList) => 
        {
            // At least two points are needed, and only the last two are used, so each call applies
            // just the latest drag step.
            if (positionList == null || positionList.Count <= 1) return;

            int lastIndex = positionList.Count - 1;
            VFPosition start = positionList[lastIndex - 1];
            VFPosition end = positionList[lastIndex];

            float addX = end.X - start.X;
            float addY = end.Y - start.Y;

            position.X += addX;
            position.Y += addY;
        };

        builder.OnPinch += (float diff) =>
        {
            tmpDiff += diff;
            if (Mathf.Abs(tmpDiff) > 5)
            {
                // Scale changes in whole steps of 5 units, each worth 0.025. For example, tmpDiff
                // 12 adds (12 - 2) * 0.005 = 0.05 and leaves 2. With -12, C# % gives -2, so scale
                // drops 0.05 and -2 remains.
                scale += ((tmpDiff - (tmpDiff % 5)) * 0.005f);
                tmpDiff = tmpDiff % 5;
            }

            // The clamp runs on every pinch call, even when no step was applied.
            if (scale > ScaleMax)
            {
                scale = ScaleMax;
            }
            else if (scale < ScaleMin)
            {
                scale = ScaleMin;
            }
        };

        builder.Update += () =>
        {
            // Half the scaled image size, used to compare the image edges with the screen edges.
            float halfTextureWidth = textureWight * scale / 2;
            float halfTextureHeight = textureHeight * scale / 2;

            //Right,Left
            if (builder.Width * scale > VFSettingManager.Config.BaseWidth)
            {
                // When the scaled image is wider than the base width, its edges may not come
                // inside the screen. If the right edge falls left of DisplayRight, the image is
                // pushed back so that edge lines up with it, and the same happens on the left
                // below.
                if ((position.X + halfTextureWidth) < ScreenUtil.DisplayRight)
                {
                    position.X = ScreenUtil.DisplayRight - halfTextureWidth;
                }

                if ((position.X - halfTextureWidth) > ScreenUtil.DisplayLeft)
                {
                    position.X = ScreenUtil.DisplayLeft + halfTextureWidth;
                }
            }
            else
            {
                // An image no wider than the base width stays centred horizontally.
                position.X = 0;
            }

            //Top,Bottom
            if (builder.Height * scale > VFSettingManager.Config.BaseHeight)
            {
                // The vertical limits leave out the header and footer, so the image's top edge
                // cannot drop below the area under the header.
                if ((position.Y + halfTextureHeight) < (ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight))
                {
                    position.Y = (ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight) - halfTextureHeight;

                }

                if ((position.Y - halfTextureHeight) > (ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight))
                {
                    position.Y = (ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight) + halfTextureHeight;
                }
            }
            else
            {
                // An image no taller than the base height stays centred vertically.
                position.Y = 0;
            }
        };

        builder.UpdatePosition += () => position;

        // Only X and Y follow the pinch scale, and Z stays at 1.
        builder.UpdateScale += () => new Vector3(scale, scale, 1.0f);

        return builder;
    }

    /// <summary>
    /// Creates the mask builder.
    /// </summary>
    /// <param name="startZoomDown">StartZoomDown.</param>
    /// <returns>Built builder.</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder(Action startZoomDown)
    {
        // A fixed-size sliced mask sprite, placed behind the image by depth.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = ZoomImageBuildHelper.Depth.Mask;
        builder.Sprite = ZoomImageAtlas.Mask;
        builder.LocalPosition = new VFPosition(0, -40, 0);
        builder.Height = 780;
        builder.Width = 495;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        // Unlike the image, the mask closes the popup on any downward flick, whatever the zoom.
        builder.OnFlick = (direction) =>
        {
            if (direction == VFFlickDirection.Bottom)
            {
                startZoomDown();
            }
        };

        return builder;
    }

    /// <summary>
    /// Creates the back button builder.
    /// </summary>
    /// <param name="startZoomDown">StartZoomDown.</param>
    /// <returns>Built builder</returns>
    private static IVFGameObjectBuilder CreateBackButtonBuilder(Action startZoomDown)
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.NameAndDepth = ZoomImageBuildHelper.Depth.BackButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 70;
        // Scenes was set by the entry point before the zoom-up ended. 21 picks the chat sprite and
        // anything else picks the sns sprite.
        if(ZoomImageBuildHelper.Scenes == 21) 
        {
            builder.Sprite = ZoomImageAtlas.ButtonBackStoryChat;
        }
        else
        {
            builder.Sprite = ZoomImageAtlas.ButtonBackStorySns;
        }
        // Same Y as the bar, so the button sits on the bar's left side.
        builder.LocalPosition = new VFPosition(-205, 329, 0);
        // Clicking starts the same zoom-down as the flicks.
        builder.OnClick += startZoomDown;
        return builder;
    }

    /// <summary>
    /// Creates the bar builder.
    /// </summary>
    /// <returns>Built builder.</returns>
    private static IVFGameObjectBuilder CreateBarBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = ZoomImageBuildHelper.Depth.Bar;
        // The bar sprite follows the same Scenes rule as the back button.
        if(ZoomImageBuildHelper.Scenes == 21) {
            builder.Sprite = ZoomImageAtlas.BarChat;
        } else {
            builder.Sprite = ZoomImageAtlas.BarSns;
        }
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        // The bar spans the full display width.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.LocalPosition = new VFPosition(0, 329, 0);
        // The title label is nested under the bar, so it moves with the bar.
        builder.Children.Add(CreateBarTitleBuilder());

        return builder;
    }

    /// <summary>
    /// Creates the bar title builder.
    /// </summary>
    /// <returns>Built builder.</returns>
    private static IVFGameObjectBuilder CreateBarTitleBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder(null);
        builder.NameAndDepth = ZoomImageBuildHelper.Depth.Title;
        // The static Title is read when the bar is built, at the end of the zoom-up. The user-name
        // placeholder is replaced first, then bold tags are added.
        builder.Message = new VFMessage(StringUtil.AddBoldTags(StringUtil.ReplaceUserName(Title)));
        builder.Height = 100;
        builder.Width = 400;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 20;

        return builder;
    }
}
