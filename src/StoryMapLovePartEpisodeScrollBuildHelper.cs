/*
 * Builds a horizontally scrolling strip of episode icons under the scene's base panel and keeps
 * the shared episode index in SessionManager in step with whichever icon is snapped to the centre.
 * Create builds the panel only when no strip exists. The panel holds the scroll view and, when
 * there are two or more episodes, a fixed centre cursor. Each item registers its game object in
 * EpisodeItemGameObjectList as it is built. The centring callback looks up the centred object in
 * that list to get the new index. Depending on StoryMap.NowPlace, it then rebuilds the summary
 * screen or redraws the chapter hearts.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapLovePartEpisodeScrollBuildHelper
{
    /// <summary>
    /// Other screens set this to true to make the strip's panel destroy itself; AfterDestroy sets
    /// it back to false.
    /// </summary>
    public static bool IsEpisodeScrollDestroy = false;
    /// <summary>
    /// Holds the scroll view object while the strip exists; null tells Create that a new strip may
    /// be built.
    /// </summary>
    public static GameObject EpisodeScrollObject;
    /// <summary>
    /// Item objects in the order their AddSetting ran, which is their left-to-right order; a
    /// position in this list is what the centring callback stores as LoveSummaryEpisodeIndex.
    /// </summary>
    public static List<GameObject> EpisodeItemGameObjectList;
    private enum Depth
    {
        Background=0,
        WhatsLovePartButton,
        ItemBackground,
        ScrollbarPrefab,
        ItemCursor,
    }

    public static void Create()
    {
        // A call made while the strip already exists does nothing, so a screen that rebuilds
        // itself keeps the current strip and scroll position.
        if (EpisodeScrollObject == null)
        {
            // The list is replaced before building because each item's AddSetting appends to it.
            EpisodeItemGameObjectList = new List<GameObject>();
            IVFGameObjectBuilder gameObjectBuilder = CreatePanel();
            gameObjectBuilder.Create(StoryMapScene.SceneBasePanelGameObject, null);
        }
    }
    private static IVFPanelBuilder CreatePanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.ScrollView;

        panelBuilder.Children.Add(CreateScrollViewBuilder());

        // With fewer than two episodes there is nothing to choose between, so no centre cursor is
        // added.
        if(SessionManager.StoryMap.LoveEpisodeDtoData.Count >=2)
        {
            panelBuilder.Children.Add(CreateCenterItemCursorBuilder());
        }

        // 自身を破棄する時の条件
        panelBuilder.IsDestroy += () => IsEpisodeScrollDestroy;

        // 自身を破棄した時に呼ばれるメソッド
        panelBuilder.AfterDestroy += () =>
        {
            IsEpisodeScrollDestroy = false;
            EpisodeScrollObject = null;
        };

        return panelBuilder;
    }
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        UICenterOnChild centerOnChild = null;
        int onCenterCount = 0;
        VFScrollViewBuilder scrollViewBuilder = new VFScrollViewBuilder(gameObject =>
        {
            // Fetches the UICenterOnChild that AddSetting below adds to the same object, and
            // stores it for the Update handler.
            centerOnChild = gameObject.GetComponent<UICenterOnChild>();
            centerOnChild.springStrength = 10.0f;
            centerOnChild.onCenter = centerObject =>
            {
                // Only every second onCenter call acts: calls 1, 2, 3, 4 return, act, return, act,
                // with the counter going 1, 0, 1, 0.
                onCenterCount++;
                if (onCenterCount == 1) return;
                onCenterCount = 0;

                int episodeIndex = EpisodeItemGameObjectList.IndexOf(centerObject);

                // Re-centring the icon that is already selected changes nothing and triggers no
                // rebuild.
                if (SessionManager.StoryMap.LoveSummaryEpisodeIndex == episodeIndex) return;
                SessionManager.StoryMap.LoveSummaryEpisodeIndex = episodeIndex;

                if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Summary)
                {
                    StoryMapLovePartSummaryBuildHelper.ChangeCharaBackground(episodeIndex);
                }
                else
                {
                    StoryMapLovePartChapterBuildHelper.RedrawChapterHeart(episodeIndex);
                }
            };
        });

        if (SessionManager.StoryMap.LoveEpisodeDtoData.Count >= 2)
        {
            // updateFlag is captured by the handler, so on the first Update the strip is centred
            // on the stored LoveSummaryEpisodeIndex to restore the earlier selection, and later
            // Updates skip this.
            bool updateFlag = true;
            scrollViewBuilder.Update += () =>
            {
                if (updateFlag)
                {
                    centerOnChild.CenterOn(EpisodeItemGameObjectList[SessionManager.StoryMap.LoveSummaryEpisodeIndex].transform);
                    updateFlag = false;
                }
            };
        }

        scrollViewBuilder.NameAndDepth = PanelDepth.ScrollView;
        scrollViewBuilder.Height       = 70;
        scrollViewBuilder.Width        = (int)ScreenUtil.DisplayWidth;
        scrollViewBuilder.DisableDragIfFits = false;
        scrollViewBuilder.LocalPosition= new VFPosition(0f, -308f, 0f);
        scrollViewBuilder.Movement     = UIScrollView.Movement.Horizontal;
        scrollViewBuilder.AddSetting  += (gameObject) =>
        {
            EpisodeScrollObject = gameObject;
            gameObject.AddComponent<UICenterOnChild>();
            // With fewer than two episodes, dragging is switched off by disabling the UIScrollView
            // component.
            if (SessionManager.StoryMap.LoveEpisodeDtoData.Count < 2)
            {
                UIScrollView uil = gameObject.GetComponent<UIScrollView>();
                uil.enabled = false;
            }
        };

        scrollViewBuilder.Children.AddRange(CreateChildrenItemBuilderList());

        return scrollViewBuilder;
    }
    private static IList<IVFGameObjectBuilder> CreateChildrenItemBuilderList()
    {
        IList<IVFGameObjectBuilder> itemBuilderList = new List<IVFGameObjectBuilder>();

        float positionX = 0f;

        for (int i = 0, episodeCount = SessionManager.StoryMap.LoveEpisodeDtoData.Count; i < episodeCount; i++)
        {
            // Entries without an icon file get no item and take no slot, so positionX only
            // advances for entries that are drawn.
            if (SessionManager.StoryMap.LoveEpisodeDtoData[i].NameIconFileName != null)
            {
                itemBuilderList.Add(CreateItemBuilder(SessionManager.StoryMap.LoveEpisodeDtoData[i], positionX));
                // Items are spaced 146 apart; three drawn icons sit at x = 0, 146 and 292.
                positionX += 146.0f;
            }
        }

        return itemBuilderList;
    }
    private static VFGameObjectBuilder CreateItemBuilder(StoryMapLoveEpisodeDto dto, float positionX)
    {
        VFGameObjectBuilder itemBuilder = new VFGameObjectBuilder();
        itemBuilder.LocalPosition = new VFPosition(positionX, 0f, 0f);
        itemBuilder.NameAndDepth = Depth.ItemBackground;
        itemBuilder.AddSetting += (gameObject) =>
        {
            // UIDragScrollView lets a drag that starts on an item move the whole scroll view.
            gameObject.AddComponent<UIDragScrollView>();
            EpisodeItemGameObjectList.Add(gameObject);
        };
        itemBuilder.Texture = dto.NameIconFileName;

        return itemBuilder;
    }
    private static VFGameObjectBuilder CreateCenterItemCursorBuilder()
    {
        VFGameObjectBuilder itemBuilder = new VFGameObjectBuilder();
        // Uses Position rather than LocalPosition, fixed at y = -307, beside the scroll view's
        // -308. It is built without a box collider.
        itemBuilder.Position = new VFPosition(0f, -307f, 0f);
        itemBuilder.NameAndDepth = Depth.ItemCursor;
        itemBuilder.Sprite = StoryMapAtlas.EpisodeScrollCenterItemCursor;
        itemBuilder.HasBoxCollider = false;
        return itemBuilder;
    }

}
