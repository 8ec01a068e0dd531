/*
 * Builds the approach selection screen without an intro animation: a background, a theme image, a
 * character lineup, one button per approach choice and a fixed last button. Two DAOs hand their
 * results to callbacks that store them in fields, and PanelList reads those fields to build a
 * header, a story footer and the content panel, so both results must be stored before PanelList is
 * read. Every choice row except the last becomes an icon on a two-by-two grid, and the last row
 * becomes the top button. Pressing any button writes its ChoiceId into the session and continues
 * the story.
 */
using LANNEZO.Core;
using System.Collections.Generic;
using UnityEngine;

public class JudgeApproachSelectionNoEffectScene : AbstractVFScene
{
    /// <summary>
    /// Each value is passed as NameAndDepth for one kind of child in the content panel.
    /// </summary>
    private enum Depth
    {
        Base = 0,
        ThemeImage = 1,
        ApproachIcon = 2,
        CharalineupImage = 3,
        BackToPrologueButton = 4
    }

    /// アプローチ選択肢アイコンの位置リスト
    private List<VFPosition> IconPositionList;

    /// アプローチ選択肢のdto
    private JudgeApproachSelectionDto ApproachSelectionDto;

    /// アプローチ選択リストのdto
    private IList<JudgeApproachSelectionChoiceDto> ApproachSelectionChoiceDtoList;

