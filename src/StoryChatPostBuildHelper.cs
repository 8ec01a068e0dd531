/*
 * Builds the layout of a single chat post (own or a friend's text, photo or stamp) as a tree of VF
 * builders. Each public method lists its child builders and hands them to CreatePostPanel, which
 * may add a date header and wraps them in a full-width panel. When the children are created, their
 * AddSetting callbacks set or add to the shared currentDto.Height. The panel waits until every
 * child has reported back before it sizes its sprite and collider and computes its centre Y.
 * Unread posts start transparent, and the panel's Update fades them in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryChatPostBuildHelper
{
    /// <summary>
    /// Extra height around the text label inside a balloon; friend photo and stamp posts also add
    /// it to the post height.
    /// </summary>
    private const int BalloonPadding = 40;
    private const int PostMargin = 20;
    private const int DateHeight = 20;
    private const int FriendNameLabelSize = 15;
    private const int BalloonWidth = 299;
    /// <summary>
    /// X offset of the balloon centre; CalcTimePosition uses it to place the time label beside a
    /// balloon.
    /// </summary>
    private const float BalloonPosX = 20.5f;
    private const int StampWidth = 297;
    private const float StampPosX = 70.0f;
    private const int ThumbnailWidth = 260;
    private const float ThumbnailPosX = 20.0f;
    /// <summary>
    /// Height of the date header and the X gap between a post's edge and its time label.
    /// </summary>
    private const int DistancePostToTime = 30;
    /// <summary>
    /// Read once when the class is initialised; CreatePostPanel uses it only for the collider width
    /// and reads DrawWidth again for the panel width.
    /// </summary>
    private static readonly float DisplayWidth = VFSettingManager.Config.Scale.DrawWidth;

    /// <summary>
    /// The children are created in list order: the balloon first, so its text can set the post
    /// height before the icon reads it.
    /// </summary>
    public static VFGameObjectBuilder CreateMyMessagePanelBuilder(StoryChatPostDto currentDto)
    {
        var children = new List<IVFGameObjectBuilder>{
            CreateMyBalloonBuilder(currentDto),
            CreateMyIconBuilder(currentDto),
            CreateTimeBuilder(currentDto)};

        return CreatePostPanel(currentDto, children);
    }

    public static VFGameObjectBuilder CreateMyPhotoPanelBuilder(StoryChatPostDto currentDto, ZoomImageDto zoomImageDto, Action onClick)
    {
        var children = new List<IVFGameObjectBuilder>{
            CreateMyThumnailBuilder(currentDto, zoomImageDto, onClick),
            CreateTimeBuilder(currentDto)};

        return CreatePostPanel(currentDto, children);
    }

    public static VFGameObjectBuilder CreateMyStampPanelBuilder(StoryChatPostDto currentDto)
    {
        var children = new List<IVFGameObjectBuilder>{
            CreateMyStampBuilder(currentDto),
            CreateTimeBuilder(currentDto)};

        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    /// The balloon comes before the name and the icon, so its text's height is added before the
    /// name and icon compute their Y from currentDto.Height.
    /// </summary>
    public static VFGameObjectBuilder CreateOtherMessagePanelBuilder(StoryChatPostDto currentDto)
    {
        var children = new List<IVFGameObjectBuilder>{
            CreateOtherBalloonBuilder(currentDto),
            CreateOtherNameBuilder(currentDto),
            CreateOtherIconBuilder(currentDto),
            CreateTimeBuilder(currentDto)};
            
        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    /// searchEffectBuilder runs only when an unread photo is tapped; onClick runs on every tap,
    /// before the zoom handling.
    /// </summary>
    public static VFGameObjectBuilder CreateOtherPhotoPanelBuilder(
        StoryChatPostDto currentDto, 
        ZoomImageDto zoomImageDto, 
        SearchEffectBuilder searchEffectBuilder, 
        Action onClick)
    {
        var children = new List<IVFGameObjectBuilder>{
            CreateOtherThumnailBuilder(currentDto, zoomImageDto, searchEffectBuilder, onClick),
            CreateOtherNameBuilder(currentDto),
            CreateTimeBuilder(currentDto)};
            
        return CreatePostPanel(currentDto, children);
    }

    public static VFGameObjectBuilder CreateOtherStampPanelBuilder(StoryChatPostDto currentDto)
    {
        var children = new List<IVFGameObjectBuilder>{
            CreateOtherStampBuilder(currentDto),
            CreateOtherNameBuilder(currentDto),
            CreateTimeBuilder(currentDto)};
            
        return CreatePostPanel(currentDto, children);
    }

    /// <summary>
    /// Unlike the time label, the position is computed when this builder is made, so it uses the
    /// post height at that moment with a Y offset of 20.
    /// </summary>
    public static IVFGameObjectBuilder CreateReadMarkBuilder(StoryChatPostDto readMarkPost) 
    {
        return new VFLabelBuilder{
            NameAndDepth = StoryChatDepth.ReadMark,
            Message = Message.StoryChatReadMark,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ResizeFreely,
            LocalPosition = CalcTimePosition(readMarkPost, true)
        };
    }

    /// <summary>
    /// Fields on the dto are shared through the callbacks: children grow Height, and this panel
    /// reads it once all of them are created, then writes the final position into LocalPos.
    /// </summary>
    private static VFGameObjectBuilder CreatePostPanel(StoryChatPostDto currentDto, List<IVFGameObjectBuilder> children)
    {
        // Captured by the constructor callback and by Update, so the fade can reach the sprite
        // after creation.
        var alpha = 0.0f;
        UISprite sprite = null;
        var timer = 0.0f;

        // The date header is added last, so its AddSetting adds its height on top of whatever the
        // content children have added.
        if (currentDto.IsDateDisplay)
        {
            children.Add(CreateDateBackBuilder(currentDto));
        }

        // childrenNum is read after the optional date header is added, so the completion check
        // waits for it as well.
        var actualChildrenNum = 0;
        var childrenNum = children.Count;

        VFGameObjectBuilder builder = null;
        // The builder variable is assigned in two steps because the child callback below needs it
        // to set LocalPosition. Read posts start fully visible; unread ones start at alpha 0 for
        // the Update fade.
        builder = new VFGameObjectBuilder(delegate(GameObject gameObject) {
            sprite = gameObject.GetComponent<UISprite>();
            if (currentDto.IsRead)
            {
                sprite.alpha = 1;
            }
            else
            {
                sprite.alpha = 0;
            }
            }){
            NameAndDepth = StoryChatDepth.Post,
            Height = 1,
            Width = (int)VFSettingManager.Config.Scale.DrawWidth,

            AddSetting = new Action<GameObject>(gameObject => {
                gameObject.AddComponent<UIDragScrollView>();

                foreach (var child in children)
                {
                    // Each child reports back through this callback. Only the last one to report
                    // triggers the sizing below, so that step sees the final Height.
                    child.Create(gameObject, delegate(GameObject childObject) {
                        actualChildrenNum += 1;
                        if (childrenNum == actualChildrenNum)
                        {
                            var bg = gameObject.GetComponent<UISprite>();
                            // Math.Abs is used because Height may already be negative, as in the
                            // step below.
                            bg.SetDimensions((int)VFSettingManager.Config.Scale.DrawWidth, Math.Abs(currentDto.Height));

                            var collider = gameObject.GetComponent<BoxCollider>();
                            collider.size = new Vector3(DisplayWidth, Math.Abs(currentDto.Height));

                            // Height is negated for unread posts. With StartPositionY -200 and
                            // Height 100, the centre is -150 for a read post and -250 for an
                            // unread one.
                            if (currentDto.IsRead == false)
                            {
                                currentDto.Height = -(currentDto.Height);
                            }

                            builder.LocalPosition = new VFPosition(0.0f, 
                                  CalcCenterPositionY(currentDto.StartPositionY, currentDto.Height), 0.0f);
                            // Stores the panel's final position on the dto.
                            currentDto.LocalPos = builder.LocalPosition;
                        }
                    });
                }
            }),

            Update = new Action(delegate {
                // Read posts need no fade. Unread ones fade from alpha 0 to 1 over 0.2 seconds;
                // after 0.1 seconds the alpha is 0.5, and it stays at 1 once the timer reaches
                // 0.2.
                if (currentDto.IsRead == true)
                {
                    return;
                }
                timer += Time.deltaTime;
                if (timer >= 0.2f)
                {
                    timer = 0.2f;
                }
                alpha = timer / 0.2f;
                sprite.alpha = alpha * 1.0f;
            }),
        };

        return builder;
    }

    /// <summary>
    /// Adds half the signed height to the start Y, so a negative height moves the centre below the
    /// start.
    /// </summary>
    private static float CalcCenterPositionY(float previousPosY, float height)
    {
        return (float)(previousPosY + (height / 2.0f));
    }

    /// <summary>
    /// Starts at Y equal to the absolute post height. On setup it adds its own 30 to Height and
    /// recentres: with a Height of 100 that gives 130 and a Y of (130 − 30) / 2 = 50.
    /// </summary>
    private static IVFGameObjectBuilder CreateDateBackBuilder(StoryChatPostDto currentDto)
    {
        var backY = Math.Abs(currentDto.Height);

        var dateBack = new VFGameObjectBuilder{
            NameAndDepth = StoryChatDepth.DateBack,
            Height = DistancePostToTime,
            Width = 100,
            LocalPosition = new VFPosition(0.0f, backY, 0.0f),
            };

        dateBack.Children.Add(CreateDateBuilder(currentDto));
        dateBack.AddSetting = new Action<GameObject>(gameObject => {
        gameObject.AddComponent<UIDragScrollView>();
        currentDto.Height += dateBack.Height;
        dateBack.LocalPosition = new VFPosition(0.0f, (currentDto.Height - dateBack.Height) / 2, 0.0f); 
        });

        return dateBack;
    }

    private static IVFGameObjectBuilder CreateDateBuilder(StoryChatPostDto currentDto)
    {

        return new VFLabelBuilder{
            NameAndDepth = StoryChatDepth.DateLabel,
            Message = new VFMessage(currentDto.PostDate),
            Font = ResourceFont.MainFont,
            FontColor = Color.black,
            FontSize = FriendNameLabelSize,
            Alignment = NGUIText.Alignment.Center,
            LocalPosition = new VFPosition(0.0f, -5.0f ,0.0f),

            AddSetting = new Action<GameObject>(gameObject => {
                // When PostDate is "0" the label is still created but drawn fully transparent.
                if( currentDto.PostDate == "0" ) {
                    gameObject.GetComponent<UILabel>().alpha = 0;
                }
            })
        };
    }

    /// <summary>
    /// When a date header is shown, Y is lowered by ThumbnailPosX (20); X is kept and Z is reset to
    /// 0.
    /// </summary>
    private static VFPosition AdjustByDateDisplay(StoryChatPostDto currentDto, VFPosition plainPosition)
    {
        if (currentDto.IsDateDisplay)
        {
            return new VFPosition(plainPosition.X, plainPosition.Y - ThumbnailPosX, 0.0f);
        }
        return plainPosition;
    }

    /// <summary>
    /// Adds up the local positions from here to the root. The sum equals the world position only
    /// when no ancestor is scaled or rotated.
    /// </summary>
    private static Vector3 GetAbsolutePosition(Transform transform)
    {
        if (transform.parent == null)
        {
            return transform.localPosition;
        }
        return transform.localPosition + GetAbsolutePosition(transform.parent);
    }

    /// <summary>
    /// The post kind sets the X offset and width: a thumbnail takes priority over a stamp, and a
    /// plain balloon is the fallback. For example, for your own balloon X is 20.5 − 149.5 − 30 =
    /// −159, a thumbnail gives −140 and a stamp gives −108.5.
    /// </summary>
    private static VFPosition CalcTimePosition(StoryChatPostDto currentDto, bool isReadMark)
    {
        float currentPosX = 0;
        int currentWidth = 0;
        float currentPosY = 0;
        if (currentDto.Thumbnail != null)
        {
            currentPosX = ThumbnailPosX;
            currentWidth = ThumbnailWidth;
        }
        else if (currentDto.Stamp != null)
        {
            currentPosX = StampPosX;
            currentWidth = StampWidth;
        }
        else
        {
            currentPosX = BalloonPosX;
            currentWidth = BalloonWidth;
        }
        // Friend posts sit 30 above the post's bottom edge and own posts 45; read marks use 20 in
        // both cases.
        currentPosY = currentDto.Friend != null ? DistancePostToTime : 45;
        if (isReadMark)
        {
            currentPosY = ThumbnailPosX;
        }

        var posX = currentPosX - (currentWidth / 2.0f) - DistancePostToTime;
        var posY = (-(Math.Abs(currentDto.Height) / 2.0f)) + (currentPosY);

        // For friend posts X is mirrored, so the time goes to the right of a left-side post, for
        // example 159 instead of −159.
        return new VFPosition(currentDto.Friend != null ? -posX : posX, posY, 0.0f);
    }

    /// <summary>
    /// The icon is fixed at X 197. Its Y is computed when it is set up, so it depends on the height
    /// the balloon's text has already written.
    /// </summary>
    private static IVFGameObjectBuilder CreateMyIconBuilder(StoryChatPostDto currentDto)
    {
        var iconWidth = 60; 
        var iconHeight = 60;

        VFGameObjectBuilder icon = null;
        icon = new VFGameObjectBuilder{
            NameAndDepth = StoryChatDepth.Icon,
            Texture = new DlTexture("object_tt_icon_heroin.png"),
            Width = iconWidth,
            Height = iconHeight,

            AddSetting = new Action<GameObject>(gameObject => {
                gameObject.AddComponent<UIDragScrollView>();

                //Y位置計算
                var localPosY = (PostMargin + currentDto.Height - icon.Height) / 2 - ThumbnailPosX; 
                // With a Height of 100 and an icon height of 60, the Y is (20 + 100 − 60) / 2 − 20
                // = 10, and a date header lowers it by a further 20.
                icon.LocalPosition = new VFPosition(197.0f, localPosY,0.0f); 
                icon.LocalPosition = AdjustByDateDisplay(currentDto, icon.LocalPosition);
            })
        };

        return icon;
    }

    /// <summary>
    /// The label wraps at width 240, up to 10 lines, and grows in height. On setup it resizes the
    /// parent balloon sprite to fit.
    /// </summary>
    private static IVFGameObjectBuilder CreateMyTextBuilder(StoryChatPostDto currentDto) {
        
        VFLabelBuilder content = null;
        content = new VFLabelBuilder{
            NameAndDepth = StoryChatDepth.Content,
            Message = currentDto.Text,
            Font = ResourceFont.MainFont,
            FontColor = Color.white,
            FontSize = 18,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            Width = 240,
            MaxLine = 10,
            LocalPosition = new VFPosition(-10.0f,0.0f,0.0f),

            AddSetting = new Action<GameObject>(gameObject => {
                // Content.Parent must be the balloon, whose sprite is resized here: a label height
                // of 50 at scale 1 gives a balloon of 90. Height is then set to 110 by assignment,
                // not added, which overwrites any earlier value.
                var bg = content.Parent.GetComponent<UISprite>();
                bg.type = UIBasicSprite.Type.Sliced;
                bg.SetDimensions(
                    (int)bg.localSize.x,
                    (int)((content.Height * content.LocalScale.y) + BalloonPadding));
                
                //文が長い時の高さは、Containerの文字部分のlocalScale.y * builderの高さで取得
                currentDto.Height = (int)(content.Height * content.LocalScale.y) + BalloonPadding + PostMargin;
            })
        };

        return content;
    }

    /// <summary>
    /// The balloon's height is left to its text child, which resizes the balloon's sprite once the
    /// label exists.
    /// </summary>
    private static IVFGameObjectBuilder CreateMyBalloonBuilder(StoryChatPostDto currentDto) {
        //自分分は常に右位置に表示。
        var localPosition = new VFPosition(20.5f,0.0f,0.0f); 

        var balloon = new VFGameObjectBuilder {
                NameAndDepth = StoryChatDepth.Balloon,
                Sprite = StoryChatAtlas.Mine,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = BalloonWidth,
                LocalPosition = AdjustByDateDisplay(currentDto, localPosition),
                Children = {
                    CreateMyTextBuilder(currentDto)
                },
                AddSetting = new Action<GameObject>(gameObject => {
                    gameObject.AddComponent<UIDragScrollView>();
                })
            };

        return balloon;
    }

    /// <summary>
    /// The position is worked out in AddSetting, not at build time, so CalcTimePosition sees Height
    /// after earlier siblings have changed it. If PostTime is null, no Message is set.
    /// </summary>
    private static IVFGameObjectBuilder CreateTimeBuilder(StoryChatPostDto currentDto) {

        VFLabelBuilder time = null;
        time = new VFLabelBuilder{
            NameAndDepth = StoryChatDepth.DateLabel,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ResizeFreely,

            AddSetting = new Action<GameObject>(gameObject => {
                var localPosition = CalcTimePosition(currentDto, false);
                time.LocalPosition = AdjustByDateDisplay(currentDto, localPosition);
            })
        };

        if (currentDto.PostTime != null)
        {
            time.Message = new VFMessage(currentDto.PostTime);
        }

        return time;
    }

    private static IVFGameObjectBuilder CreateMyThumnailBuilder(StoryChatPostDto currentDto, ZoomImageDto zoomImageDto, Action onClick)
    {
        //ゲームオブジェクト生成し、コールバックでTransformを取得
        GameObject thumbnail = null;

        //自分分は常に右位置に表示。
        var localPosition = new VFPosition(ThumbnailPosX,0.0f,0.0f); 
        
        VFButtonBuilder thumnail = null;
        // The constructor callback keeps the created GameObject so a later tap can read its
        // transform.
        thumnail = new VFButtonBuilder(delegate(GameObject gameObject) {
            thumbnail = gameObject;
            }){
            NameAndDepth = StoryChatDepth.Content,
            Texture = currentDto.Thumbnail,
            Width = ThumbnailWidth,
            LocalPosition = AdjustByDateDisplay(currentDto, localPosition),
            
            AddSetting = new Action<GameObject>(gameObject => {
                gameObject.AddComponent<UIDragScrollView>();
                // Records the thumbnail's own position and replaces Height with the thumbnail
                // height plus 20.
                currentDto.LocalPos = thumnail.LocalPosition;
                currentDto.Height = thumnail.Height + PostMargin;
            }),
            OnClick = onClick,
        };

        // This is added after onClick, so the caller's handler runs first. Zooming is skipped when
        // there is no zoomImageDto, and zooming starts from the thumbnail's position worked out by
        // GetAbsolutePosition.
        thumnail.OnClick += delegate{ 
            if (zoomImageDto != null)
            {
                var absolutePosition = GetAbsolutePosition(thumbnail.transform);
                zoomImageDto.StartPosition = new VFPosition(absolutePosition.x, absolutePosition.y, 0.0f);

                ZoomImageBuildHelper.CreateOnStoryChat(zoomImageDto);
            }
        };

        return thumnail;
    }

    /// <summary>
    /// Works like your own thumbnail but without a button: Height becomes the stamp height plus 20.
    /// </summary>
    private static IVFGameObjectBuilder CreateMyStampBuilder(StoryChatPostDto currentDto)
    {
        //自分分は常に右位置に表示。
        var localPosition = new VFPosition(70.0f,0.0f,0.0f);

        VFGameObjectBuilder stamp = null;
        stamp = new VFGameObjectBuilder{
            NameAndDepth = StoryChatDepth.Content,
            Texture = currentDto.Stamp,
            Width = StampWidth,
            LocalPosition = AdjustByDateDisplay(currentDto, localPosition),

            AddSetting = new Action<GameObject>(gameObject => {
                gameObject.AddComponent<UIDragScrollView>();
                currentDto.LocalPos = stamp.LocalPosition;
                currentDto.Height = stamp.Height + PostMargin;
            })
        };

        return stamp;
    }

    /// <summary>
    /// The friend icon is set at X −199. Its Y uses an offset of 5 where your own icon uses 20, so
    /// with a Height of 100 it is (5 + 100 − 60) / 2 − 20 = 2.5.
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherIconBuilder(StoryChatPostDto currentDto)
    {
        var iconWidth = 60; 
        var iconHeight = 60;

        VFGameObjectBuilder icon = null;
        icon = new VFGameObjectBuilder{
            NameAndDepth = StoryChatDepth.Icon,
            Texture = currentDto.FriendIcon,
            Width = iconWidth,
            Height = iconHeight,

            AddSetting = new Action<GameObject>(gameObject => {
                gameObject.AddComponent<UIDragScrollView>();

                //Y位置計算
                var localPosY = ((5 + currentDto.Height) - icon.Height) / 2 - ThumbnailPosX; 
                icon.LocalPosition = new VFPosition(-199, localPosY,0.0f); 
                icon.LocalPosition = AdjustByDateDisplay(currentDto, icon.LocalPosition);
            })
        };

        return icon;
    }
    /// <summary>
    /// The name is placed above the content using Height as it stands at setup. It then adds 15, so
    /// the icon and the date header, which come later in the list, see the taller post.
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherNameBuilder(StoryChatPostDto currentDto)
    {
        VFLabelBuilder name = null;
        name = new VFLabelBuilder{
            NameAndDepth = StoryChatDepth.Name,
            Message = new VFMessage(currentDto.Friend),
            Font = ResourceFont.MainFont,
            FontColor = Color.black,
            FontSize = FriendNameLabelSize,

            AddSetting = new Action<GameObject>(gameObject => {
                // With a Height of 110 the Y is (20 + 110) / 2 − 15 + 5 = 55.
                var localPosition = new VFPosition(-120, (PostMargin + currentDto.Height)/2.0f - FriendNameLabelSize + 5,0.0f);
                name.LocalPosition = AdjustByDateDisplay(currentDto, localPosition);
                currentDto.Height += FriendNameLabelSize;
            })
        };

        return name;
    }
    /// <summary>
    /// Mirrors your own balloon on the left, using the Others sprite; its text child adds to the
    /// post height.
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherBalloonBuilder(StoryChatPostDto currentDto) {
        //相手分は常に左位置に表示。
        var localPosition = new VFPosition(-20.5f,0.0f,0.0f); 
        
        var balloon = new VFGameObjectBuilder {
            NameAndDepth = StoryChatDepth.Balloon,
            Sprite = StoryChatAtlas.Others,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = BalloonWidth,
            Children = {
                CreateOtherTextBuilder(currentDto)
            },
            LocalPosition = AdjustByDateDisplay(currentDto, localPosition),
            AddSetting = new Action<GameObject>(gameObject => {
                gameObject.AddComponent<UIDragScrollView>();
            })
        };

        return balloon;
    }


    /// <summary>
    /// Same sizing as your own text, except that it adds to Height instead of replacing it, and it
    /// sets no font colour.
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherTextBuilder(StoryChatPostDto currentDto) {
        
        VFLabelBuilder content = null;
        content = new VFLabelBuilder{
            NameAndDepth = StoryChatDepth.Content,
            Message = currentDto.Text,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            Width = 240,
            MaxLine = 10,
            LocalPosition = new VFPosition(10.0f,0.0f,0.0f),

            AddSetting = new Action<GameObject>(gameObject => {
                // A label height of 50 at scale 1 gives a balloon of 90 and adds 110 to Height.
                var bg = content.Parent.GetComponent<UISprite>();
                bg.type = UIBasicSprite.Type.Sliced;
                bg.SetDimensions(
                    (int)bg.localSize.x,
                    (int)((content.Height * content.LocalScale.y) + BalloonPadding));
                
                //文が長い時の高さは、Containerの文字部分のlocalScale.y * builderの高さで取得
                currentDto.Height += (int)(content.Height * content.LocalScale.y) + BalloonPadding + PostMargin;
            })
        };

        return content;
    }

    /// <summary>
    /// The button gets a constructor callback so the GameObject can be read on tap. The tap
    /// handlers and the tutorial setup are decided when the builder is made.
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherThumnailBuilder(StoryChatPostDto currentDto, ZoomImageDto zoomImageDto, SearchEffectBuilder searchEffectBuilder, Action onClick)
    {
        //ゲームオブジェクト生成し、コールバックでTransformを取得
        GameObject thumbnail = null;

        //相手分は常に左位置に表示。
        var localPosition = new VFPosition(-20.0f,2.0f,0.0f); 
        
        VFButtonBuilder thumnail = null;
        thumnail = new VFButtonBuilder(delegate(GameObject gameObject) {
            thumbnail = gameObject;
            }){
            NameAndDepth = StoryChatDepth.Image,
            Texture = currentDto.Thumbnail,
            Width = ThumbnailWidth,
            LocalPosition = AdjustByDateDisplay(currentDto, localPosition),
            
            AddSetting = new Action<GameObject>(gameObject => {
                // Adds the thumbnail height plus 40 to Height, where your own thumbnail sets the
                // height plus 20.
                currentDto.Height += (int)(thumnail.Height + BalloonPadding);
                gameObject.AddComponent<UIDragScrollView>();
                var uiButton = gameObject.GetComponent<UIButton>();
                
                // Hover and pressed colours are set to white so the photo keeps its plain look
                // when touched.
                uiButton.hover = Color.white;
                uiButton.pressed = Color.white;
            })
        };

        thumnail.OnClick += onClick;
        
        thumnail.OnClick += delegate{ 

            // Zooming happens only when the post has a full image. An unread post also runs the
            // search effect, and during the TUTORIAL_TD02 step a tap moves the tutorial on.
            if (currentDto.Image != null)
            {
                var absolutePosition = GetAbsolutePosition(thumbnail.transform);
                zoomImageDto.StartPosition = new VFPosition(absolutePosition.x, absolutePosition.y, 0.0f);
                ZoomImageBuildHelper.CreateOnStoryChat(zoomImageDto);

                if (currentDto.IsRead == false)
                {
                    searchEffectBuilder.Create();
                }
                
                if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
                {
                    StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02WaitTriggerPicTap);
                }
            }
        };

        // During TUTORIAL_TD02, building this thumbnail opens the tutorial at its first popup,
        // before the panel is created.
        if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
        {
            StoryChatTutorialHelper.Create();
            StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02Popup1);
        }

        return thumnail;
    }

    /// <summary>
    /// Placed at X −70 and Y 2 on the left. On setup it adds the stamp height plus 40 to Height.
    /// </summary>
    private static IVFGameObjectBuilder CreateOtherStampBuilder(StoryChatPostDto currentDto)
    {
        //相手分は常に左位置に表示。
        var localPosition = new VFPosition(-70.0f,2.0f,0.0f);

        VFGameObjectBuilder stamp = null;
        stamp = new VFGameObjectBuilder{
            NameAndDepth = StoryChatDepth.Image,
            Texture = currentDto.Stamp,
            Width = StampWidth,
            LocalPosition = AdjustByDateDisplay(currentDto, localPosition),

            AddSetting = new Action<GameObject>(gameObject => {
                gameObject.AddComponent<UIDragScrollView>();
                currentDto.Height += (int)(stamp.Height + BalloonPadding);
            })
        };

        return stamp;
    }
}
