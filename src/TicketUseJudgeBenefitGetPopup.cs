/*
 * Builds a popup that shows a benefit-get texture from the judge session with a rotating entrance,
 * an OK button and a login bonus effect prefab over a full-screen mask. Each Create call gets its
 * own local close flag. The OK button sets that flag, the panel's IsDestroy check reads it, and
 * the caller's afterClose, if given, runs after destruction.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class TicketUseJudgeBenefitGetPopup : IBenefitGetPopup
{
    /// <summary>
    /// Member order sets the NameAndDepth values, so the mask is lowest and the OK button highest.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBase,
        Label,

        OKButton,

    }

    public void Create(Action afterClose)
    {
        CreatePanelBuilder(afterClose).Create();
    }

    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClose)
    {
        // This is captured by both lambdas below: the button's close action writes it and the
        // panel's destroy check reads it.
        bool isDestroy = false;

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.CommonPopup;
        panelBuilder.Children.Add(this.CreateMaskBuilder());
        panelBuilder.Children.Add(this.CreatePopupBaseBuilder(() => isDestroy = true));
        panelBuilder.Children.Add(this.CreatePrefabBuilder());
        panelBuilder.IsDestroy += () => isDestroy;

        // A null afterClose is simply not attached, so closing still works without a callback.
        if (afterClose != null)
        {
            panelBuilder.AfterDestroy += afterClose;
        }

        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        VFGameObjectBuilder maskBuilder = new VFGameObjectBuilder();
        maskBuilder.NameAndDepth = Depth.Mask;
        maskBuilder.Height = ScreenUtil.MaskHeight;
        maskBuilder.Width = ScreenUtil.MaskWidth;
        maskBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        maskBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        return maskBuilder;
    }

    private IVFGameObjectBuilder CreatePopupBaseBuilder(Action close)
    {
        VFGameObjectBuilder popupBaseBuilder = new VFGameObjectBuilder();
        popupBaseBuilder.NameAndDepth = Depth.PopupBase;
        popupBaseBuilder.Texture = SessionManager.Judge.JudgeCardGetPopupBase;
        popupBaseBuilder.Animation = new PopupRotateAnimation();
        // The OK button is a child of the popup base, so it shares the base's rotate animation.
        popupBaseBuilder.Children.Add(CreateOKButtonBuilder(close));
        return popupBaseBuilder;
    }

    private IVFGameObjectBuilder CreateOKButtonBuilder(Action close)
    {
        VFButtonBuilder okButtonBuilder = new VFButtonBuilder();
        okButtonBuilder.NameAndDepth = Depth.OKButton;
        okButtonBuilder.Sprite = PopUpAtlas.ButtonPopupOK;
        okButtonBuilder.Position = new VFPosition(0, -98, 0);
        okButtonBuilder.OnClick += close;
        okButtonBuilder.SE = ResourceSE.SE_02;
        okButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return okButtonBuilder;
    }

    private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The callback sets the prefab's UIPanel depth to 101 once the object exists.
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(gameObject =>
        {
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            panel.depth = 101;
        });
        LoginBonusEffectPrefab loginBonusEffectPrefab = new LoginBonusEffectPrefab();
        prefabBuilder.Name = "LoginBonusEffect";
        prefabBuilder.Prefab = loginBonusEffectPrefab;
        // The prefab's offset of 62 up places the effect above the OK button, which sits at -98.
        prefabBuilder.LocalPosition = new VFPosition(0, 62, 0);
        return prefabBuilder;
    }

}
