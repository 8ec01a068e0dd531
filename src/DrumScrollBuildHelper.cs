/*
 * Builds a vertical NGUI scroll view of choice rows that behaves like a drum. The row snapped to
 * the center is reported through onCenter and shown bold, and each label tilts about X and fades
 * with its distance from the clip center. Rows register their objects into a shared list as they
 * are created. The scroll's creation callback wires UICenterOnChild, and its onCenter handler maps
 * the centered row back to its position in that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class DrumScrollBuildHelper
{
    private const float MAX_ANGLE = 105.0f;

    private const float MIN_ANGLE = -105.0f;

    public delegate void DrumScrollOnCenter(int index);

    /// <summary>
    /// Holds the game object of the most recently created drum scroll; every call overwrites it.
    /// </summary>
    public static GameObject scroll;

    public static IVFGameObjectBuilder Create(IList<IVFMessage> choiceList, VFPosition position, DrumScrollOnCenter onCenter)
    {
        // An empty list returns null instead of a builder, so callers must check before using it.
        if (choiceList.Count == 0) return null;

        return CreateDrumScrollBuilder(choiceList, position, onCenter);
    }

    private static IVFGameObjectBuilder CreateDrumScrollBuilder(IList<IVFMessage> choiceList, VFPosition position, DrumScrollOnCenter onCenter)
    {
        // Captured by the centering handler; it remembers the last reported index so re-centering
        // on the same row reports nothing.
        int ChoiceIndex = 0;
        List<GameObject> ChoiceObjectList = new List<GameObject>();
        UICenterOnChild centerOn = null;
        Action<GameObject> add = (gameObject) =>
        {
            ChoiceObjectList.Add(gameObject);
        };

        VFScrollViewBuilder builder = new VFScrollViewBuilder(gameObject =>
        {
            scroll = gameObject;
            setTextBold(ChoiceObjectList, choiceList, ChoiceIndex);
            centerOn = gameObject.GetComponent<UICenterOnChild>();
            centerOn.springStrength = 20f;
            centerOn.onCenter = (GameObject centerObject) =>
            {
                // The list position is used as the choice index, so it matches choiceList only
                // when rows register in choice order; an object not in the list gives -1.
                int CenterIndex = ChoiceObjectList.IndexOf(centerObject);
                if (ChoiceIndex == CenterIndex) return;

                ChoiceIndex = CenterIndex;
                onCenter(ChoiceIndex);
                setTextBold(ChoiceObjectList, choiceList, ChoiceIndex);
            };
        });
        // Runs while building, before any object exists, so the caller always hears index 0 first.
        onCenter(ChoiceIndex);
        
        builder.NameAndDepth = PanelDepth.StorySelectionChoiceScrollView;
        builder.Name = "DrumScroll";
        builder.Width = 480;
        builder.Height = 140;
        builder.LocalPosition = position;
        builder.Softness = new Vector2(4, 20);
        builder.DisableDragIfFits = false;
        builder.Movement = UIScrollView.Movement.Vertical;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UICenterOnChild>();
        };

        int counter = 0;
        foreach (var text in choiceList)
        {
            // The first choice gets no base sprite; every later row gets the sliced panel
            // background.
            bool isBaseSpriteExist = counter != 0;
            builder.Children.Add(CreateDrumLabelBaseBuilder(text, counter, isBaseSpriteExist, add));
            counter++;
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateDrumLabelBaseBuilder(IVFMessage text, int index, bool isBaseSpriteExist, Action<GameObject> callback)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(gameObject =>
        {
            callback(gameObject);
        });
        if (isBaseSpriteExist)
        {
            builder.Sprite = StorySelectionAtlas.ChoicePanelBase;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        builder.Width = 480;
        builder.Height = 70;
        // Rows are 70 high but spaced 52 apart, so neighbours overlap; e.g. index 2 sits at y
        // -104.
        builder.LocalPosition = new VFPosition(0, -52 * index, 0);

        builder.NameAndDepth = Depth.LabelBase;
        builder.AddSetting += (gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
            var bc = gameObject.GetComponent<BoxCollider>();
            // Sizes the collider to the row's 480 by 70 so UIDragScrollView lets a drag anywhere
            // on the row move the scroll view.
            bc.size = new Vector3(builder.Width, builder.Height, 1);
        };

        builder.Children.Add(CreateDrumLabelBuilder(text));
        return builder;
    }

    private static IVFGameObjectBuilder CreateDrumLabelBuilder(IVFMessage text)
    {
        UIScrollView scrollView = null;
        Vector2 offset = Vector2.zero;
        UILabel label = null;
        VFLabelBuilder builder = new VFLabelBuilder(gameObject =>
        {
            scrollView = gameObject.GetComponentInParent<UIScrollView>();
            label = gameObject.GetComponent<UILabel>();
            offset = scrollView.panel.clipOffset;
        });
        builder.Message = text;
        builder.Name = text.Message;
        builder.Depth = 1;
        builder.Width = 480;
        builder.Height = 70;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 22;
        builder.Update = builder.Update + (() =>
        {
            // Skips work while the clip offset is unchanged, so tilt and alpha update only after
            // scrolling moves the panel.
            if (scrollView.panel.clipOffset == offset) return;

            Vector3[] corners = scrollView.panel.worldCorners;
            // Corners 0 and 2 are opposite corners of the clip area, so their midpoint is its
            // center in world space.
            Vector3 clipCenter = (corners[2] + corners[0]) * 0.5f;

            float diffY = label.transform.position.y - clipCenter.y;
            label.transform.rotation = calcAngle(diffY);
            label.alpha = calcAlpha(diffY);

            offset = scrollView.panel.clipOffset;
        });
        return builder;
    }

    private static Quaternion calcAngle(float diffY)
    {
        // Maps the vertical offset to an X rotation of 420 degrees per world unit, clamped to
        // ±105; e.g. diffY 0.1 gives 42, diffY 0.3 gives 126, clamped to 105.
        float angle = (diffY * MAX_ANGLE / .25f);
        var rection = new Vector3(Mathf.Clamp(angle, MIN_ANGLE, MAX_ANGLE), 0, 0);
        return Quaternion.Euler(rection);
    }

    private static float calcAlpha(float diffY)
    {
        // Alpha falls linearly from 1 at the center to 0 at 0.25 units away; e.g. diffY 0.125
        // gives 0.5.
        float alpha = 1 - (Mathf.Abs(diffY) / (.25f));
        return alpha;
    }

    private static void setTextBold(List<GameObject> objectList, IList<IVFMessage> choiceList, int index)
    {
        GameObject gameObject = null;
        for (int i = 0; i < objectList.Count; i++)
        {
            gameObject = objectList[i].transform.GetChild(0).gameObject;
            var label = gameObject.GetComponent<UILabel>();
            if (i == index)
            {
                // The NGUI [b] tag bolds only the row at index; the others get plain text back,
                // and every label is reset to black.
                label.text = "[b]" + choiceList[i].Message;
            }
            else
            {
                label.text = choiceList[i].Message;
            }
            label.color = Color.black;
        }
    }

    private enum Depth
    {
        LabelBase,
        Label,
    }

    private delegate float DiffYDelegate();
}
