/*
 * Shows an event ranking bonus popup whose height grows with the number of bonus entries in a JSON
 * dictionary. CreateBackground sizes a sliced texture from the entry count. It places a top part
 * holding the user's rank, then one item row per key in sorted key order, stepping down a fixed
 * height each time. After the rows come a bottom part and the close button. Each row reads its
 * maximum rank, icon file name and body text from the entry and builds labels and a downloaded
 * icon. Closing follows the shared flag pattern: the button clears isExist, IsDestroy reports it,
 * and AfterDestroy calls the caller's callback.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public class EventRankingBonusPopup : IMyPagePopup
{
    /// <summary>
    /// ItemHeight is both the vertical step between rows and the per-row share of the background
    /// height, so changing it moves rows and resizes the frame together.
    /// </summary>
    private const int ItemHeight = 86;
    private const int ItemWidth = 455;

    /// <summary>
    /// Member names are used as the JSON keys of each bonus entry, so they must match the incoming
    /// data exactly.
    /// </summary>
    private enum JsonKey
    {
        event_ranking_bonus_icon_file_name,
        event_ranking_bonus_body,
        event_ranking_bonus_rank_max
    }

    private enum Depth
    {
        Mask = 0,
        Background = 1,
        Parts = 2,
        Icon = 3,
        Label = 4,
        CloseButton = 5
    }

    public int EventRankingUserRank { get; set; }
    public int EventRankingBonusItemCount { get; set; }
    public VFJsonDictionary EventRankingBonusList { get; set; }

    public void Create(Action afterClosePopup)
    {
        this.CreatePanel(afterClosePopup).Create(null);
    }

    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        bool isExist = true;
        Action close = (() => { isExist = false; });
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.MyPagePopup;
        panel.Children.Add(this.CreateMask());
        panel.Children.Add(this.CreateBackground(close));
        panel.IsDestroy += (() => !isExist);
        panel.AfterDestroy += (() => afterClosePopup());
        return panel;
    }

    private VFGameObjectBuilder CreateMask()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        mask.LocalPosition = new VFPosition(VFPositionType.Center, null, 0f);
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;
        return mask;
    }

    /// <summary>
    /// 背景
    /// </summary>
    private VFGameObjectBuilder CreateBackground(Action close)
    {
        // The first row sits at 85 and each later row 86 lower; with three entries the rows are at
        // 85, -1 and -87, and the loop leaves the value at -173 for the bottom part and close
        // button.
        float itemFirstPosY = ItemHeight - 1;
        float itemNextPosOffset = ItemHeight;
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;

        // 画像
        background.Position = new VFPosition(0, 291, 0);
        background.Animation = new PopupAnimation();
        background.Texture = MyPageTexture.EventRankingBonusPopup;
        background.Width = ItemWidth;
        // The background is 268 units taller than the rows it holds; three entries give 86 * 3 +
        // 268 = 526, and an empty list leaves just 268.
        background.Height = ItemHeight * this.EventRankingBonusList.Count + 268;
        // Sliced type with a border keeps the frame's edges at their drawn size while the middle
        // stretches to the computed height. A Top pivot anchors the upper edge, so a taller
        // texture extends downward.
        background.AddSetting += delegate (GameObject gameobject)
        {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.border = new Vector4(78f, 102.5f, 368f, 162.4f);
            texture.pivot = UIWidget.Pivot.Top;
        };

        // 上部部品
        background.Children.Add(this.CreateTopParts());

        // アイテム部品
        foreach (string key in this.EventRankingBonusList.SortedKeys)
        {
            VFJsonDictionary eventRankingBonusItem = this.EventRankingBonusList.GetJsonDic(key);
            background.Children.Add(this.CreateItemPart(itemFirstPosY, eventRankingBonusItem));
            itemFirstPosY -= itemNextPosOffset;
        }

        // 下部部品
        background.Children.Add(this.CreateBottomParts(itemFirstPosY));

        // バツボタンの生成
        background.Children.Add(this.CreateCloseButton(close, itemFirstPosY));

        // アニメーション
        background.Animation = new PopupRotateAnimation();

        return background;
    }

    /// <summary>
    /// 上部部品
    /// </summary>
    private VFGameObjectBuilder CreateTopParts()
    {
        VFGameObjectBuilder parts = new VFGameObjectBuilder();
        parts.NameAndDepth = Depth.Parts;
        // Fixed at y 200, so the rank header does not move as rows are added; only the rows,
        // bottom part and button shift.
        parts.Position = new VFPosition(0, 200, 0);

        // ユーザーランク
        parts.Children.Add(this.CreateUserRankLabel());

        return parts;
    }

    /// <summary>
    /// 下部部品
    /// </summary>
    private VFGameObjectBuilder CreateBottomParts(float y)
    {
        VFGameObjectBuilder parts = new VFGameObjectBuilder();
        parts.NameAndDepth = Depth.Parts;
        parts.Position = new VFPosition(0, y + 5, 0);
        return parts;
    }

    /// <summary>
    /// アイテム部品
    /// </summary>
    private VFGameObjectBuilder CreateItemPart(float y, VFJsonDictionary item)
    {
        // 土台
        VFGameObjectBuilder parts = new VFGameObjectBuilder();
        parts.NameAndDepth = Depth.Parts;
        parts.Position = new VFPosition(-3f, y, 0);
        parts.Texture = MyPageTexture.EventRankingBonusPopupItem;

        // 値を取得
        int rank_max = item.GetInt(JsonKey.event_ranking_bonus_rank_max, 0);
        string image_name = item.GetString(JsonKey.event_ranking_bonus_icon_file_name, string.Empty);
        string body = item.GetString(JsonKey.event_ranking_bonus_body, string.Empty);

        // ランキング最大数
        parts.Children.Add(this.CreateRankMaxLabel(rank_max));

        // 単位ラベル
        parts.Children.Add(this.CreateRankUnitLabel());

        // 制限ラベル
        parts.Children.Add(this.CreateRankLimitLabel());

        // アイコン
        parts.Children.Add(this.CreateItemIcon(image_name));

        // 説明ラベル
        parts.Children.Add(this.CreateItemBodyLabel(body));

        return parts;
    }

    private VFLabelBuilder CreateRankMaxLabel(int rank_max)
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.LocalPosition = new VFPosition(-144.81f, -3f, 0);
        // The integer is concatenated after the bold tag, so it appears in plain decimal form.
        label.Message = new VFMessage("[b]" + rank_max);
        label.Height = 30;
        label.Width = 64;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 20;
        label.FontColor = Color.white;
        label.MaxLine = 1;
        label.Alignment = NGUIText.Alignment.Right;
        return label;
    }

    private VFGameObjectBuilder CreateItemIcon(string image_name)
    {
        VFGameObjectBuilder icon = new VFGameObjectBuilder();
        icon.NameAndDepth = Depth.Parts;
        icon.LocalPosition = new VFPosition(-49.2f, -1f, 0f);
        // The icon is a DlTexture named by the entry's file name and forced to 60 by 60 regardless
        // of the image's own size.
        icon.Texture = new DlTexture(image_name);
        icon.Width = 60;
        icon.Height = 60;
        return icon;
    }

    private VFLabelBuilder CreateItemBodyLabel(string body)
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.LocalPosition = new VFPosition(85.8f, 0f, 0f);
        label.Message = new VFMessage("[e3007e][b]" + body);
        label.Height = 100;
        label.Width = 200;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 15;
        label.MaxLine = 3;
        label.Alignment = NGUIText.Alignment.Left;
        return label;
    }

    private VFLabelBuilder CreateUserRankLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.LocalPosition = new VFPosition(46f, -42f, 0);
        // Shows the value of EventRankingUserRank as set by the caller before Create.
        label.Message = new VFMessage("[b]" + this.EventRankingUserRank);
        label.Height = 100;
        label.Width = 200;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 24;
        label.MaxLine = 1;
        label.Alignment = NGUIText.Alignment.Center;
        return label;
    }

    private VFLabelBuilder CreateRankUnitLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.LocalPosition = new VFPosition(-102.7f, -3.28f, 0);
        label.Message = new VFMessage("位");
        label.Height = 30;
        label.Width = 64;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 14;
        label.MaxLine = 1;
        label.FontColor = Color.white;
        label.Alignment = NGUIText.Alignment.Center;
        return label;
    }

    private VFLabelBuilder CreateRankLimitLabel()
    {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Label;
        label.LocalPosition = new VFPosition(-124f, -20.17f, 0);
        label.Message = new VFMessage("以内");
        label.Height = 60;
        label.Width = 139;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 14;
        label.MaxLine = 1;
        label.FontColor = Color.white;
        label.Alignment = NGUIText.Alignment.Center;
        return label;
    }

    private VFButtonBuilder CreateCloseButton(Action closeEvent, float y)
    {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        // Unlike the other popups, the close button's y comes from the row layout rather than a
        // constant.
        button.Position = new VFPosition(5, y - 80f, 0);
        button.SE = ResourceSE.SE_02;
        button.AddSetting += delegate (GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        button.OnClick += closeEvent;
        return button;
    }
}
