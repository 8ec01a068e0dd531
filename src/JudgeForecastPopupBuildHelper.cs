/*
 * Builds and shows the popup that picks a character for one forecast slot. Create stores the slot
 * index in a static field and then builds the panel. The builders read JudgeForecastScene.Dto for
 * the header texture and the list of name plates. A local isExist flag is captured by the close
 * action, and the panel's IsDestroy returns true once either a name plate or the close button has
 * called it. Choosing a plate writes into JudgeForecastScene.SelectionCharaList and sets the
 * scene's redraw flag.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeForecastPopupBuildHelper
{
    /// <summary>
    /// 判定予測ポップアップUI用.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        ApproachHeader,
		NamePlate,
		CloseButton,
        Charm
    }

    /// <summary>
    /// 選択された枠のインデックス。ポップアップの見出しと選択結果の設定先に使われます
    /// </summary>
    static int SelectedIndex;


    /// <summary>
    /// selectedIndex must be a valid index into Dto.ForecastList, which is read while building the
    /// header. It must also be valid for SelectionCharaList, which is written on click. An index
    /// outside either list throws ArgumentOutOfRangeException.
    /// </summary>
    public static void Create(int selectedIndex)
    {
        // This must be assigned before CreatePanel, because CreateApproachHeaderBuilder reads
        // SelectedIndex while building.
        SelectedIndex = selectedIndex;
        var builder = CreatePanel();
        builder.Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        // isExist starts true, the close action sets it false, and IsDestroy reports the reverse,
        // so the panel is destroyed only after close has run.
        bool isExist = true;

        Action close = () =>
        {
            isExist = false;
        };

        var panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.JudgeResultPopup;
        panel.Children.Add(CreateMaskBuilder());
        panel.Children.Add(CreateBackgroundBuilder(close));

        panel.IsDestroy += () =>
        {
            return !isExist;
        };

        return panel;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder mask = new VFGameObjectBuilder();
        mask.NameAndDepth = Depth.Mask;
        mask.Sprite = PopUpAtlas.CommonMaskBackground;
        // The mask is 100 units larger than the base resolution in each dimension.
        mask.Height = VFSettingManager.Config.BaseHeight + 100;
        mask.Width = VFSettingManager.Config.BaseWidth + 100;
        return mask;
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action close)
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder();
        background.NameAndDepth = Depth.Background;
        background.Texture = JudgeForecastTexture.ForecastPopupBase;
        background.LocalPosition = new VFPosition(0, 11, 0);
        background.Animation = new PopupAnimation();
        background.Children.Add(CreateApproachHeaderBuilder());
        background.Children.Add(CreateCharmBuilder());

        //背景サイズよりキャラクター名プレートが大きいため、間隔を開けて配置している。
        float y = 40f;
        // Plates are placed 70 units apart, starting at y=40. Three choices land at 40, -30 and
        // -100. An empty PopupChoiceList adds no plates, leaving only the header, charm and close
        // button.
        for (var c = 0; c < JudgeForecastScene.Dto.PopupChoiceList.Count; c++)
        {
            background.Children.Add(CreateCharaNamePlateBuilder(new VFPosition(0, y, 0), JudgeForecastScene.Dto.PopupChoiceList[c], close));
            y -= 70f;
        }

        background.Children.Add(CreateCloseButtonBuilder(close));

        return background;
    }

    private static IVFGameObjectBuilder CreateApproachHeaderBuilder()
    {
        VFGameObjectBuilder header = new VFGameObjectBuilder();
        header.NameAndDepth = Depth.ApproachHeader;
        header.Texture = new DlTexture(JudgeForecastScene.Dto.ForecastList[SelectedIndex].PlanPlateFileName);
        header.LocalPosition = new VFPosition(-3, 192, 0);
        header.LocalScale = new Vector3(0.671f, 0.671f);
        return header;
    }

    private static IVFGameObjectBuilder CreateCharaNamePlateBuilder(VFPosition position, JudgeForecastCharaDto dto, Action close)
    {
        VFButtonBuilder namePlate = new VFButtonBuilder();
        namePlate.NameAndDepth = Depth.NamePlate;
        namePlate.Texture = new DlTexture(dto.CharaNameplateFileName);
        namePlate.LocalPosition = position;
        namePlate.AddSetting += ButtonUtility.PressedScaleUpEffect;
        namePlate.SE = ResourceSE.SE_01;
        namePlate.OnClick += () =>
        {
            // The id and file name are copied from this plate's dto when it is clicked.
            int id = dto.CharaId;
            string namePlateFileName = dto.CharaNameplateFileName;
            // Every slot that already holds this character is cleared first, including the
            // selected slot itself, so a character ends up in at most one slot. For example, if
            // character 5 is in slot 0 and is picked for slot 2, slot 0 becomes 0 with an empty
            // file name, and slot 2 then gets 5.
            for (var i = 0; i < JudgeForecastScene.SelectionCharaList.Count; i++)
            {
                if(JudgeForecastScene.SelectionCharaList[i].CharaId == id)
                {
                    //ポップアップからユーザーが既に選択したキャラを選択するとキャラIDを0クリアする。
                    //（本来プロローグはユーザーが1キャラしか選択できないのだが…間違って押してしまうことはあるかもしれないので）
                    JudgeForecastScene.SelectionCharaList[i].CharaId = 0;
                    JudgeForecastScene.SelectionCharaList[i].CharaNameplateFileName = string.Empty;
                }
            }
 
            JudgeForecastScene.SelectionCharaList[SelectedIndex].CharaId = id;
            JudgeForecastScene.SelectionCharaList[SelectedIndex].CharaNameplateFileName = namePlateFileName;
            JudgeForecastScene.IsSceneRedraw = true;

            // close runs last, after the selection and the redraw flag are written.
            close();
        };
        return namePlate;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action action)
    {
        VFButtonBuilder close = new VFButtonBuilder();
        close.NameAndDepth = Depth.CloseButton;
        close.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        close.LocalPosition = new VFPosition(5, -294, 0);
        close.AddSetting += ButtonUtility.PressedScaleUpEffect;
        close.SE = ResourceSE.SE_02;
        // The close button only closes the popup and leaves SelectionCharaList unchanged.
        close.OnClick += action;
        return close;
    }

    private static IVFGameObjectBuilder CreateCharmBuilder()
    {
        // The callback sets the UIWidget pivot to Top, so the charm's LocalPosition refers to its
        // top edge. A GameObject without a UIWidget would make this throw.
        VFGameObjectBuilder charm = new VFGameObjectBuilder(gameObject =>
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });
        charm.NameAndDepth = Depth.Charm;
        charm.Texture = VoteRankingTexture.Charm;
        charm.LocalPosition = new VFPosition(143, 211, 0);
        charm.Animation = new CharmRightAnimation();
        return charm;
    }

}
