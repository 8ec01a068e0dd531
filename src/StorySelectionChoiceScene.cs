/*
 * Builds the story choice screen from one selection row and the choice rows of the StorySelection
 * database. The DAO callbacks store both in static fields. Create keeps the choices whose
 * StorySelectionId matches the selection, passes them with the selection to
 * StorySelectionChoiceBuildHelper and adds the returned builders to a single panel. At tutorial
 * step TD07 it also opens the first TD07 popup.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySelectionChoiceScene : AbstractVFScene
{
    private enum Depth : int
    {
        Background = 0,
        BustUp = 1,
    }

    private static StorySelectionDto SelectionDto;

    private static IList<StorySelectionChoiceDto> ChoiceDtoList;

    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();
            daoList.Add(new StorySelectionDao(ResourceSqlite.StorySelection, this.DaoCallback));
            daoList.Add(new StorySelectionChoiceDao(ResourceSqlite.StorySelection, this.DaoCallback2));
            return daoList;
        }
    }

    /// <summary>
    /// The DoubtTwo season uses its own track; every other season gets BGM07.
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return (SeasonId.DoubtTwo == SessionManager.Story.SeasonId) ? ResourceBGM.D2BGM07 : ResourceBGM.BGM07;
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(StorySelectionChoiceScene.Create());
            return panelList;
        }
    }

    /// <summary>
    /// Relies on both DAO callbacks having run. Header and footer panels are built directly; only
    /// the choice builders go into the returned panel.
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        (HeaderBuildHelper.CreateStoryHeaderPanel()).Create(null);	
        (FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.SelectionChoiceSceneState)).Create(null);
        VFPanelBuilder vFPanelBuilder = new VFPanelBuilder(null);
        vFPanelBuilder.NameAndDepth = (PanelDepth.StorySelectionChoice);
        StorySelectionDto selectionDto = SelectionDto;
        // The table holds the choices of every selection; only those of the selection shown go on
        // the drum.
        IList<StorySelectionChoiceDto> choiceDtoList = new List<StorySelectionChoiceDto>();
        foreach (StorySelectionChoiceDto choiceDto in ChoiceDtoList)
        {
            if (choiceDto.StorySelectionId == selectionDto.StorySelectionId)
            {
                choiceDtoList.Add(choiceDto);
            }
        }
        StorySelectionChoiceBuildHelper storySelectionChoiceBuildHelper = new StorySelectionChoiceBuildHelper();
        IList<IVFGameObjectBuilder> iVFGameObjectBuilders = storySelectionChoiceBuildHelper.Create(selectionDto, choiceDtoList);
        // Builders are added in the order the helper returns them.
        using (IEnumerator<IVFGameObjectBuilder> enumerator = iVFGameObjectBuilders.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                IVFGameObjectBuilder current = enumerator.Current;
                vFPanelBuilder.Children.Add(current);
            }
        }
        // The tutorial popup is opened while the panel is still being assembled, before Create
        // returns it.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD07)
        {
            StorySelectionTutorialHelper.Create();
            StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD07Popup1_1);
        }
        return vFPanelBuilder;
    }

    private void DaoCallback(StorySelectionDto dto)
    {
        StorySelectionChoiceScene.SelectionDto = dto;
    }

    private void DaoCallback2(IList<StorySelectionChoiceDto> dtoList)
    {
        StorySelectionChoiceScene.ChoiceDtoList = dtoList;
    }
}
