/*
 * Builds a ranking popup that lists rank and vote-count pairs, each in its own frame. Create hands
 * a callback to VoteRankingBorderCheckDao, and that callback builds the panel from the dictionary
 * it receives and instantiates it. The panel holds a mask and a background. The background picks a
 * middle or large texture by entry count, then stacks one frame per entry in ascending key order.
 * The close button and the panel's IsDestroy check share a captured flag, which is how clicking
 * close removes the popup.
 */
using UnityEngine;
using LANNEZO.Core;

public static class VoteRankingBorderPopupBuildHelper
{
    /// <summary>
    /// These values are assigned to the NameAndDepth of the popup's child builders.
    /// </summary>
    private enum Depth
    {
        Mask,
        Base,
        Background,
        MotedoFrame,
        RankLabel,
        MotedoLabel,
        CloseButton,
    }

    public static void Create()
    {
        // The panel is only built inside the callback, so when it appears and which dictionary it
        // shows depend on when the dao invokes the callback.
        var dao = new VoteRankingBorderCheckDao(data => CreatePanel(data).Create());
        dao.Execute();
    }

    private static IVFGameObjectBuilder CreatePanel(System.Collections.Generic.IDictionary<int, int> dic)
    {
        // Both lambdas capture this flag. After close runs, IsDestroy returns true, and the panel
        // reports itself for destruction.
        bool isExist = true;
        System.Action close = () => isExist = false;
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(close, dic));
        builder.IsDestroy += () => !isExist;
        return builder;
    }

    private static VFGameObjectBuilder CreateMask()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        builder.LocalPosition = new VFPosition(0, 0);
        // The mask is 100 units larger than the configured base size in each dimension.
        builder.Height = VFSettingManager.Config.BaseHeight + 100;
        builder.Width = VFSettingManager.Config.BaseWidth + 100;
        return builder;
    }

    private static VFGameObjectBuilder CreateBackground(System.Action close, System.Collections.Generic.IDictionary<int,int> dic)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = new VFPosition(0, 11);
        builder.Animation = new PopupAnimation();
        // Null or up to three entries use the middle texture, with the close button at -287 and
        // the charm at 223. Four or more use the large texture at -318 and 258.
        if(dic == null || dic.Count <= 3)
        {
            builder.Texture = VoteRankingTexture.BorderCheckPopupMiddle;
            builder.Children.Add(CreateCloseButton(close, -287f));
            builder.Children.Add(CreateCharmKnigtRightBuilder(223f));
        }
        else
        {
            builder.Texture = VoteRankingTexture.BorderCheckPopupLarge;
            builder.Children.Add(CreateCloseButton(close, -318f));
            builder.Children.Add(CreateCharmKnigtRightBuilder(258f));
        }

        // A null dictionary yields the frame with its close button and charm but no entry rows.
        if(dic == null)
        {
            return builder;
        }

        // These are the total heights shared among the entries: 245 for up to three, 372 for more.
        // An empty dictionary divides by zero here, but its loop adds nothing.
        const float POE_MAX_WIDTH = 245f;
        const float POE_MIN_WIDTH = 372f;
        int counter = 0;
        if(dic.Count <= 3)
        {
            var width = POE_MAX_WIDTH / dic.Count;
            // Sorting by key puts the smallest key at the top, because each later entry moves down
            // by one width. For example, three entries give a width of about 81.67, so Y values
            // are 68.17, -13.5 and -95.17, centred on -13.5.
            foreach(var data in new System.Collections.Generic.SortedDictionary< int, int > ( dic ) )
            {
                builder.Children.Add(CreateMotedoFrameBuilder(-13.5f + width / 2f * (dic.Count -1) - counter * width, data.Key, data.Value));
                counter ++;
            }
        }
        else
        {
            var width = POE_MIN_WIDTH / dic.Count;
            foreach(var data in new System.Collections.Generic.SortedDictionary< int, int > ( dic ) )
            {
                // The same layout is centred on -17.5. For example, four entries give a width of
                // 93, so Y values are 122, 29, -64 and -157.
                builder.Children.Add(CreateMotedoFrameBuilder(-17.5f + width / 2f * (dic.Count -1) - counter * width, data.Key, data.Value));
                counter ++;
            }
        }
        return builder;
    }

    private static VFButtonBuilder CreateCloseButton(System.Action action, float positionY)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(5f, positionY);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += action;
        return builder;
    }

    private static VFGameObjectBuilder CreateCharmKnigtRightBuilder(float positionY)
    {
        // This runs on the created object and sets the NGUI widget pivot to Top, so the given Y
        // places the charm's top edge.
        var builder = new VFGameObjectBuilder((gameObject) => {
           var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });
        builder.NameAndDepth = PopupDepth.Charm;
        builder.Texture = VoteRankingTexture.Charm;
        builder.Position = new VFPosition(146.5f, positionY);
        builder.Animation = new CharmRightAnimation();
        return builder;
    }

    private static VFGameObjectBuilder CreateMotedoFrameBuilder(float positionY, int rank, int voteCount)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.MotedoFrame;
        builder.Texture = VoteRankingTexture.BorderVoteCountFrame;
        builder.LocalPosition = new VFPosition(-1f, positionY);
        // Each frame holds the vote-count label on the right at x 70 and the rank label on the
        // left.
        builder.Children.Add(CreateVoteCountLabelBuilder(voteCount));
        builder.Children.Add(CreateRankLabelBuilder(rank));
        return builder;
    }

    private static VFLabelBuilder CreateRankLabelBuilder(int rank)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.RankLabel;
        builder.Message = new VFMessage("[b]" + rank);
        builder.FontSize = 28;
        builder.Height = 28;
        builder.Width = 10;
        builder.SpacingX = 1;
        builder.FontColor = StringUtil.HexToColor("#845C13");
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.10f);
        builder.LocalPosition = new VFPosition(-9.5f, 31f);
        builder.Alignment = NGUIText.Alignment.Center;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += (GameObject gameObject) => {
            // The unit label is created as a child of the rank label's object. Its X comes from
            // the builder's fixed Width of 10, giving 10 * 0.5 + 28 = 33, regardless of how
            // ResizeFreely later sizes the text.
            CreateRankUnitLabelBuilder((builder.Width * 0.5f) + 28f).Create(gameObject);
            var label = gameObject.GetComponent<UILabel>();
            // The shadow offset is set on the UILabel component directly, after the builder has
            // applied its own settings.
            label.effectDistance = new Vector2(2f, 2f);
        };
        return builder;
    }

    private static VFLabelBuilder CreateRankUnitLabelBuilder(float positionX)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.RankLabel;
        builder.Message = Message.RankUnit;
        builder.FontSize = 20;
        builder.Height = 20;
        builder.Width = 20;
        builder.Effect = UILabel.Effect.Shadow;
        builder.EffectColor = new Color(0.81f, 0.54f, 0.05f, 0.30f);
        builder.LocalPosition = new VFPosition(positionX, -2f);
        builder.Alignment = NGUIText.Alignment.Center;
        // The 2x scale doubles the 20-point font's on-screen size.
        builder.LocalScale = new Vector3(2f, 2f);
        builder.AddSetting += (GameObject gameObject) => {
            var label = gameObject.GetComponent<UILabel>();
            label.effectDistance = new Vector2(2f, 2f);
        };
        return builder;
    }

    private static VFLabelBuilder CreateVoteCountLabelBuilder(int motedo)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.MotedoLabel;
        builder.Message = new VFMessage(motedo.ToString());
        builder.FontSize = 20;
        builder.Height = 20;
        builder.Width = 100;
        builder.LocalPosition = new VFPosition(70f, -2f);
        builder.Alignment = NGUIText.Alignment.Center;
        // ShrinkContent shrinks long counts to fit the 100-unit width instead of letting them
        // overflow.
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        return builder;
    }
}
