/*
 * Builds the NGUI builder trees for one chat post row (your own or another participant's text
 * balloon, photo thumbnail or stamp), plus read-mark labels. Each public panel method collects
 * child builders and passes them to CreatePostPanel, which can append a date band and then sizes
 * and positions the panel once every child reports it has been created. All children share the
 * post DTO: content builders write its Height during setup, and later siblings such as the icon,
 * name, time label and date band read or extend that Height, so the order in which children are
 * added shapes the layout. An unread post's panel fades in, and its Height is negated so its
 * centre lands below StartPositionY instead of above it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
//_no_namespace_
public static class DoubtTwoStoryChatPostBuildHelper
{
    /// <summary>
    /// Vertical padding added to a text label's scaled height to get its balloon sprite height.
    /// </summary>
    private static readonly int BalloonPadding = 40;

    /// <summary>
    /// Extra gap added to a post's height beyond its content; it also enters the Y formulas of the
    /// own icon and the friend name.
    /// </summary>
    private static readonly int PostMargin = 20;

    private static readonly int DateHeight = 20;

    /// <summary>
    /// Used as the font size of the friend name and date labels, and as the height the friend name
    /// adds to a post.
    /// </summary>
    private static readonly int FriendNameLabelSize = 15;

    /// <summary>
    /// Height of the date band behind the date label, added to the post height when a date is
    /// shown.
    /// </summary>
    private static readonly int DistancePostToTime = 30;

    /// <summary>
    /// Read from the config once, when the class is first used; it sets the width of the panel's
    /// box collider.
    /// </summary>
    private static readonly float DisplayWidth = VFSettingManager.Config.Scale.DrawWidth;

    //自分
    #region Create StoryChat Post Panel

    public static VFGameObjectBuilder CreateMyMessagePanelBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        // The balloon goes first because its text child assigns currentDto.Height, and the icon
        // and time setups read that value to place themselves.
        var children = new List<IVFGameObjectBuilder>();
        children.Add(CreateMyBalloonBuilder(currentDto));
        children.Add(CreateMyIconBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));

        return CreatePostPanel(currentDto, children);
    }

    public static VFGameObjectBuilder CreateMyPhotoPanelBuilder(
        DoubtTwoStoryChatPostDto currentDto,
        ZoomImageDto zoomImageDto,
        Action onClick)
    {
        var children = new List<IVFGameObjectBuilder>();
        // The thumbnail's setup assigns Height as its own height plus PostMargin, and the time
        // label then positions itself from that value.
        children.Add(CreateMyThumnailBuilder(currentDto, zoomImageDto, onClick));
        children.Add(CreateTimeBuilder(currentDto));

        return CreatePostPanel(currentDto, children);
    }

    public static VFGameObjectBuilder CreateMyStampPanelBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var children = new List<IVFGameObjectBuilder>();
        // The stamp's setup assigns Height as its height plus PostMargin before the time label
        // reads it.
        children.Add(CreateMyStampBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));

        return CreatePostPanel(currentDto, children);
    }

    //他人
    public static VFGameObjectBuilder CreateOtherMessagePanelBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var children = new List<IVFGameObjectBuilder>();
        // The name is added before the icon, so the icon's Y formula sees a Height that already
        // includes the name's FriendNameLabelSize.
        children.Add(CreateOtherBalloonBuilder(currentDto));
        children.Add(CreateOtherNameBuilder(currentDto));
        children.Add(CreateOtherIconBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));

        return CreatePostPanel(currentDto, children);
    }

    public static VFGameObjectBuilder CreateOtherPhotoPanelBuilder(
        DoubtTwoStoryChatPostDto currentDto,
        ZoomImageDto zoomImageDto,
        SearchEffectBuilder searchEffectBuilder,
        Action onClick)
    {
        var children = new List<IVFGameObjectBuilder>();
        // The thumbnail adds its height plus BalloonPadding to Height, and the name label then
        // places itself from that total.
        children.Add(CreateOtherThumnailBuilder(currentDto, zoomImageDto, searchEffectBuilder, onClick));
        children.Add(CreateOtherNameBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));

        return CreatePostPanel(currentDto, children);
    }

    public static VFGameObjectBuilder CreateOtherStampPanelBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var children = new List<IVFGameObjectBuilder>();
        children.Add(CreateOtherStampBuilder(currentDto));
        children.Add(CreateOtherNameBuilder(currentDto));
        children.Add(CreateTimeBuilder(currentDto));

        return CreatePostPanel(currentDto, children);
    }

    // ReadMarkCount
    public static IVFGameObjectBuilder CreateReadMarkBuilder(DoubtTwoStoryChatPostDto readMarkPost)
    {
        // A fixed read-mark label with no counting, placed like the time label but using the
        // read-mark margin.
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.ReadMark;
        builder.Message = Message.StoryChatReadMark;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        // When MaxReadMarkCount is above zero, passing true gives a Y margin of 20 instead of the
        // time label's 30 or 45, so the mark sits just below the time on the same side.
        builder.LocalPosition = CalcTimePosition(readMarkPost, true);


        return builder;
    }

    // ReadMarkCount
    public static IVFGameObjectBuilder CreateGroupReadMarkBuilder(DoubtTwoStoryChatPostDto readMarkPost)
    {
        // 開始
        var timer = 0f;

        // The timer local above is captured by UpdateText, so it persists across frames for this
        // label alone.
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.ReadMark;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.LocalPosition = CalcTimePosition(readMarkPost, true);
        // Returns a new message only when the displayed count changes, and null otherwise.
        builder.UpdateText = () =>
        {
            // Once the count reaches the maximum, nothing more is produced. With MaxReadMarkCount
            // 0 this returns at once, so the division below never divides by zero.
            if (readMarkPost.NowReadMarkCount >= readMarkPost.MaxReadMarkCount) return null;

            //履歴からチェック
            if (readMarkPost.IsRead)
            {
                // A post that is already read jumps straight to the final count in one step.
                readMarkPost.NowReadMarkCount = readMarkPost.MaxReadMarkCount;
                return new VFMessage("既読 " + readMarkPost.MaxReadMarkCount);
            }

            timer += Time.deltaTime;
            // Step k+1 is due at ReadTime / Max × (k+1). With ReadTime 3 and Max 3, the count goes
            // 1, 2, 3 at 1, 2 and 3 seconds. Only one step happens per call, so after a long frame
            // the missed steps catch up one frame at a time.
            if (timer >= readMarkPost.ReadTime / readMarkPost.MaxReadMarkCount * (readMarkPost.NowReadMarkCount + 1))
            {
                readMarkPost.NowReadMarkCount++;
                return new VFMessage("既読 " + readMarkPost.NowReadMarkCount);
            }
            
            return null;
        };

        return builder;
    }
    #endregion

    #region Common Builder

    private static VFGameObjectBuilder CreatePostPanel(DoubtTwoStoryChatPostDto currentDto, List<IVFGameObjectBuilder> children)
    {
        // These locals are captured by the lambdas below. uiSprite is filled by the constructor
        // callback and then read by Update.
        var progressRate = 0f;
        var uiSprite = default(UISprite);
        var timer = 0f;
        //日付の背景の上に生成
        if (currentDto.IsDateDisplay)
        {
            // Appended after the content children, so the loop below reaches it last and its 30
            // adds to a Height they have already written.
            children.Add(CreateDateBackBuilder(currentDto));
        }

        // Counts completion callbacks. When the count equals childrenNum, every child exists and
        // currentDto.Height holds the whole post height.
        var actualChildrenNum = 0;
        var childrenNum = children.Count;
        var builder = new VFGameObjectBuilder((gameObject) =>
        {
            uiSprite = gameObject.GetComponent<UISprite>();
            // Unread posts start invisible and Update fades them in; read posts show at once.
            uiSprite.alpha = currentDto.IsRead ? 1 : 0;
        });
        builder.NameAndDepth = StoryChatDepth.Post;
        // A placeholder height; the real size is set once all children have reported.
        builder.Height = 1;
        builder.Width = (int)VFSettingManager.Config.Scale.DrawWidth;
        builder.AddSetting += (gameObject) =>
        {
            //スクロールを有効にする
            gameObject.AddComponent<UIDragScrollView>();
            foreach (var child in children)
            {
                child.Create(gameObject, (childObject) => 
                {
                    actualChildrenNum++;
                    if (childrenNum == actualChildrenNum) 
                    {
                        var panelSprite = gameObject.GetComponent<UISprite>();
                        // Abs keeps the sprite size positive even if Height is negative.
                        panelSprite.SetDimensions((int)VFSettingManager.Config.Scale.DrawWidth, Math.Abs(currentDto.Height));

                        // 選択ラインのY方向の当たり判定とスプライトのサイズを変更する
                        var panelBoxCollider = gameObject.GetComponent<BoxCollider>();
                        // The collider covers the full draw width and the post height, so the
                        // whole row takes hits.
                        panelBoxCollider.size = new Vector3(DisplayWidth, Math.Abs(currentDto.Height));

                        if (!currentDto.IsRead)
                        {
                            // Flipping the sign moves the centre below StartPositionY.
                            // StartPositionY 100 with Height 80 gives a centre of 140 when read
                            // and 60 when unread. Height stays negative in the DTO afterwards,
                            // which is why other code takes its absolute value.
                            currentDto.Height = -currentDto.Height;
                        }

                        builder.LocalPosition = new VFPosition(0, CalcCenterPositionY(currentDto.StartPositionY, currentDto.Height), 0);
                        // The computed centre is stored back in the DTO for callers.
                        currentDto.LocalPos = builder.LocalPosition;
                    }
                });
            }
        };

        builder.Update += () =>
        {
            if (currentDto.IsRead)
            {
                return;
            }

            // Clamped at 0.2 s, so alpha rises linearly from 0 to 1 over 0.2 s (0.5 after 0.1 s)
            // and then stays at 1.
            timer += Time.deltaTime;
            if (timer >= 0.2f)
            {
                timer = 0.2f;
            }
            
            progressRate = timer / 0.2f;
            uiSprite.alpha = progressRate * 1;
        };

        return builder;
    }

    /// <summary>
    /// ペインルに追加された高さに合わせ中心座標を再計算する
    /// </summary>
    /// <param name="previousPosY">ペインルに追加された高さを足す前の座標</param>
    /// <param name="height">ペインルに追加した高さ</param>
    /// <returns>Y座標</returns>
    private static float CalcCenterPositionY(float previousPosY, float height)
    {
        // For example, a previousPosY of 100 with a height of -80 gives 60.
        return previousPosY + height / 2f;
    }


    private static IVFGameObjectBuilder CreateDateBackBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.DateBack;
        builder.Height = DistancePostToTime;
        builder.Width = 100;
        // This starting position is replaced in AddSetting once the post height is known.
        builder.LocalPosition = new VFPosition(0, Math.Abs(currentDto.Height), 0);
        builder.Children.Add(CreateDateBuilder(currentDto));
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            // Adds the band's 30 to the post height, then centres the band at (Height − 30) / 2 so
            // its top edge meets the panel's top. Height 80 becomes 110, and the band spans 25 to
            // 55 around centre 40 of a 110-high panel.
            currentDto.Height += builder.Height;
            builder.LocalPosition = new VFPosition(0, (currentDto.Height - builder.Height) / 2, 0);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateDateBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.DateLabel;
        builder.Message = new VFMessage(currentDto.PostDate);
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.black;
        builder.FontSize = FriendNameLabelSize;
        builder.Alignment = NGUIText.Alignment.Center;
        // Nudged 5 down inside the band.
        builder.LocalPosition = new VFPosition(0, -5, 0);

        builder.AddSetting += (gameObject) => 
        {
            // A PostDate of "0" keeps the label but hides it, so the layout does not change.
            if (currentDto.PostDate == "0")
            {
                var label = gameObject.GetComponent<UILabel>();
                label.alpha = 0;
            }
        };

        return builder;
    }

    /// <summary>
    /// 日付表示のあり・なしによってposY座標を補正する。
    /// </summary>
    /// <param name="currentDto">情報</param>
    /// <param name="plainPosition">補正前の座標</param>
    /// <returns>位置</returns>
    private static VFPosition AdjustByDateDisplay(DoubtTwoStoryChatPostDto currentDto, VFPosition plainPosition)
    {
        // Every content child passes through here, so all of them shift down 20 together when the
        // date band occupies the top.
        if (currentDto.IsDateDisplay)
        {
            return new VFPosition(plainPosition.X, plainPosition.Y - 20, 0);
        }
        else
        {
            return plainPosition;
        }
    }

    /// <summary>
    /// Adds the localPosition of the transform and of each ancestor without applying any parent
    /// rotation or scale. The thumbnail clicks use the result as the zoom view's StartPosition.
    /// </summary>
    private static Vector3 GetAbsolutePosition(Transform transform) 
    {
        if(transform.parent != null)
        {
            return transform.localPosition + GetAbsolutePosition(transform.parent);
        }
        else
        {
            return transform.localPosition;
        }
    }

    private static VFPosition CalcTimePosition(DoubtTwoStoryChatPostDto currentDto, bool isReadMark)
    {
        var balloonPositionX = 0f;
        var balloonWidth = 0;
        var timeMarginY = 0f;

        // Thumbnail takes precedence over Stamp, and Stamp over text. The X and width values match
        // those set on the matching content builders.
        if (currentDto.Thumbnail != null)
        {
            balloonPositionX = 20f;
            balloonWidth = 260;
        }
        else if (currentDto.Stamp != null)
        {
            balloonPositionX = 70f;
            balloonWidth = 297;
        }
        else
        {
            balloonPositionX = 20.5f;
            balloonWidth = 299;
        }

        // Posts without read marks always use a margin of 30.
        if (currentDto.MaxReadMarkCount <= 0)
        {
            timeMarginY = 30f;
        }
        else
        {
            //相手の場合フレンド名分ずりおち
            timeMarginY = currentDto.Friend != null ? 30f : 45f;

            //Readの場合～
            if (isReadMark)
            {
                // The read-mark label overrides the margin to 20 whenever read marks exist.
                timeMarginY = 20f;
            }
            
        }

        // Puts the label 30 left of the content's left edge. Text gives 20.5 − 149.5 − 30 = −159,
        // a thumbnail gives −140, and a stamp gives −108.5.
        var posX = balloonPositionX - balloonWidth / 2f - 30f;
        // Measured up from the bottom of the panel: Height 100 with a margin of 30 gives −20.
        var posY = -Math.Abs(currentDto.Height) / 2f + timeMarginY;
        // Friend posts mirror X to the right-hand side, because their content sits on the left.
        return new VFPosition((currentDto.Friend != null ? -posX : +posX), posY, 0);
    }

    #endregion

    #region Original StoryChat Post Builder

    private static IVFGameObjectBuilder CreateMyIconBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Icon;
        builder.Texture = currentDto.Icon;
        builder.Width = 60;
        builder.Height = 60;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            // Y comes from the Height the balloon's text has already written. Height 100 gives (20
            // + 100 − 60) / 2 − 20 = 10, before the date shift.
            builder.LocalPosition = new VFPosition(197, (PostMargin + currentDto.Height - builder.Height) / 2 - 20, 0);
            builder.LocalPosition = AdjustByDateDisplay(currentDto, builder.LocalPosition);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateMyTextBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Message = currentDto.Text;
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.Width = 240;
        builder.MaxLine = 10;
        builder.LocalPosition = new VFPosition(-10, 0, 0);
        builder.AddSetting += (gameObject) => 
        {
            // builder.Parent is the balloon sprite that this label belongs to.
            var parentSprite = builder.Parent.GetComponent<UISprite>();
            parentSprite.type = UIBasicSprite.Type.Sliced;
            // The balloon is stretched to the scaled label height plus 40. The post height is then
            // assigned, not added, as that value plus PostMargin: a 50-high label at scale 1 gives
            // a 90 balloon and a Height of 110.
            parentSprite.SetDimensions((int)parentSprite.localSize.x, (int)(builder.Height * builder.LocalScale.y + BalloonPadding));
            currentDto.Height = (int)(builder.Height * builder.LocalScale.y) + BalloonPadding + PostMargin;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateMyBalloonBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Balloon;
        builder.Sprite = StoryChatAtlas.Mine;
        // Sliced, so the balloon stretches vertically to fit the text without distorting its
        // corners.
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 299;
        builder.LocalPosition = new VFPosition(20.5f, 0, 0);
        builder.LocalPosition = AdjustByDateDisplay(currentDto, builder.LocalPosition);
        // The balloon's height is not set here; it comes from this text child's setup.
        builder.Children.Add(CreateMyTextBuilder(currentDto));
        builder.AddSetting += (gameObject) => 
        {
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateTimeBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.DateLabel;
        
        // With a null PostTime, the Message is left unset.
        if(currentDto.PostTime != null) builder.Message = new VFMessage(currentDto.PostTime);
        
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 14;
        builder.FontColor = Color.black;
        builder.Alignment = NGUIText.Alignment.Right;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += (gameObject) => 
        {
            // Computed at setup rather than at build time, so it uses the Height the content
            // children have written by then.
            var pos = CalcTimePosition(currentDto,false);

            builder.LocalPosition = AdjustByDateDisplay(currentDto, pos);
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateMyThumnailBuilder(
        DoubtTwoStoryChatPostDto currentDto,
        ZoomImageDto zoomImageDto,
        Action onClick)
    {
        var thumbnail = default(GameObject);
        // The constructor callback captures the created object, so the click handler can read its
        // transform.
        var builder = new VFButtonBuilder((gameObject) => { thumbnail = gameObject; });
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Texture = currentDto.Thumbnail;
        builder.Width = 260;
        builder.LocalPosition = new VFPosition(20f, 0, 0);
        builder.LocalPosition = AdjustByDateDisplay(currentDto, builder.LocalPosition);
        builder.AddSetting += (gameObject) => 
        {
            gameObject.AddComponent<UIDragScrollView>();
            currentDto.LocalPos = builder.LocalPosition;
            // Assigns Height rather than adding to it.
            currentDto.Height = builder.Height + PostMargin;
        };

        // Handlers run in subscription order, so the caller's onClick runs before the zoom opens.
        builder.OnClick += onClick;
        builder.OnClick += () => 
        {
            // 拡大画像がある場合は、拡大画像画面へ
            if (zoomImageDto != null)
            {
                // The thumbnail's summed position becomes the zoom view's StartPosition.
                var absolutePosition = GetAbsolutePosition(thumbnail.transform);
                zoomImageDto.StartPosition = new VFPosition(absolutePosition.x, absolutePosition.y, 0);
                ZoomImageBuildHelper.CreateOnStoryChat(zoomImageDto);
            }
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateMyStampBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Texture = currentDto.Stamp;
        builder.Width = 297;
        builder.LocalPosition = new VFPosition(70f, 0, 0);
        builder.LocalPosition = AdjustByDateDisplay(currentDto, builder.LocalPosition);
        builder.AddSetting += (gameObject) => 
        {
            gameObject.AddComponent<UIDragScrollView>();
            currentDto.LocalPos = builder.LocalPosition;
            // Assigns Height as the stamp height plus PostMargin.
            currentDto.Height = builder.Height + PostMargin;
        };
        
        return builder;
    }

    private static IVFGameObjectBuilder CreateOtherIconBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Icon;
        builder.Texture = currentDto.Icon;
        builder.Width = 60;
        builder.Height = 60;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            // Uses 5 instead of PostMargin. Because the name is added before the icon, Height here
            // already includes the name's 15.
            builder.LocalPosition = new VFPosition(-199, (5 + currentDto.Height - builder.Height) / 2 - 20, 0);
            builder.LocalPosition = AdjustByDateDisplay(currentDto, builder.LocalPosition);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateOtherNameBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Name;
        builder.Message = new VFMessage(currentDto.Friend);
        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.black;
        builder.FontSize = FriendNameLabelSize;
        builder.AddSetting += (gameObject) =>
        {
            var initialPosition = new VFPosition(
                -120,
                (PostMargin + currentDto.Height) / 2f - FriendNameLabelSize + 5,
                0
            );

            builder.LocalPosition = AdjustByDateDisplay(currentDto, initialPosition);
                                                    
            currentDto.Height += FriendNameLabelSize;
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateOtherBalloonBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Balloon;
        builder.Sprite = StoryChatAtlas.Others;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        var initialPosition = new VFPosition(-20.5f, 0, 0);
        builder.Width = 299;
        // The balloon's height is set by this text child's setup.
        builder.Children.Add(CreateOtherTextBuilder(currentDto));
        builder.LocalPosition = AdjustByDateDisplay(currentDto, initialPosition);
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateOtherTextBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFLabelBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Content;
        builder.Message = currentDto.Text;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeHeight;
        builder.Width = 240;
        builder.MaxLine = 10;
        builder.LocalPosition = new VFPosition(10, 0, 0);
        builder.AddSetting += (gameObject) =>
        {
            var parentSprite = builder.Parent.GetComponent<UISprite>();
            parentSprite.type = UIBasicSprite.Type.Sliced;
            parentSprite.SetDimensions((int)parentSprite.localSize.x, (int)(builder.Height * builder.LocalScale.y + BalloonPadding));
            // Unlike the own-text builder, this adds to Height instead of assigning it.
            currentDto.Height += (int)(builder.Height * builder.LocalScale.y) + BalloonPadding + PostMargin;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateOtherThumnailBuilder(
        DoubtTwoStoryChatPostDto currentDto,
        ZoomImageDto zoomImageDto,
        SearchEffectBuilder searchEffectBuilder,
        Action onClick)
    {
        var thumbnail = default(GameObject);
        var builder = new VFButtonBuilder((gameObject) => { thumbnail = gameObject; });
        builder.NameAndDepth = StoryChatDepth.Image;
        builder.Texture = currentDto.Thumbnail;
        builder.Width = 260;
        var initialPosition = new VFPosition(-20f, 2, 0);
        builder.LocalPosition = AdjustByDateDisplay(currentDto, initialPosition);
        
        builder.AddSetting += (gameObject) => 
        {
            // Adds the image height plus BalloonPadding to the post height.
            currentDto.Height += builder.Height + BalloonPadding;
            gameObject.AddComponent<UIDragScrollView>();

            var buttonSprite = gameObject.GetComponent<UIButton>();
            // Hover and pressed tints are white, so the button does not recolour the photo.
            buttonSprite.hover = Color.white;
            buttonSprite.pressed = Color.white;
        };

        builder.OnClick += onClick;
        builder.OnClick += () =>
        {
            // The zoom opens only when the DTO carries a full Image.
            if (currentDto.Image != null) 
            {
                var absolutePosition = GetAbsolutePosition(thumbnail.transform);
                zoomImageDto.StartPosition = new VFPosition(absolutePosition.x, absolutePosition.y, 0);
                ZoomImageBuildHelper.CreateOnStoryChat(zoomImageDto);
                // The search effect plays only on an unread post.
                if (!currentDto.IsRead)
                {
                    searchEffectBuilder.Create();
                }

                // In the TD02 tutorial step, tapping the picture moves the tutorial to its
                // wait-for-tap state.
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
                {
                    StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02WaitTriggerPicTap);
                }
            }
        };

        // This runs when the builder is built, not on click. In the TD02 step it creates the
        // tutorial helper and shows its first popup.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD02)
        {
            StoryChatTutorialHelper.Create();
            StoryChatTutorialHelper.SetTutorialNumber(StoryChatTutorialHelper.TutorialChat.TD02Popup1);
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateOtherStampBuilder(DoubtTwoStoryChatPostDto currentDto)
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = StoryChatDepth.Image;
        builder.Texture = currentDto.Stamp;
        builder.Width = 297;
        var initialPosition = new VFPosition(-70f, 2, 0);
        builder.LocalPosition = AdjustByDateDisplay(currentDto, initialPosition);
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            // Adds the stamp height plus BalloonPadding to the post height.
            currentDto.Height += builder.Height + BalloonPadding;
        };

        return builder;
    }

    #endregion
}
