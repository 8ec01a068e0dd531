/*
 * Builds the popup for a bonus earned in the judge vote ranking: the user's rank at the top, one
 * framed row per entry in JudgeVoteRankingBonusList, a close button under the last row and a
 * particle effect. The sliced background texture is sized from the entry count. CreateBackground
 * then walks a running y value down through the rows so that the bottom part and the close button
 * follow the last row. Closing sets a flag that the panel's IsDestroy check reads, and
 * afterClosePopup runs in AfterDestroy once the panel is gone. JudgeVoteRankingUserRank and
 * JudgeVoteRankingBonusList are read while building, so they are set before Create.
 */
using UnityEngine;
using LANNEZO.Core;
using System;

/// <summary>
/// 審査員表彰にてボーナスを獲得した時に表示するポップアップクラス
/// </summary>
public class JudgeRankingBonusPopup : IMyPagePopup
{
    /// <summary>
    /// Jsonキー名を定義
    /// </summary>
    private enum JsonKey
    {
        /// <summary>
        /// Member names serve as the keys looked up in each bonus entry's dictionary, so renaming
        /// one changes which key is read.
        /// </summary>
        judge_vote_ranking_bonus_icon_file_name,
        judge_vote_ranking_bonus_body,
        judge_vote_ranking_bonus_rank_max,
    }

