/*
 * Builds the badges and icons drawn over MyPage menu buttons: a new-content mark for the story
 * map, a present count badge, a stamina badge and on and off fever icons. Where a badge has a
 * background, the builder picks a season texture or the MyPage atlas sprite from
 * SessionManager.Story.IsDoubtTwoSeason at build time. The present and stamina badges hide
 * themselves by returning zero scale when their session count is 0. Their labels cache the last
 * count and produce new text only when the session value changes.
 */
using UnityEngine;
using LANNEZO.Core;

public class MyPageBadgeHelper
{
    //マイページのストーリーマップボタンに表示するFreshアイコン
    public static IVFGameObjectBuilder CreateStoryMapNewBadge()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = MyPageScene.MenuBaseDepth.NewsBadge;

        // The choice is made once, when this builder runs.
        if (SessionManager.Story.IsDoubtTwoSeason)
        {
            builder.Texture = DoubtTwoMyPageTexture.Attention;
        }
        else
        {
            builder.Sprite = MyPageAtlas.FreshIcon;
        }
        
        builder.LocalPosition = new VFPosition(38f, 22f, 0);

        return builder;
    }

    //マイページのプレゼントボタンに表示するバッジ
    public static IVFGameObjectBuilder CreatePresentReceivableBadge()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = MyPageScene.MenuBaseDepth.PresentBoxBadgeBase;

        if (SessionManager.Story.IsDoubtTwoSeason)
        {
            builder.Texture = DoubtTwoMyPageTexture.AttentionBase;
        }
        else
        {
            builder.Sprite = MyPageAtlas.BadgeBaseIcon;
        }
        
        builder.LocalPosition = new VFPosition(55f, 25f, 0);

        builder.Children.Add(CreatePresentBadgeLabelBuilder());
        
        builder.UpdateScale += () =>
        {
            // Zero scale hides the badge and its child label while the receivable count is 0.
            return SessionManager.MyPage.StockReceivableCount == 0 ? Vector3.zero : Vector3.one;
        };

        return builder;
    }

    //前面に表示するスタミナ残量バッジ
    public static IVFGameObjectBuilder CreateStaminaBadge()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = MyPageScene.ForegroundDepth.StaminaBadgeBase;

        if (SessionManager.Story.IsDoubtTwoSeason)
        {
            builder.Texture = DoubtTwoMyPageTexture.AttentionBase;
        }
        else
        {
            builder.Sprite = MyPageAtlas.BadgeBaseIcon;
        }
        
        builder.ChangeColor = Color.black;
        builder.LocalPosition = new VFPosition(40f, 40f, 0);

        builder.Children.Add(CreateStaminaBadgeLabelBuilder());
        
        builder.UpdateScale += () =>
        {
            // Hides the stamina badge and its label whenever stamina is 0.
            return SessionManager.UserStatus.Stamina == 0? Vector3.zero : Vector3.one;
        };

        return builder;
    }

    public static IVFGameObjectBuilder CreateFeverIconBadgeOn()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = MyPageScene.ForegroundDepth.FeverIconBadgeOn;
        
        builder.Sprite = MyPageAtlas.AppealTimeFeverIcon1;
        
        builder.Position = new VFPosition(140.5f, -89f, 0);
        builder.HasBoxCollider = false;
        return builder;
    }

    public static IVFGameObjectBuilder CreateFeverIconBadgeOff()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();

        builder.NameAndDepth = MyPageScene.ForegroundDepth.FeverIconBadgeOff;
        
        builder.Sprite = MyPageAtlas.AppealTimeFeverIcon2;
        
        // Uses the same position as the on icon, so the two overlap.
        builder.Position = new VFPosition(140.5f, -89f, 0);
        builder.HasBoxCollider = false;

        // Makes the off icon fade from opaque to transparent over 0.8 seconds and back again,
        // repeating, through NGUI's TweenAlpha in PingPong style.
        builder.AddSetting += (gameObject) =>
        {
            TweenAlpha tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.8f;
            tweenAlpha.from = 1f;
            tweenAlpha.to = 0f;
            tweenAlpha.style = UITweener.Style.PingPong;
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreatePresentBadgeLabelBuilder()
    {
        // Captured by the UpdateText closure below as its cache of the last count shown.
        int receivableCount = SessionManager.MyPage.StockReceivableCount;

        string presentCount;

        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = MyPageScene.MenuBaseDepth.PresentBoxBadgeLabel;
        builder.LocalPosition = new VFPosition(1f, -1f, 0f);

        // Counts above 5 show as "5+": 6 gives "5+" and 5 gives "5".
        if (receivableCount > 5)
        {
            presentCount = "5+";
        }
        else
        {
            presentCount = receivableCount.ToString();
        }

        builder.Message = new VFMessage(presentCount);

        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 17;
        builder.FontColor = Color.black;

        builder.UpdateText += () =>
        {
            // Returns null while the count is unchanged, and builds a new message only when it
            // differs from the cached value.
            if (receivableCount == SessionManager.MyPage.StockReceivableCount)
            {
                return null;
            }

            receivableCount = SessionManager.MyPage.StockReceivableCount;

            if (receivableCount > 5)
            {
                presentCount = "5+";
            }
            else
            {
                presentCount = receivableCount.ToString();
            }

            return new VFMessage(presentCount);
        };

        return builder;
    }
    
    private static IVFGameObjectBuilder CreateStaminaBadgeLabelBuilder()
    {
        int stamina = SessionManager.UserStatus.Stamina;

        string staminaCount;

        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = MyPageScene.ForegroundDepth.StaminaBadgeLabel;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
                    
        // At or above MaxStamina the label reads MAX at size 15; otherwise it shows the number at
        // size 17. For example, with a maximum of 5, stamina 5 shows MAX and 4 shows 4.
        if (stamina >= SessionManager.AppealTime.MaxStamina)
        {
            staminaCount = "MAX";
            builder.FontSize = 15;
        }
        else
        {
            staminaCount = stamina.ToString();
            builder.FontSize = 17;
        }

        builder.Message = new VFMessage(staminaCount);

        builder.Font = ResourceFont.MainFont;
        builder.FontColor = Color.white;

        builder.UpdateText += () =>
        {
            if (stamina == SessionManager.UserStatus.Stamina)
            {
                return null;
            }

            // Updates the cache so the next comparison is against the value just shown.
            stamina = SessionManager.UserStatus.Stamina;
                
            if (stamina >= SessionManager.AppealTime.MaxStamina)
            {
                staminaCount = "MAX";
                builder.FontSize = 15;
            }
            else
            {
                staminaCount = stamina.ToString();
                builder.FontSize = 17;
            }

            return new VFMessage(staminaCount);
        };

        return builder;
    }
}
