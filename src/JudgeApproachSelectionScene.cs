/*
 * Builds the approach selection screen and plays a character intro animation on its own panel
 * before it. Two DAOs store the scene record and the choice rows through callbacks, and PanelList
 * builds a header, a footer, the animation panel and the content panel from those fields. The
 * animation panel loads standing-pose, name and theme textures from the rows and the scene record
 * and gives them to the prefab's animation controller. It reports itself for destruction once that
 * controller signals the end of the animation. Choice rows other than the last become icons on a
 * two-by-two grid, the last becomes the top button, and any press writes its ChoiceId into the
 * session and continues the story.
 */
using System;
using LANNEZO.Core;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class JudgeApproachSelectionScene : AbstractVFScene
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

    // アプローチアイコンのゲームオブジェクト
    private List<GameObject> IconGameObjectList;

    // アニメーション制御クラス
    private DoubtStartAnimationController DoubtStartController = null;

    /// アプローチ選択肢のdto
    private JudgeApproachSelectionDto ApproachSelectionDto;

    /// アプローチ選択リストのdto
    private IList<JudgeApproachSelectionChoiceDto> ApproachSelectionChoiceDtoList;

    /// アニメーションを完了していたらtrue
    private bool IsAnimationPanelDestroy = false;

    /// <summary>
    /// Each DAO reports through a lambda into DaoCallback or DaoCallback2, which only store the
    /// result for CreateAnimationPanel and Create to read later.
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
    /// Built anew on each read, so both panel builders run again each time. The animation panel is
    /// added before the content panel, and each of them comes back null while the choice list is
    /// still null.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsEnableState));

            // アニメーションパネル
            panelList.Add(CreateAnimationPanel());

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
        // Only the choice list is checked here, but the builders below also read
        // ApproachSelectionDto, so both DAO results must be stored before this runs.
        if (ApproachSelectionChoiceDtoList == null)
        {
            return null;
        }

        // Reset on each build because every icon builder's creation callback appends its
        // GameObject to this list.
        IconGameObjectList = new List<GameObject>();

        // Slot i holds icon i: columns at x -114 and 118, rows at y 55 and -37. That allows at
        // most four icons, or five choice rows counting the final button.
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
    /// アニメーションコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator AnimationCoroutine()
    {
        // Yields one half-second wait and then ends.
        yield return new WaitForSeconds(0.5f);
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
        // Stops one short of the last row, which becomes the top button. Five rows give icons for
        // i = 0 to 3, and one row gives none. With an empty list, Create's lookup of the last row
        // at index -1 throws.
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
        // The constructor callback receives the created GameObject and records it in
        // IconGameObjectList, which Create emptied beforehand.
        VFButtonBuilder buttonBuilder = new VFButtonBuilder((gameObject) =>
        {
            IconGameObjectList.Add(gameObject);
        });
        buttonBuilder.NameAndDepth = Depth.ApproachIcon;
        buttonBuilder.Texture = dto.ChoiceButtonFileName;
        buttonBuilder.LocalPosition = IconPositionList[charaIndex];
        buttonBuilder.SE = ResourceSE.SE_01;
        // Captures dto, so each icon stores its own ChoiceId in both the judge session and the
        // story choice number before advancing the story.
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
        // Press handling is the same as on the icons, using the last row's ChoiceId.
        builder.OnClick += () =>
        {
            // 選択した番号を保存
            SessionManager.Judge.JudgeApproachSelectionChoiceId = dto.ChoiceId;
            SessionManager.Story.ChoiceNumber = dto.ChoiceId;
            StoryManager.ContinueStory();
        };

        return builder;
    }


    /// <summary>
    /// アニメーションパネルビルダーを作成
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateAnimationPanel()
    {
        // Without choice rows no animation panel is made, and PanelList adds null in its place.
        if (ApproachSelectionChoiceDtoList == null) { return null; }

        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.AnimationPanel;
        // IsDestroy returns true only after the animation controller raises OnAnimationEnd,
        // subscribed in CreateEffectPrefab.
        builder.IsDestroy += () =>
        {
            return IsAnimationPanelDestroy;
        };
        builder.Children.Add(CreateEffectPrefab(ApproachSelectionChoiceDtoList));
        return builder;
    }

    /// <summary>
    /// エフェクトプレハブを作成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateEffectPrefab(IList<JudgeApproachSelectionChoiceDto> dtoList)
    {
        VFPrefabBuilder builder = new VFPrefabBuilder();
        List<Texture2D> charaImageList = new List<Texture2D>();
        List<Texture2D> nameImageList = new List<Texture2D>();
        List<String> colorCodeList = new List<String>();

        // 名前画像が存在するキャラクターのみ登場させる
        for (int i = 0; i < dtoList.Count; i++)
        {
            // Rows whose CharaNameFileName is null are skipped entirely, so the three lists stay
            // the same length and index k in each describes the same character. If rows 0 to 3
            // have name files and row 4 does not, each list holds four entries.
            if (dtoList[i].CharaNameFileName == null) { continue; }

            // GetTexture runs here, while the panel is being built, not when the prefab is set up.
            // Every row that has a name file must also have a standing-pose file.
            charaImageList.Add(dtoList[i].CharaStandingPoseFileName.GetTexture());
            nameImageList.Add(dtoList[i].CharaNameFileName.GetTexture());
            colorCodeList.Add(dtoList[i].CharaColorCode);
        }

        builder.Prefab = new JudgeApproachCharaEffectPrefab();
        // Runs on the instantiated prefab. It subscribes to the end event first, then fills the
        // controller's lists and theme texture, and only then calls PlayStart, so the controller
        // has all its data before playback begins.
        builder.AddSetting += (gameObject) =>
        {
            VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            animationController.OnAnimationEnd += () =>
            {
                IsAnimationPanelDestroy = true;
            };

            // アニメーション前の設定
            JudgeApproachCharaAnimationController controller = gameObject.GetComponentInChildren<JudgeApproachCharaAnimationController>();
            controller.CharaImageList = charaImageList;
            controller.NameImageList = nameImageList;
            controller.ColorCodeList = colorCodeList;
            controller.ThemeImage = ApproachSelectionDto.ThemeImageFile.GetTexture();

            // アニメーション開始
            controller.PlayStart();
        };
        // Root name of the instantiated prefab.
        builder.Name = "StartAnimationRoot";

        return builder;
    }
}