    /// <summary>
    /// ポップアップの深度を定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values 0 to 5 in declared order feed NameAndDepth; Parts is shared by the top, bottom,
        /// row frames and icon, and Label by every text.
        /// </summary>
        Mask = 0,
        Background,
        Parts,
        Icon,
        Label,
        CloseButton,
    }

    /// <summary>
    /// １つあたりの枠の高さ
    /// </summary>
    private const int ItemHeight = 86;
    /// <summary>
    /// １つあたりの枠の横幅
    /// </summary>
    private const int ItemWidth = 455;
    /// <summary>
    /// ローカル保持用ユーザー順位
    /// </summary>
    public int JudgeVoteRankingUserRank { get; set; }
    /// <summary>
    /// ローカル保持用ボーナス数
    /// </summary>
    public int JudgeVoteRankingBonusItemCount { get; set; }
    /// <summary>
    /// ローカル保持用ボーナス情報リスト
    /// </summary>
    public VFJsonDictionary JudgeVoteRankingBonusList { get; set; }

    /// <summary>
    /// ポップアップを生成
    /// </summary>
    /// <param name="afterClosePopup">前ポップアップを閉じる処理</param>
    public void Create(Action afterClosePopup)
    {
        CreatePanel(afterClosePopup).Create();
    }

    /// <summary>
    /// パネルの生成
    /// </summary>
    /// <param name="afterClosePopup">前ポップアップを閉じる処理</param>
    /// <returns>パネルのビルダー</returns>
    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        // Set false by the close button; IsDestroy then returns true.
        var exist = true;
        var close = new Action(() => { exist = false; });
        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.MyPagePopup;
        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground(close));
        // The particle effect is added at panel level beside the background, not inside it.
        panel.Children.Add(CreatePrefabBuilder());
        panel.IsDestroy += () => { return exist == false; };
        // The caller's follow-up runs only after the panel has been destroyed, not on the click
        // itself.
        panel.AfterDestroy += () => { afterClosePopup(); };
        return panel;
    }

    /// <summary>
    /// マスクの生成
    /// </summary>
    /// <returns>マスクのビルダー</returns>
    private VFGameObjectBuilder CreateMask()
    {
        var mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        mask.SpriteType = UIBasicSprite.Type.Sliced;
        mask.LocalPosition = new VFPosition(VFPositionType.Center, null, 0);
        mask.Height = ScreenUtil.MaskHeight;
        mask.Width = ScreenUtil.MaskWidth;
        return mask;

    }

    /// <summary>
    /// 背景の生成
    /// </summary>
    /// <param name="close">ポップアップを閉じる処理</param>
    /// <returns>背景のビルダー</returns>
    private VFGameObjectBuilder CreateBackground(Action close)
    {
        // height is the step between rows; usedHeight is the running y of the next row, starting
        // one unit below ItemHeight at 85.
        float height = ItemHeight;
        float usedHeight = ItemHeight - 1;
        var background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Position = new VFPosition(0, 291, 0);
        // Replaced further down by PopupRotateAnimation, which is the animation the background
        // ends with.
        background.Animation = new PopupAnimation();
        background.Texture = MyPageTexture.JudgeVoteRankingBonusPopup;
        background.Width = ItemWidth;
        // Grows by one row height per entry on a fixed base of 268: with 3 entries the height is
        // 86 × 3 + 268 = 526.
        background.Height = ItemHeight * JudgeVoteRankingBonusList.Count + 268;
        // Runs on the created object. It makes the texture sliced with fixed borders, so
        // stretching to the computed height keeps the frame edges. It also pins the pivot to the
        // top, so extra height extends downward from y 291.
        background.AddSetting += (gameobject) => 
        {
            var texture_component = gameobject.GetComponent<UITexture>();
            texture_component.type = UIBasicSprite.Type.Sliced;
            texture_component.border = new Vector4(78, 102.5f, 368, 162.4f);
            texture_component.pivot = UIWidget.Pivot.Top;
        };
        // 上部分
        background.Children.Add(CreateTopParts());

        // 中央部分
        foreach (var item_id in JudgeVoteRankingBonusList.SortedKeys)
        {
            // SortedKeys sets the row order: the first key is placed highest.
            var item = JudgeVoteRankingBonusList.GetJsonDic(item_id);
            background.Children.Add(CreateItemPart(usedHeight, item));
            // Steps y down one row: with 3 entries the rows sit at 85, -1 and -87, and usedHeight
            // ends at -173.
            usedHeight -= height;
        }

        // 下部分
        background.Children.Add(CreateBottomParts(usedHeight));

        // 閉じるボタン
        background.Children.Add(CreateCloseButton(close, usedHeight));

        //ポップアップを回転させるエフェクト
        background.Animation = new PopupRotateAnimation();

        return background;
    }

    /// <summary>
    /// パーツ 上部分 の生成
    /// </summary>
    /// <returns>パーツ 上部分 のビルダー</returns>
    private VFGameObjectBuilder CreateTopParts()
    {
        var parts_top = new VFGameObjectBuilder();
        parts_top.NameAndDepth = Depth.Parts;
        // The top part sits at a fixed y of 200 whatever the entry count and holds only the user
        // rank label.
        parts_top.Position = new VFPosition(0, 200, 0);

        parts_top.Children.Add(CreateUserRankLabel());

        return parts_top;
    }

    /// <summary>
    /// パーツ 下部分 の生成
    /// </summary>
    /// <param name="y">親オブジェクトから見たy軸の座標</param>
    /// <returns>パーツ 下部分 のビルダー</returns>
    private VFGameObjectBuilder CreateBottomParts(float y)
    {
        var parts_bottom = new VFGameObjectBuilder();
        parts_bottom.NameAndDepth = Depth.Parts;
        // Placed 5 above the y left after the last row, so with 3 entries at -168.
        parts_bottom.Position = new VFPosition(0, y + 5, 0);

        return parts_bottom;
    }

    /// <summary>
    /// パーツ 中央部分 の生成
    /// </summary>
    /// <param name="y">親オブジェクトから見たy軸の座標</param>
    /// <param name="item">囲みBox1つのJSONデータ</param>
    /// <returns>パーツ 中央部分 のビルダー</returns>
    private VFGameObjectBuilder CreateItemPart(float y, VFJsonDictionary item)
    {
        var parts_right = new VFGameObjectBuilder();
        parts_right.NameAndDepth = Depth.Parts;
        // The row frame texture; the number, unit, limit, icon and body children are placed
        // relative to this object.
        parts_right.Position = new VFPosition(-3, y, 0);
        parts_right.Texture = MyPageTexture.JudgeVoteRankingBonusPopupItem;

        // From the same entry, rank_max is read as an int, and the icon file name and body text as
        // strings.
        parts_right.Children.Add(CreateRankMaxLabel(item.GetInt(JsonKey.judge_vote_ranking_bonus_rank_max)));
        parts_right.Children.Add(CreateRankUnitLabel());
        parts_right.Children.Add(CreateRankLimitLabel());
        parts_right.Children.Add(CreateItemIcon(item.GetString(JsonKey.judge_vote_ranking_bonus_icon_file_name)));
        parts_right.Children.Add(CreateItemBodyLabel(item.GetString(JsonKey.judge_vote_ranking_bonus_body)));
        return parts_right;
    }

    /// <summary>
    /// ランクラベルの生成処理
    /// </summary>
    /// <param name="rank_max">ランクの最高数字</param>
    /// <returns>ランク数字ラベル</returns>
    private VFLabelBuilder CreateRankMaxLabel(int rank_max)
    {
        var rank_label = new VFLabelBuilder();
        rank_label.NameAndDepth = Depth.Label;
        rank_label.LocalPosition = new VFPosition(-144.81f, -3, 0);
        // The number is bold and right aligned in a 64-wide box, next to the unit label at x
        // -102.7.
        rank_label.Message = new VFMessage("[b]" + rank_max);
        rank_label.Height = 30;
        rank_label.Width = 64;
        rank_label.Font = ResourceFont.MainFont;
        rank_label.FontSize = 20;
        rank_label.FontColor = Color.white;
        rank_label.MaxLine = 1;
        rank_label.Alignment = NGUIText.Alignment.Right;
        return rank_label;
    }

    /// <summary>
    /// 囲みBox 左部分アイコン の生成
    /// </summary>
    /// <param name="image_name">画像ファイル名</param>
    /// <returns>囲みBox 左部分アイコン のビルダー</returns>
    private VFGameObjectBuilder CreateItemIcon(string image_name)
    {
        var parts_left = new VFGameObjectBuilder();
        parts_left.NameAndDepth = Depth.Parts;
        parts_left.LocalPosition = new VFPosition(-49.2f, -1, 0);
        parts_left.Texture = new DlTexture(image_name);
        parts_left.Width = 60;
        parts_left.Height = 60;
        return parts_left;
    }

    /// <summary>
    /// 囲みBox 右部分ラベル の生成
    /// </summary>
    /// <param name="body">説明文</param>
    /// <returns>囲みBox 右部分ラベル のビルダー</returns>
    private VFLabelBuilder CreateItemBodyLabel(string body)
    {
        var parts_right_label = new VFLabelBuilder();
        parts_right_label.NameAndDepth = Depth.Label;
        parts_right_label.LocalPosition = new VFPosition(85.8f, 0, 0);
        // Puts a colour tag and a bold tag before the body text, which may wrap to at most three
        // lines in a 200-wide box.
        parts_right_label.Message = new VFMessage("[e3007e][b]" + body);
        parts_right_label.Height = 100;
        parts_right_label.Width = 200;
        parts_right_label.Font = ResourceFont.MainFont;
        parts_right_label.FontSize = 15;
        parts_right_label.MaxLine = 3;
        parts_right_label.Alignment = NGUIText.Alignment.Left;
        return parts_right_label;
    }

    /// <summary>
    /// 順位ラベル の生成
    /// </summary>
    /// <returns>順位ラベル のビルダー</returns>
    private VFLabelBuilder CreateUserRankLabel()
    {
        var rank_label = new VFLabelBuilder();
        rank_label.NameAndDepth = Depth.Label;
        rank_label.LocalPosition = new VFPosition(46, -42, 0);
        // The rank number is read from JudgeVoteRankingUserRank when the panel is built, not when
        // it is shown.
        rank_label.Message = new VFMessage("[b]" + JudgeVoteRankingUserRank);
        rank_label.Height = 100;
        rank_label.Width = 200;
        rank_label.Font = ResourceFont.MainFont;
        rank_label.FontSize = 24;
        rank_label.MaxLine = 1;
        rank_label.Alignment = NGUIText.Alignment.Center;
        return rank_label;
    }

    /// <summary>
    /// 位ラベル の生成
    /// </summary>
    /// <returns>位ラベル のビルダー</returns>
    private VFLabelBuilder CreateRankUnitLabel()
    {
        var rank_label = new VFLabelBuilder();
        rank_label.NameAndDepth = Depth.Label;
        rank_label.LocalPosition = new VFPosition(-102.7f, -3.28f, 0);
        rank_label.Message = new VFMessage("位");
        rank_label.Height = 30;
        rank_label.Width = 64;
        rank_label.Font = ResourceFont.MainFont;
        rank_label.FontSize = 14;
        rank_label.MaxLine = 1;
        rank_label.FontColor = Color.white;
        rank_label.Alignment = NGUIText.Alignment.Center;
        return rank_label;
    }

    /// <summary>
    /// 以内 ラベルの生成
    /// </summary>
    /// <returns>以内 のビルダー</returns>
    private VFLabelBuilder CreateRankLimitLabel()
    {
        var rank_label = new VFLabelBuilder();
        rank_label.NameAndDepth = Depth.Label;
        rank_label.LocalPosition = new VFPosition(-124, -20.17f, 0);
        rank_label.Message = new VFMessage("以内");
        rank_label.Height = 60;
        rank_label.Width = 139;
        rank_label.Font = ResourceFont.MainFont;
        rank_label.FontSize = 14;
        rank_label.MaxLine = 1;
        rank_label.FontColor = Color.white;
        rank_label.Alignment = NGUIText.Alignment.Center;
        return rank_label;
    }

    /// <summary>
    /// 閉じるボタン の生成
    /// </summary>
    /// <param name="closeEvent">ポップアップを閉じる処理</param>
    /// <param name="y">親オブジェクトから見たy軸の座標</param>
     /// <returns>閉じるボタン のビルダー</returns>
    private VFButtonBuilder CreateCloseButton(Action closeEvent, float y)
    {
        var closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        // Placed 80 below the y left after the last row: with 3 entries, -173 − 80 = -253.
        closeButton.Position = new VFPosition(5, y - 80, 0);
        closeButton.SE = ResourceSE.SE_02;
        closeButton.AddSetting += ButtonUtility.PressedScaleUpEffect; // ボタンを押下時にアニメーションさせる
        // The only click action is the close flag; afterClosePopup runs later through
        // AfterDestroy.
        closeButton.OnClick += closeEvent;
        return closeButton;
    }

    /// <summary>
    /// ログインボーナスペレットのパーティクルエフェクト を生成
    /// </summary>
    /// <returns>ログインボーナスペレットのパーティクルエフェクト のビルダー</returns>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The callback runs on the created prefab object and sets its UIPanel depth to 92.
        var builder = new VFPrefabBuilder(
            gameObject =>
            {
                var uiPanel = gameObject.GetComponent<UIPanel>();
                uiPanel.depth = 92; // 表示優先度：高
            });

        var prefab = new LoginBonusEffectPrefab();
        builder.Name = "LoginBonusEffect";
        builder.Prefab = prefab;
        builder.LocalPosition = new VFPosition(0, 62, 0);
        return builder;
    }
}