    /// <summary>
    /// Each DAO reports through a lambda into DaoCallback or DaoCallback2, which only store the
    /// result; both DAOs are given the same JudgeApproachSelection database resource.
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();
            daoList.Add(new JudgeApproachSelectionDao(ResourceSqlite.JudgeApproachSelection, dto => DaoCallback(dto)));
            daoList.Add(new JudgeApproachSelectionChoiceDao(ResourceSqlite.JudgeApproachSelection, dtoList => DaoCallback2(dtoList)));
            return daoList;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM08; }
    }

    /// <summary>
    /// A new list is built on every read, so Create runs again each time and rebuilds the icon
    /// position list. Panel order is header, footer, then content; while the choice list is still
    /// null, Create returns null and that null becomes the third entry.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsEnableState));

            // 背景とキャラクターラインナップとアプローチアイコンのパネル
            panelList.Add(Create());
            return panelList;
        }
    }

    /// <summary>
    /// 背景とキャラクターラインナップとアプローチアイコンのパネルビルダーを作成
    /// </summary>
    /// <returns></returns>
    public IVFPanelBuilder Create()
    {
        // ApproachSelectionDto is read by the builders below, so the first DAO's result must
        // already be stored as well as the choice list checked here.
        if (ApproachSelectionChoiceDtoList == null)
        {
            return null;
        }

        // Four slots: columns at x -114 and 118, rows at y 55 and -37. Icon i takes slot i, so at
        // most four icons can be placed, which means five choice rows counting the final button;
        // an icon index past 3 would fail the lookup.
        IconPositionList = new List<VFPosition>();
        IconPositionList.Add(new VFPosition(-114f, 55f, 0f));
        IconPositionList.Add(new VFPosition(118f, 55f, 0f));
        IconPositionList.Add(new VFPosition(-114f, -37f, 0f));
        IconPositionList.Add(new VFPosition(118f, -37f, 0f));

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateThemeBuilder());
        panelBuilder.Children.Add(CreateCharaLineupBuilder());

        // アプローチアイコン作成
        List<IVFGameObjectBuilder> builderList = CreateApproachIconBuilderList(ApproachSelectionChoiceDtoList);
        foreach (IVFGameObjectBuilder builder in builderList)
        {
            panelBuilder.Children.Add(builder);
        }

        // 最後の選択肢は「監査に戻る」の固定
        panelBuilder.Children.Add(CreateBackToPrologueButtonBuilder(ApproachSelectionChoiceDtoList[ApproachSelectionChoiceDtoList.Count - 1]));

        return panelBuilder;
    }

    /// <summary>
    /// 1つ目のdaoの処理完了時のコールバック
    /// </summary>
    /// <param name="dto"></param>
    private void DaoCallback(JudgeApproachSelectionDto dto)
    {
        ApproachSelectionDto = dto;
    }

    /// <summary>
    /// 2つ目のdaoの処理完了時のコールバック
    /// </summary>
    /// <param name="dtoList"></param>
    private void DaoCallback2(IList<JudgeApproachSelectionChoiceDto> dtoList)
    {
        ApproachSelectionChoiceDtoList = dtoList;
    }

    /// <summary>
    /// 背景用のゲームオブジェクトビルダーを生成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Base;
        builder.Texture = ApproachSelectionDto.BackgroundImageFile;
        builder.LocalPosition = new VFPosition(0f, 0f, 0f);
        return builder;
    }

    /// <summary>
    /// テーマ画像用のゲームオブジェクトビルダーを生成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateThemeBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ThemeImage;
        builder.LocalPosition = new VFPosition(0f, 198f, 0f);
        builder.Texture = ApproachSelectionDto.ThemeImageFile;
        return builder;
    }

    /// <summary>
    /// キャラクターラインナップ用のゲームオブジェクトビルダーを生成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateCharaLineupBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CharalineupImage;
        builder.LocalPosition = new VFPosition(0f, -237f, 0f);
        builder.Texture = ApproachSelectionDto.CharalineupImageFile;
        return builder;
    }

    /// <summary>
    /// アプローチアイコンビルダー群作成
    /// </summary>
    /// <param name="dtoList"></param>
    /// <returns></returns>
    private List<IVFGameObjectBuilder> CreateApproachIconBuilderList(IList<JudgeApproachSelectionChoiceDto> dtoList)
    {
        List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        // max is Count - 1, so the last row is left for the top button. With five rows, i runs
        // from 0 to 3 and each row takes IconPositionList[i]; with one row no icons are made. With
        // an empty list max is -1, no icons are made, and the final-button lookup in Create at
        // index Count - 1 throws.
        for (int i = 0, max = dtoList.Count - 1; i < max; i++)
        {
            builderList.Add(CreateApproachIconBuilder(dtoList[i], max, i));
        }
        return builderList;
    }

    /// <summary>
    /// アプローチアイコン作成
    /// </summary>
    /// <param name="dto"></param>
    /// <param name="charaNum"></param>
    /// <param name="charaIndex"></param>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateApproachIconBuilder(JudgeApproachSelectionChoiceDto dto, int charaNum, int charaIndex)
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.ApproachIcon;
        buttonBuilder.Texture = dto.ChoiceButtonFileName;
        buttonBuilder.LocalPosition = IconPositionList[charaIndex];
        buttonBuilder.SE = ResourceSE.SE_01;
        // The lambda captures dto, so each button writes its own ChoiceId. The same id goes to
        // both the judge session and the story choice number before the story is advanced.
        buttonBuilder.OnClick += () =>
        {
            // 選択した番号を保存
            SessionManager.Judge.JudgeApproachSelectionChoiceId = dto.ChoiceId;
            SessionManager.Story.ChoiceNumber = dto.ChoiceId;
            StoryManager.ContinueStory();
        };
        return buttonBuilder;
    }

    /// <summary>
    /// プロローグに戻るボタン作成
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateBackToPrologueButtonBuilder(JudgeApproachSelectionChoiceDto dto)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.BackToPrologueButton;
        builder.Texture = dto.ChoiceButtonFileName;
        builder.Position = new VFPosition(194f, 324f, 0f);
        builder.SE = ResourceSE.SE_01;
        // A press is handled the same way as on the icons, so the story receives the last row's
        // ChoiceId like any other choice.
        builder.OnClick += () =>
        {
            // 選択した番号を保存
            SessionManager.Judge.JudgeApproachSelectionChoiceId = dto.ChoiceId;
            SessionManager.Story.ChoiceNumber = dto.ChoiceId;
            StoryManager.ContinueStory();
        };

        return builder;
    }
}
