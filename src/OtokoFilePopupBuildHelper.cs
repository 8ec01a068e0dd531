/*
 * Builds the popup that shows one gained entry as a tree of builders. Create stores the entry id
 * in session state and calls Create on a panel builder that holds a screen mask and a popup body.
 * The body's children are the title, number, rarity, four button slots, three text boxes, a close
 * button and a thumbnail. The close button and the panel share a captured flag, so pressing close
 * makes the panel's IsDestroy check return true before the caller's close action runs. The
 * thumbnail and the voice clip are downloaded by coroutines started when their objects are set up.
 * The voice button keeps its own playback state to animate its sprite, raise and release a touch
 * mask, and toggle the session's IsBgmOff flag.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public static class OtokoFilePopupBuildHelper
{
    /// <summary>
    /// おとこ図鑑ポップアップを生成する
    /// </summary>
    public static void Create(OtokoFileDto dto, System.Action closeAction = null)
    {
        // A null entry builds nothing and leaves the session id unchanged.
        if (dto == null)
        {
            return;
        }

        // The id is stored before any builder is made, so it is set even when the entry is not
        // gained and the panel gets no children.
        SessionManager.OtokoFile.OtokoFileId = dto.OtokoFileId;

        var builder = _CreatePanelBuilder(dto, closeAction);
        builder.Create(null);
    }

    /// <summary>
    /// Assembles the root panel at the popup panel depth. Only a gained entry gets the mask and the
    /// popup body.
    /// </summary>
    private static IVFGameObjectBuilder _CreatePanelBuilder(OtokoFileDto dto, System.Action closeAction)
    {
        // 閉じるボタン押下でパネルを破棄するのでaddActionとIsDestroyをこの場で紐づける
        var isDestroy = false;
        System.Action addAction = () => { isDestroy = true; };

        var panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.OtokoFilePopup;

        if (dto.IsGained)
        {
            panelBuilder.Children.Add(_CreateMaskBuilder());
            // Delegate addition runs addAction first and closeAction second. If closeAction is
            // null the sum is just addAction, so the flag is still set on close.
            panelBuilder.Children.Add(_CreatePopupBackgroundBuilder(dto, addAction + closeAction));
        }

        // The lambda reads the flag each time it is asked, so it answers false until the close
        // button's combined action has run.
        panelBuilder.IsDestroy += () => { return isDestroy; };

        return panelBuilder;
    }

    /// <summary>
    /// Screen-sized sliced mask sprite sized from ScreenUtil; it is added to the panel before the
    /// popup body.
    /// </summary>
    private static IVFGameObjectBuilder _CreateMaskBuilder()
    {
        var maskBuilder = new VFGameObjectBuilder();
        maskBuilder.NameAndDepth = Depth.Mask;
        maskBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        maskBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        maskBuilder.Height = ScreenUtil.MaskHeight;
        maskBuilder.Width = ScreenUtil.MaskWidth;

        return maskBuilder;
    }

    /// <summary>
    /// Lays out the popup body on the entry's PopupBase texture at (0, 25) with the popup
    /// animation, and adds its children in a fixed order, ending with the close button and the
    /// thumbnail.
    /// </summary>
    private static VFGameObjectBuilder _CreatePopupBackgroundBuilder(OtokoFileDto dto, System.Action close)
    {
        var popupBackgroundBuilder = new VFGameObjectBuilder();
        popupBackgroundBuilder.NameAndDepth = Depth.PopupBg;
        popupBackgroundBuilder.Texture = dto.PopupBase;
        popupBackgroundBuilder.Position = new VFPosition(0f, 25f);
        popupBackgroundBuilder.Animation = new PopupAnimation();

        popupBackgroundBuilder.Children.Add(_CreateTitleLineBuilder());
        popupBackgroundBuilder.Children.Add(_CreateFileTitleLabelBuilder(dto.FileTitle));
        popupBackgroundBuilder.Children.Add(_CreateFileNumberImageBuilder());
        popupBackgroundBuilder.Children.Add(_CreateFileNumberLabelBuilder(dto.FileNumber));
        popupBackgroundBuilder.Children.Add(_CreateRarityImageBuilder());
        popupBackgroundBuilder.Children.Add(_CreateRarityLabelBuilder(dto.Rarity));
        popupBackgroundBuilder.Children.Add(_CreateFileButtonBuilder(dto));
        popupBackgroundBuilder.Children.Add(_CreateStillButtonBuilder(dto));

        // A StoryId of 0 gets a static no-story icon instead of a button; the icon takes the story
        // button's depth and position, so it fills the same slot.
        if (dto.StoryId != 0)
        {
            popupBackgroundBuilder.Children.Add(_CreateStoryButtonBuilder(dto));
        }
        else
        {
            popupBackgroundBuilder.Children.Add(_CreateNoStoryIconBuilder());
        }

        // A null or empty voice file name likewise swaps the voice button for a static icon in the
        // same slot.
        if (!string.IsNullOrEmpty(dto.VoiceFileName))
        {
            popupBackgroundBuilder.Children.Add(_CreateVoiceButtonBuilder(dto.VoiceFileName));
        }
        else
        {
            popupBackgroundBuilder.Children.Add(_CreateNoVoiceIconBuilder());
        }

        popupBackgroundBuilder.Children.Add(_CreateGetConditionBaseBuilder(dto.GetConditionTitle, dto.GetConditionCaption));
        popupBackgroundBuilder.Children.Add(_CreateCharacterCommentBaseBuilder(dto.CharacterComment, dto.CharacterCommentBaseTexture, dto.CharacterCommentNameText));
        popupBackgroundBuilder.Children.Add(_CreateHeroineCommentBaseBuilder(dto.HeroineComment, dto.HeroineCommentBaseTexture));

        // close is the combined action from _CreatePanelBuilder, so this button both flags the
        // panel for destruction and calls the caller's action.
        popupBackgroundBuilder.Children.Add(_CreateCloseButtonBuilder(close));

        popupBackgroundBuilder.Children.Add(_CreateThumbnailBuilder(dto.OtokoFileImageName));

        return popupBackgroundBuilder;
    }

    /// <summary>
    /// 立ち絵
    /// </summary>
    private static VFGameObjectBuilder _CreateThumbnailBuilder(string imageName)
    {
        var thumbnailBuilder = new VFGameObjectBuilder();
        thumbnailBuilder.NameAndDepth = Depth.Thumbnail;
        // A white placeholder texture fills the 190x285 area until the download started in
        // AddSetting replaces mainTexture.
        thumbnailBuilder.Texture = new VFTexture("whiteBG.png");
        thumbnailBuilder.Height = 285;
        thumbnailBuilder.Width = 190;

        // Runs once the game object exists, because the coroutine needs its UITexture. The URL is
        // the server path, a slash and the image name, so path p and name a.png give p/a.png.
        thumbnailBuilder.AddSetting += (GameObject gameObject) =>
        {
            var imageUrl = SrcServer.OtokoFile.Path + "/" + imageName;
            var texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(DrawWWWImage(imageUrl, texture));
        };

        thumbnailBuilder.Position = new VFPosition(-93f, 137f);

        return thumbnailBuilder;
    }

    /// <summary>
    /// Yields the WWW request while it is still loading, then copies the downloaded texture onto
    /// the UITexture. The using block disposes the request after that assignment.
    /// </summary>
    private static IEnumerator DrawWWWImage(string imageUrl, UITexture texture)
    {
        using (var www = new WWW(imageUrl))
        {
            while (!www.isDone)
            {
                yield return www;
            }

            texture.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// 区切り線
    /// </summary>
    private static IVFGameObjectBuilder _CreateTitleLineBuilder()
    {
        var titleLineBuilder = new VFGameObjectBuilder();
        titleLineBuilder.NameAndDepth = Depth.TitleLine;
        titleLineBuilder.Sprite = OtokoFileAtlas.TitleLine;
        titleLineBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        titleLineBuilder.Width = 380;
        titleLineBuilder.Position = new VFPosition(0f, 291f);

        return titleLineBuilder;
    }

    /// <summary>
    /// おとこ図鑑Noタイトル
    /// </summary>
    private static IVFGameObjectBuilder _CreateFileTitleLabelBuilder(IVFMessage fileTitle)
    {
        var fileTitleBuilder = new VFLabelBuilder();
        fileTitleBuilder.NameAndDepth = Depth.FileTitleLabel;
        // The label sits 13 units above the title line at y 291, centered over it.
        fileTitleBuilder.Position = new VFPosition(0f, 304f);
        fileTitleBuilder.Message = fileTitle;
        fileTitleBuilder.Alignment = NGUIText.Alignment.Center;
        fileTitleBuilder.Width = 360;
        fileTitleBuilder.Height = 18;
        fileTitleBuilder.FontSize = 18;

        return fileTitleBuilder;
    }

    /// <summary>
    /// おとこ図鑑Noイメージ
    /// </summary>
    private static IVFGameObjectBuilder _CreateFileNumberImageBuilder()
    {
        var fileNumberLineBuilder = new VFGameObjectBuilder();
        fileNumberLineBuilder.NameAndDepth = Depth.FileNumberLine;
        fileNumberLineBuilder.Sprite = OtokoFileAtlas.FileNumber;
        fileNumberLineBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        fileNumberLineBuilder.Width = 174;
        fileNumberLineBuilder.Position = new VFPosition(98f, 258f);

        return fileNumberLineBuilder;
    }

    /// <summary>
    /// おとこ図鑑Noラベル
    /// </summary>
    private static IVFGameObjectBuilder _CreateFileNumberLabelBuilder(int fileNumber)
    {
        var fileNumberLabelBuilder = new VFLabelBuilder();
        fileNumberLabelBuilder.NameAndDepth = Depth.FileNumberLabel;
        fileNumberLabelBuilder.Position = new VFPosition(100f, 258f);
        // The "000" format pads the number to at least three digits: 7 shows as 007, 42 as 042,
        // and 1234 stays 1234.
        fileNumberLabelBuilder.Message = new VFMessage(fileNumber.ToString("000"));
        fileNumberLabelBuilder.Alignment = NGUIText.Alignment.Left;
        fileNumberLabelBuilder.Width = 100;
        fileNumberLabelBuilder.Height = 30;
        fileNumberLabelBuilder.FontSize = 30;

        return fileNumberLabelBuilder;
    }

    /// <summary>
    /// おとこ図鑑レアリティイメージ
    /// </summary>
    private static IVFGameObjectBuilder _CreateRarityImageBuilder()
    {
        var rarityLineBuilder = new VFGameObjectBuilder();
        rarityLineBuilder.NameAndDepth = Depth.RarityLine;
        rarityLineBuilder.Sprite = OtokoFileAtlas.Rarity;
        rarityLineBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        rarityLineBuilder.Width = 174;
        rarityLineBuilder.Position = new VFPosition(98f, 218f);

        return rarityLineBuilder;
    }

    /// <summary>
    /// おとこ図鑑レアラベル
    /// </summary>
    private static IVFGameObjectBuilder _CreateRarityLabelBuilder(int rarity)
    {
        var rarityLabelBuilder = new VFLabelBuilder();
        rarityLabelBuilder.NameAndDepth = Depth.RarityLabel;
        rarityLabelBuilder.Position = new VFPosition(130f, 219f);
        // The rarity is shown as a five-character star string built by _CreateRarityStar.
        rarityLabelBuilder.Message = new VFMessage(_CreateRarityStar(rarity));
        rarityLabelBuilder.Alignment = NGUIText.Alignment.Left;
        rarityLabelBuilder.Width = 100;
        rarityLabelBuilder.Height = 20;
        rarityLabelBuilder.FontSize = 20;
        rarityLabelBuilder.FontColor = SiteSettings.SiteColorMain;

        return rarityLabelBuilder;
    }

    /// <summary>
    /// 本ボタン
    /// </summary>
    private static IVFGameObjectBuilder _CreateFileButtonBuilder(OtokoFileDto dto)
    {
        var fileButtonBuilder = new VFButtonBuilder();
        fileButtonBuilder.NameAndDepth = Depth.FileButton;
        fileButtonBuilder.Sprite = OtokoFileAtlas.FileButton;
        fileButtonBuilder.Position = new VFPosition(56f, 25f);
        fileButtonBuilder.SE = ResourceSE.SE_01;
        fileButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Checked through a delegate rather than fixed at build time. The button is enabled only
        // while the entry has an image name, which is also the value the click passes on.
        fileButtonBuilder.IsEnabled += () => { return !string.IsNullOrEmpty(dto.OtokoFileImageName); };
        fileButtonBuilder.OnClick += () =>
        {
            // Opens a second popup with the same image name and the entry's PopupBase texture.
            FileAndStillPopupBuildHelper.CreateFilePopup(dto.OtokoFileImageName, dto.PopupBase);
        };

        return fileButtonBuilder;
    }

    /// <summary>
    /// スチルボタン
    /// </summary>
    private static IVFGameObjectBuilder _CreateStillButtonBuilder(OtokoFileDto dto)
    {
        var stillButtonBuilder = new VFButtonBuilder();
        stillButtonBuilder.NameAndDepth = Depth.StillButton;
        stillButtonBuilder.Sprite = OtokoFileAtlas.StillButton;
        stillButtonBuilder.Position = new VFPosition(142f, 25f);
        stillButtonBuilder.SE = ResourceSE.SE_01;
        stillButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Same rule as the file button, keyed on StillFileName.
        stillButtonBuilder.IsEnabled += () => { return !string.IsNullOrEmpty(dto.StillFileName); };
        stillButtonBuilder.OnClick += () =>
        {
            FileAndStillPopupBuildHelper.CreateStillPopup(dto.StillFileName, dto.PopupBase);
        };

        return stillButtonBuilder;
    }

    /// <summary>
    /// ストーリーボタン
    /// </summary>
    private static IVFGameObjectBuilder _CreateStoryButtonBuilder(OtokoFileDto dto)
    {
        var storyButtonBuilder = new VFButtonBuilder();
        storyButtonBuilder.NameAndDepth = Depth.StoryButton;
        storyButtonBuilder.Sprite = OtokoFileAtlas.StoryButton;
        storyButtonBuilder.Position = new VFPosition(142f, 98f);
        storyButtonBuilder.SE = ResourceSE.SE_01;
        storyButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Marks IsEventAllRouteClearStoryRead in the session first, then hands the whole entry to
        // the download helper.
        storyButtonBuilder.OnClick += () =>
        {
            SessionManager.Story.IsEventAllRouteClearStoryRead = true;
            SecondDownloadBuildHelper.DownloadOtokoFile(dto);
        };

        return storyButtonBuilder;
    }

    /// <summary>
    /// ストーリーボタン無し
    /// </summary>
    private static IVFGameObjectBuilder _CreateNoStoryIconBuilder()
    {
        // The icon uses the story button's depth and position so it fills the same slot, and it
        // has no click handler.
        var noStoryIconBuilder = new VFGameObjectBuilder();
        noStoryIconBuilder.NameAndDepth = Depth.StoryButton;
        noStoryIconBuilder.Sprite = OtokoFileAtlas.NoStoryIcon;
        noStoryIconBuilder.Position = new VFPosition(142f, 98f);

        return noStoryIconBuilder;
    }

    /// <summary>
    /// Voice counterpart of the no-story icon, placed in the voice button's slot at (56, 98).
    /// </summary>
    private static IVFGameObjectBuilder _CreateNoVoiceIconBuilder()
    {
        var noVoiceIconBuilder = new VFGameObjectBuilder();
        noVoiceIconBuilder.NameAndDepth = Depth.VoiceButton;
        noVoiceIconBuilder.Sprite = OtokoFileAtlas.NoVoiceIcon;
        noVoiceIconBuilder.Position = new VFPosition(56f, 98f);

        return noVoiceIconBuilder;
    }

    /// <summary>
    /// ボイスボタン
    /// </summary>
    private static IVFGameObjectBuilder _CreateVoiceButtonBuilder(string voiceFileName)
    {
        // These locals are shared by the closures below, one set per button. isMaskDestroy answers
        // the touch mask's IsDestroy, audioSource is filled in by AddSetting, and timer drives the
        // sprite animation.
        var isMaskDestroy = false;

        AudioSource audioSource = null;

        var voiceButtonBuilder = new VFButtonBuilder();
        voiceButtonBuilder.NameAndDepth = Depth.VoiceButton;
        voiceButtonBuilder.Sprite = OtokoFileAtlas.VoiceButtonDefault;
        voiceButtonBuilder.Position = new VFPosition(56f, 98f);

        // The name is captured at build time. In this file the builder is only made when the name
        // is non-empty, so the check holds there.
        voiceButtonBuilder.IsEnabled += () => { return !string.IsNullOrEmpty(voiceFileName); };
        voiceButtonBuilder.OnClick += () =>
        {
            // Does nothing until AddSetting has created the source and LoadAudio has assigned a
            // clip, so a click during the download is ignored.
            if (audioSource != null && audioSource.clip != null)
            {
                // The flag is reset before a new mask panel is built. Otherwise a true value left
                // over from the previous playback would make the new mask's IsDestroy answer true
                // at once.
                isMaskDestroy = false;

                var builder = _CreateVoiceMaskPanelBuilder(() => { return isMaskDestroy; });
                builder.Create(null);

                // IsBgmOff is raised before playback starts, and UpdateSprite lowers it again when
                // playback stops.
                SessionManager.OtokoFile.IsBgmOff = true;

                audioSource.Play();
            }
        };

        voiceButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // Runs on the created game object. It adds an AudioSource with playOnAwake off and starts
        // loading the clip from the server path plus the file name.
        voiceButtonBuilder.AddSetting += (GameObject gameObject) =>
        {
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
            VFSceneManager.SceneController.StartCoroutine(LoadAudio(SrcServer.OtokoFile.Path + "/" + voiceFileName, audioSource));
        };

        var timer = 0f;
        // While the clip plays, timer accumulates frame time and picks one of four frames per half
        // second. For example, a timer of 1.2 gives VoiceButton2.
        voiceButtonBuilder.UpdateSprite += () =>
        {
            if (audioSource.isPlaying)
            {
                timer += Time.deltaTime;

                if (timer < 0.5f)
                {
                    return OtokoFileAtlas.VoiceButton0;
                }
                if (timer < 1f)
                {
                    return OtokoFileAtlas.VoiceButton1;
                }
                if (timer < 1.5f)
                {
                    return OtokoFileAtlas.VoiceButton2;
                }
                if (timer < 2f)
                {
                    return OtokoFileAtlas.VoiceButton3;
                }

                // At 2 seconds or more the cycle restarts at frame 0 with timer cleared.
                timer = 0f;
                return OtokoFileAtlas.VoiceButton0;
            }
            else
            {
                // A non-zero timer while nothing is playing means playback has just stopped. The
                // mask is released, IsBgmOff is lowered and the default sprite is restored, and
                // timer is cleared so this branch runs once per stop.
                if (timer != 0f)
                {
                    // 再生停止
                    isMaskDestroy = true;
                    SessionManager.OtokoFile.IsBgmOff = false;

                    timer = 0f;
                    return OtokoFileAtlas.VoiceButtonDefault;
                }
            }

            // Null is returned when idle with timer at zero, that is, before any playback or after
            // a stop has been handled.
            return null;
        };

        return voiceButtonBuilder;
    }

    /// <summary>
    /// 入手条件
    /// </summary>
    private static IVFGameObjectBuilder _CreateGetConditionBaseBuilder(IVFMessage title, IVFMessage caption)
    {
        var baseBuilder = new VFGameObjectBuilder();
        baseBuilder.NameAndDepth = Depth.GetConditionBase;
        baseBuilder.Sprite = OtokoFileAtlas.GetCondition;
        baseBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        baseBuilder.Width = 378;
        baseBuilder.Position = new VFPosition(0f, -166f);

        // The title and caption are children placed by LocalPosition relative to this sliced base
        // at y -166.
        baseBuilder.Children.Add(_CreateGetConditionTitleLabelBuilder(title));
        baseBuilder.Children.Add(_CreateGetConditionCaptionLabelBuilder(caption));

        return baseBuilder;
    }

    /// <summary>
    /// 入手条件タイトル
    /// </summary>
    private static IVFGameObjectBuilder _CreateGetConditionTitleLabelBuilder(IVFMessage message)
    {
        var gameObjectBuilder = new VFLabelBuilder();
        gameObjectBuilder.NameAndDepth = Depth.GetConditionLabel;
        gameObjectBuilder.LocalPosition = new VFPosition(41f, 16.5f);
        gameObjectBuilder.Message = message;
        gameObjectBuilder.Alignment = NGUIText.Alignment.Left;
        gameObjectBuilder.Width = 256;
        gameObjectBuilder.Height = 16;
        gameObjectBuilder.FontSize = 16;
        // Only the title takes the site's main color; the caption below keeps the default font
        // color.
        gameObjectBuilder.FontColor = SiteSettings.SiteColorMain;

        return gameObjectBuilder;
    }

    /// <summary>
    /// 入手条件キャプション
    /// </summary>
    private static IVFGameObjectBuilder _CreateGetConditionCaptionLabelBuilder(IVFMessage message)
    {
        var gameObjectBuilder = new VFLabelBuilder();
        gameObjectBuilder.NameAndDepth = Depth.GetConditionLabel;
        gameObjectBuilder.LocalPosition = new VFPosition(41f, -9f);
        gameObjectBuilder.Message = message;
        gameObjectBuilder.Alignment = NGUIText.Alignment.Left;
        gameObjectBuilder.Width = 256;
        gameObjectBuilder.Height = 32;
        gameObjectBuilder.FontSize = 16;

        return gameObjectBuilder;
    }

    /// <summary>
    /// キャラクターコメント
    /// </summary>
    private static IVFGameObjectBuilder _CreateCharacterCommentBaseBuilder(IVFMessage charaComment, IVFTexture texture, IVFMessage charaCommentName)
    {
        var baseBuilder = new VFGameObjectBuilder();
        baseBuilder.NameAndDepth = Depth.CharaCommentBase;
        baseBuilder.Texture = texture;
        baseBuilder.Width = 378;
        baseBuilder.Height = 128;
        baseBuilder.Position = new VFPosition(0f, -54f);

        baseBuilder.Children.Add(_CreateCharaCommentLabelBuilder(charaComment));
        baseBuilder.Children.Add(_CreateCharacterCommentNameTextBuilder(charaCommentName));

        // The caller's texture is drawn at 378x128. This sets the created UITexture to sliced with
        // a fixed border, so the edges keep their size when the middle is stretched.
        baseBuilder.AddSetting += (GameObject gameobject) =>
        {
            var uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(56f, 14f, 14f, 40f);
        };

        return baseBuilder;
    }

    /// <summary>
    /// キャラ名テキスト
    /// </summary>
    private static IVFGameObjectBuilder _CreateCharacterCommentNameTextBuilder(IVFMessage commentNameText)
    {
        var screenshotButton = new VFLabelBuilder();
        screenshotButton.NameAndDepth = Depth.CharaCommentNameText;
        // The name is right-aligned and held to one line by MaxLine, placed at y -48 within the
        // comment base.
        screenshotButton.LocalPosition = new VFPosition(44f, -48f);
        screenshotButton.Message = commentNameText;
        screenshotButton.Alignment = NGUIText.Alignment.Right;
        screenshotButton.Width = 256;
        screenshotButton.Height = 20;
        screenshotButton.FontSize = 16;
        screenshotButton.MaxLine = 1;

        return screenshotButton;
    }

    /// <summary>
    /// キャラのコメント
    /// </summary>
    private static IVFGameObjectBuilder _CreateCharaCommentLabelBuilder(IVFMessage message)
    {
        var gameObjectBuilder = new VFLabelBuilder();
        gameObjectBuilder.NameAndDepth = Depth.GetConditionLabel;
        gameObjectBuilder.LocalPosition = new VFPosition(-4f, 12f);
        gameObjectBuilder.Message = message;
        gameObjectBuilder.Alignment = NGUIText.Alignment.Left;
        gameObjectBuilder.Width = 320;
        gameObjectBuilder.Height = 48;
        gameObjectBuilder.FontSize = 16;
        // Setting pivot Top on the created UILabel anchors the label at its top center, so longer
        // text extends downward from LocalPosition.
        gameObjectBuilder.AddSetting += (GameObject gameObject) =>
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            label.pivot = UIWidget.Pivot.Top;
        };

        return gameObjectBuilder;
    }

    /// <summary>
    /// ヒロインコメント
    /// </summary>
    private static IVFGameObjectBuilder _CreateHeroineCommentBaseBuilder(IVFMessage heroineComment, IVFTexture texture)
    {
        var baseBuilder = new VFGameObjectBuilder();
        baseBuilder.NameAndDepth = Depth.HeroineCommentBase;
        baseBuilder.Texture = texture;
        baseBuilder.Width = 378;
        baseBuilder.Position = new VFPosition(0f, -263f);

        baseBuilder.Children.Add(_CreateHeroineCommentLabelBuilder(heroineComment));
        // Same slicing as the character comment base but with a different border, applied to the
        // created UITexture.
        baseBuilder.AddSetting += (GameObject gameobject) =>
        {
            var uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(100f, 0f, 12f, 0f);
        };

        return baseBuilder;
    }

    /// <summary>
    /// ヒロインコメント
    /// </summary>
    private static IVFGameObjectBuilder _CreateHeroineCommentLabelBuilder(IVFMessage message)
    {
        var gameObjectBuilder = new VFLabelBuilder();
        gameObjectBuilder.NameAndDepth = Depth.GetConditionLabel;
        gameObjectBuilder.LocalPosition = new VFPosition(43f, 34f);
        gameObjectBuilder.Message = message;
        gameObjectBuilder.Alignment = NGUIText.Alignment.Left;
        gameObjectBuilder.Width = 256;
        gameObjectBuilder.Height = 68;
        gameObjectBuilder.FontSize = 16;
        // Top pivot, as in the character comment label, so the text runs down from its top edge.
        gameObjectBuilder.AddSetting += (GameObject gameObject) =>
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            label.pivot = UIWidget.Pivot.Top;
        };

        return gameObjectBuilder;
    }

    private static IVFGameObjectBuilder _CreateCloseButtonBuilder(System.Action close)
    {
        var button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        button.Position = new VFPosition(5f, -374f);
        // This button uses ResourceSE.SE_02, while the other buttons in the popup use SE_01.
        button.SE = ResourceSE.SE_02;
        button.AddSetting += ButtonUtility.PressedScaleUpEffect;
        button.OnClick += close;
        return button;
    }

    /// <summary>
    /// Builds a screen-sized mask panel at the common popup depth whose removal depends on the
    /// isDestroy function passed in. The voice button passes a closure over its isMaskDestroy flag.
    /// </summary>
    private static VFPanelBuilder _CreateVoiceMaskPanelBuilder(System.Func<bool> isDestroy)
    {
        var baseBuilder = new VFPanelBuilder();
        baseBuilder.NameAndDepth = PanelDepth.CommonPopup;
        baseBuilder.IsDestroy = isDestroy;

        baseBuilder.Children.Add(_CreateVoiceMaskBuilder());

        return baseBuilder;
    }

    /// <summary>
    /// 表示中にタッチを無効にするためのマスク
    /// </summary>
    private static IVFGameObjectBuilder _CreateVoiceMaskBuilder()
    {
        // No sprite or texture is set; only the width and height from ScreenUtil are set.
        var maskBuilder = new VFGameObjectBuilder();
        maskBuilder.NameAndDepth = Depth.VoiceMask;
        maskBuilder.Height = ScreenUtil.MaskHeight;
        maskBuilder.Width = ScreenUtil.MaskWidth;

        return maskBuilder;
    }

    /// <summary>
    /// レアリティ表示文字列
    /// </summary>
    private static string _CreateRarityStar(int rarity)
    {
        // Writes five characters, filled for each index below rarity and hollow for the rest.
        // Rarity 3 gives ★★★☆☆, 0 or less gives five hollow stars, and anything above 5 still
        // gives five filled.
        var sBuilder = new StringBuilder();

        for (int cnt = 0; cnt < 5; cnt++)
        {
            if (cnt < rarity)
            {
                sBuilder.Append('★');
            }
            else
            {
                sBuilder.Append('☆');
            }
        }

        return sBuilder.ToString();
    }

    /// <summary>
    /// Mirrors DrawWWWImage for audio. It waits for the request, then assigns the compressed clip
    /// to the source, and that assignment is what lets the voice button's click go ahead.
    /// </summary>
    private static IEnumerator LoadAudio(string audioUrl, AudioSource audioSource)
    {
        // オーディオ読み込み
        using (var www = new WWW(audioUrl))
        {
            while (!www.isDone)
            {
                yield return www;
            }

            audioSource.clip = www.GetAudioClipCompressed();
        }
    }

    /// <summary>
    /// These values are passed through NameAndDepth. As a plain enum, its values rise from 0 in
    /// declaration order, from Mask first to VoiceMask last.
    /// </summary>
    private enum Depth
    {
        Mask,
        CloseButton,
        PopupBg,
        Thumbnail,

        TitleLine,
        FileNumberLine,
        RarityLine,
        GetConditionBase,
        CharaCommentBase,
        CharaCommentName,
        HeroineCommentBase,

        FileButton,
        StillButton,
        StoryButton,
        VoiceButton,

        FileTitleLabel,
        FileNumberLabel,
        RarityLabel,
        GetConditionLabel,
        CharaCommentLabel,
        HeroineCommentLabel,
        CharaCommentNameText,
        VoiceMask,
    }
}
