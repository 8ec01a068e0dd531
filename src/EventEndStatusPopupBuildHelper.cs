/*
 * Shows a popup that lists per-character end statuses once its Dao returns a non-empty list.
 * Create stores the list in the static EndStatusList and builds the panel. The scroll view then
 * lays the rows out from top to bottom using the static CurrentPositionFrame cursor, which
 * AfterDestroy resets to 150 for the next popup. Closing works through a captured flag: the close
 * button's click sets it, and the panel's IsDestroy check returns it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;


public static class EventEndStatusPopupBuildHelper
{

    private enum Depth
    {
        Mask,
        TabBackground,
        PopupBackground,
        Base,
        TitleIcon,
        EventBanner,
        StatusPopupScrollView,
        CharaNameIcon,
        LeftEndLamp,
        RightEndLamp,
        Charm,
        CloseButton
    }

    /// <summary>
    /// Set by Create just before the panel is built. CreateScrollBackground and its AddSetting read
    /// it, so it must be non-null by then.
    /// </summary>
    public static IList<EventEndStatusPopupDto> EndStatusList;

    /// <summary>
    /// The Y position of the next row. Each row takes the current value, then MoveNextPosition
    /// subtracts 73.
    /// </summary>
    private static float CurrentPositionFrame = 150f;

    /// <summary>
    /// Optional; when it is null, the event logo is left out of the popup.
    /// </summary>
    public static string EventEndStatusLogoFileName { get; set; }

    public static void Create()
    {
        Action<IList<EventEndStatusPopupDto>> callback = (statusList) =>
        {
            // Null or empty results build nothing, so the popup never opens without rows.
            if(statusList != null && statusList.Count != 0){
                EndStatusList = statusList;
                CreatePanelBuilder().Create(null);
            }
        };

        var mypageDao = new EventEndStatusPopupDao(callback);
        mypageDao.Execute();
    }

    private static IVFPanelBuilder CreatePanelBuilder()
    {
        // Flipped by the close button and polled by the panel's IsDestroy.
        bool isExist = false;
        Action isDestroy = () => { isExist = true; };

        var panelBuilder = new VFPanelBuilder();

        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreatePopupBackgroundBuilder(
                   isDestroy));

        panelBuilder.IsDestroy += () => { return isExist; };
        panelBuilder.AfterDestroy += () => 
        {
            // Moves the row cursor back so the next popup starts its first row at y 150.
            CurrentPositionFrame = 150f;
        };


        return panelBuilder;
    }

    private static VFGameObjectBuilder CreateMask()
    {
        var builder = new VFGameObjectBuilder();

        //atlas
        builder.Sprite = PopUpAtlas.CommonMaskBackground;
        builder.NameAndDepth = Depth.Mask;

        builder.Position = new VFPosition(0, 0, 0);
        builder.Height = ScreenUtil.MaskHeight;
        builder.Width = ScreenUtil.MaskWidth;

        // Sliced, so the mask sprite stretches to the screen mask size without distortion.
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        return builder;
    }

    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(Action close)
    {
        var popupBackground = new VFGameObjectBuilder();

        //texture
       popupBackground.Texture = new DlTexture("bg_common_popup_base_slim.png");
        
        popupBackground.NameAndDepth = Depth.PopupBackground;

        //children
        popupBackground.Children.Add(CreateTitleBuilder());
        if(EventEndStatusLogoFileName != null){
            popupBackground.Children.Add(CreateEventLogoBuilder());
        }
        popupBackground.Children.Add(CreateScrollBackground());
        popupBackground.Children.Add(CreateCloseButton(close));
        popupBackground.Children.Add(CreateRightCharmBuilder());

        popupBackground.Animation = new PopupAnimation();

        return popupBackground;
    }

    static IVFGameObjectBuilder CreateTitleBuilder()
    {

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TitleIcon;
        builder.Texture = new DlTexture("bg_event_end_status_popup_title.png");
        builder.LocalPosition = new VFPosition(-19, 244, 0);
        builder.HasBoxCollider = false;

        return builder;
    }


    static IVFGameObjectBuilder CreateEventLogoBuilder()
    {

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.EventBanner;
        builder.Texture = new DlTexture(EventEndStatusLogoFileName);
        builder.LocalPosition = new VFPosition(0, 170, 0);
        builder.Width = 282;
        builder.Height = 76;
        builder.HasBoxCollider = false;

        return builder;
    }

    static IVFGameObjectBuilder CreateScrollBackground()
    {


        var builder = new VFScrollViewBuilder();

        builder.NameAndDepth = PanelDepth.StatusPopupScrollView;

        //size
        builder.Height = 380;
        builder.Width = 380;

        //property
        builder.DragEffect = UIScrollView.DragEffect.None;
        builder.Movement = UIScrollView.Movement.Vertical;

        builder.LocalPosition = new VFPosition(0, -70, 0);

        builder.AddSetting += (GameObject gameObject) =>
        {
            // Five or fewer rows turn scrolling off; six or more leave it on.
            if (EndStatusList.Count < 6)
            {
                gameObject.GetComponent<UIScrollView>().enabled = false;
            }

        };

        // Rows are added in list order, each 73 below the previous one. Three entries land at y
        // 150, 77 and 4, and the cursor stays at -69 until AfterDestroy resets it.
        foreach (var list in EndStatusList)
        {
            builder.Children.Add(CreateEndStatusBuilder(list));
            MoveNextPosition();
        }
        return builder;
    }

    static IVFGameObjectBuilder CreateEndStatusBuilder(EventEndStatusPopupDto list)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Base;
        builder.LocalPosition = new VFPosition(-20,CurrentPositionFrame, 0);
        builder.Children.Add(CreateCharaNameIConBuilder(list.CharacterNameFileName));

        // The lamps are optional; a null file name leaves that lamp out.
        if (list.RightEndFileName != null)
        {

            builder.Children.Add(CreateRightEndLampBuilder(list.RightEndFileName));
        }
        if (list.LeftEndFileName != null)
        {
            builder.Children.Add(CreateLeftEndLampBuilder(list.LeftEndFileName));
        }
        // UIDragScrollView on the row and its collider-bearing children passes drags on them to
        // the enclosing scroll view.
        builder.AddSetting += (GameObject gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }

    static IVFGameObjectBuilder CreateCharaNameIConBuilder(string CharacterNameFileName)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CharaNameIcon;
        builder.Texture = new DlTexture(CharacterNameFileName);
        builder.LocalPosition = new VFPosition(20, 4, 0);
        // The collider is what lets NGUI deliver drag events to the UIDragScrollView added below.
        builder.HasBoxCollider = true;
        builder.AddSetting += (GameObject gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }

    static IVFGameObjectBuilder CreateRightEndLampBuilder(string RightEndFileName)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RightEndLamp;
        builder.Texture = new DlTexture(RightEndFileName);
        builder.LocalPosition = new VFPosition(108, -15, 0);
        builder.HasBoxCollider = true;
        builder.AddSetting += (GameObject gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }
    static IVFGameObjectBuilder CreateLeftEndLampBuilder(string LeftEndFileName)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.LeftEndLamp;
        builder.Texture = new DlTexture(LeftEndFileName);
        builder.LocalPosition = new VFPosition(12, -15, 0);
        builder.HasBoxCollider = true;

        builder.AddSetting += (GameObject gameObject) =>
        {
            gameObject.AddComponent<UIDragScrollView>();
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateRightCharmBuilder()
    {
        // Sets the widget pivot to Top once the charm object is created.
        Action<GameObject> anchor = (GameObject gameObject) =>
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;

        };
        var builder = new VFGameObjectBuilder(anchor);
        builder.NameAndDepth = Depth.Charm;
        builder.Sprite = SaveSlotAtlas.BackgroundCharm;
        builder.Position = new VFPosition(140, 245, 0);
        builder.Animation = new CharmRightAnimation();

        return builder;
    }




    static VFButtonBuilder CreateCloseButton(Action close)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -330, 0);
        builder.SE = ResourceSE.SE_02;
        // A click sets the flag captured in CreatePanelBuilder, which makes IsDestroy return true.
        builder.OnClick += close;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
        };

        return builder;
    }

    /// <summary>
    /// The row step used by CreateScrollBackground; it mutates the shared static cursor.
    /// </summary>
    static void MoveNextPosition()
    {
        CurrentPositionFrame -= 73;
    }
}
