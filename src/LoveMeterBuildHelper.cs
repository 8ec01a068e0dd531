/*
 * Shows a love meter whose needle turns from the angle left by the previous meter to an angle
 * derived from a score, then waits for a tap to close. Create resets the static state, reads the
 * start angle from the story session, converts the score into the finish angle and builds a panel
 * whose mask holds the base, body, needle and a full-screen transparent button. The needle's
 * rotation callback advances through the NeedleStatus states. Tapping the button sets the flag
 * that the panel's destroy check reads. After destruction, the finish angle is saved as the next
 * start angle before the caller's callback runs. Because all state is static, only one meter's
 * state is held at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class LoveMeterBuildHelper
{
    /// <summary>
    /// Member order sets the values passed as NameAndDepth, from Mask lowest to Button highest.
    /// </summary>
    private enum Depth
    {
        Mask,
        BaseTop,

        Body,
        BaseBottom,
        Needle,

        Button
    }

    /// <summary>
    /// StartSet places the needle at the start angle and pauses, Moving steps it toward the finish,
    /// and Stop holds it.
    /// </summary>
    public enum NeedleStatus
    {
        StartSet,
        Moving,
        Stop,
    }


    /// <summary>
    /// This is filled by the needle builder's creation callback and read only to snap the needle to
    /// its final angle.
    /// </summary>
    private static UISprite NeedleSprite;

    /// <summary>
    /// This is the step returned on each Moving update; angles are applied as negative z, so
    /// RotationToRight moves toward larger angles.
    /// </summary>
    private static readonly Vector3 RotationToRight =
        new Vector3(0, 0, -50 * Time.deltaTime);
    private static readonly Vector3 RotationToLeft =
        new Vector3(0, 0, 50 * Time.deltaTime);

    /// <summary>
    /// Both are positive degrees that are negated when applied to z; the start comes from the
    /// session, the finish from the score.
    /// </summary>
    private static int StartAngle { get; set; }
    private static int FinishAngle { get; set; }

    public static NeedleStatus Status { get; set; }

    private static bool IsDestroy { get; set; }

    /// <summary>
    /// This is kept for AfterDestroy and cleared only when the next Create overwrites it, since
    /// InitAndRelease leaves it alone.
    /// </summary>
    private static Action AfterLoveMeterDestroy { get; set; }

    /// <summary>
    /// Example: with a stored start of 30 and a score of 8, FinishAngle is 80, so the needle swings
    /// 50 degrees clockwise.
    /// </summary>
    public static void Create(int score, Action afterLoveMeterDestroy = null)
    {
        InitAndRelease();
        AfterLoveMeterDestroy = afterLoveMeterDestroy;
        StartAngle = SessionManager.Story.LoveMeterStartAngle;
        FinishAngle = Math.Abs(AdaptScoreToAngle(score));
        CreateLoveMeterPanel().Create();
    }

    /// <summary>
    /// This runs both at Create and after destruction, so a new meter never starts with a leftover
    /// status, angle, flag or sprite.
    /// </summary>
    private static void InitAndRelease()
    {
        StartAngle = 0;
        FinishAngle = 0;
        Status = NeedleStatus.StartSet;
        IsDestroy = false;
        NeedleSprite = null;
    }

    /// <summary>
    /// Scales by ten and clamps to 0–180; a score of 7 gives 70, 25 gives 180, and -3 gives 0.
    /// </summary>
    private static int AdaptScoreToAngle(int value)
    {
        int angleValue = value * 10;
        if (angleValue < 0) { angleValue = 0; }
        if (angleValue > 180) { angleValue = 180; }
        return angleValue;
    }

    /// <summary>
    /// Returns the negated absolute value, so 80 and -80 both give -80.
    /// </summary>
    private static float ChangeToNegativeValue(float value)
    {
        if (value < 0) { return value; }
        else { value = -value; return value; }
    }

    /// <summary>
    /// Holds the needle at its start angle for half a second before Moving begins.
    /// </summary>
    private static IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        Status = NeedleStatus.Moving;
    }

    private static IVFPanelBuilder CreateLoveMeterPanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.LoveMeter;
        panelBuilder.Children.Add(CreateLoveMeterMaskBuilder());
        panelBuilder.IsDestroy += () => IsDestroy;
        panelBuilder.AfterDestroy += () =>
        {
            // FinishAngle is saved before InitAndRelease zeroes it, so the next meter starts where
            // this one ended.
            SessionManager.Story.LoveMeterStartAngle = FinishAngle;
            InitAndRelease();
            if (AfterLoveMeterDestroy != null) { AfterLoveMeterDestroy(); }
        };
        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateLoveMeterMaskBuilder()
    {
        VFGameObjectBuilder loveMeterMaskBuilder = new VFGameObjectBuilder();
        loveMeterMaskBuilder.NameAndDepth = Depth.Mask;
        loveMeterMaskBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        loveMeterMaskBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        // The height is reduced by the display's bottom offset so the mask ends above that area.
        loveMeterMaskBuilder.Height = ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom;
        loveMeterMaskBuilder.Width = ScreenUtil.MaskWidth;
        loveMeterMaskBuilder.LocalPosition = new VFPosition(VFPositionType.Center, null, 0);
        loveMeterMaskBuilder.Children.Add(CreateBaseTopBuilder());
        loveMeterMaskBuilder.Children.Add(CreateBodyBuilder());
        loveMeterMaskBuilder.Children.Add(CreateBaseBottomBuilder());
        loveMeterMaskBuilder.Children.Add(CreateNeedleBuilder());
        loveMeterMaskBuilder.Children.Add(CreateTransparentButtonBuilder());
        return loveMeterMaskBuilder;
    }

    private static IVFGameObjectBuilder CreateBaseTopBuilder()
    {
        VFGameObjectBuilder topBuilder = new VFGameObjectBuilder();
        topBuilder.NameAndDepth = Depth.BaseTop;
        topBuilder.Sprite = LoveMeterAtlas.BaseTop;
        topBuilder.LocalPosition = new VFPosition(-1, 123, 0);
        return topBuilder;
    }

    private static IVFGameObjectBuilder CreateBodyBuilder()
    {
        bool isSetRotation = false;
        VFGameObjectBuilder bodyBuilder = new VFGameObjectBuilder();
        bodyBuilder.NameAndDepth = Depth.Body;
        bodyBuilder.Sprite = LoveMeterAtlas.Body;
        bodyBuilder.LocalPosition = new VFPosition(0, 50, 0);
        // The first call yields -120 on z; every later call yields zero, as tracked by the
        // captured flag.
        bodyBuilder.UpdateRotation += () =>
        {
            if (!isSetRotation)
            {
                isSetRotation = true;
                return new Vector3(0, 0, -120);
            }
            return Vector3.zero;
        };
        return bodyBuilder;
    }

    private static IVFGameObjectBuilder CreateBaseBottomBuilder()
    {

        VFGameObjectBuilder bottomBuilder = new VFGameObjectBuilder();
        bottomBuilder.NameAndDepth = Depth.BaseBottom;
        bottomBuilder.Sprite = LoveMeterAtlas.BaseBottom;
        bottomBuilder.LocalPosition = new VFPosition(0, -50, 0);
        return bottomBuilder;
    }

    private static IVFGameObjectBuilder CreateNeedleBuilder()
    {
        bool isSetRotation = false;
        float angle = 0;
        // The creation callback captures the needle's UISprite for the final snap in Moving.
        VFGameObjectBuilder needleBuilder = new VFGameObjectBuilder(gameObject => NeedleSprite = gameObject.GetComponent<UISprite>());
        needleBuilder.NameAndDepth = Depth.Needle;
        needleBuilder.Sprite = LoveMeterAtlas.Needle;
        needleBuilder.LocalPosition = new VFPosition(0, 46, 0);
        needleBuilder.UpdateRotation += () =>
        {
            switch (Status)
            {
                case NeedleStatus.StartSet:
                    if (!isSetRotation)
                    {
                        isSetRotation = true;
                        // The first StartSet update turns the needle to the negated start angle.
                        return new Vector3(0, 0, ChangeToNegativeValue(StartAngle));
                    }
                    else
                    {
                        // Later StartSet updates start Wait, which switches Status to Moving after
                        // 0.5 seconds.
                        VFSceneManager.SceneController.StartCoroutine(Wait());
                        return Vector3.zero;
                    }

                case NeedleStatus.Moving:
                    // Equal angles mean there is nowhere to go, so the status ends at Stop.
                    if (StartAngle == FinishAngle) { Status = NeedleStatus.Stop; }
                    // A finish above the start (80 against 30) picks RotationToRight, and a finish
                    // at or below the start picks RotationToLeft.
                    Vector3 rotation = FinishAngle - StartAngle <= 0 ? RotationToLeft : RotationToRight;
                    angle += rotation.z;

                    // The captured angle sums the steps; while its magnitude stays below the gap
                    // (50 in the example) the step is returned, otherwise the needle stops.
                    if (Math.Abs(angle) < Math.Abs(FinishAngle - StartAngle)) { return rotation; }
                    else
                    {
                        Status = NeedleStatus.Stop;
                        // Setting the rotation directly lands the needle exactly on -FinishAngle,
                        // whatever the summed steps overshot.
                        NeedleSprite.transform.localRotation = Quaternion.Euler(0, 0, ChangeToNegativeValue(FinishAngle));
                        return Vector3.zero;
                    }

                case NeedleStatus.Stop:
                default:
                    return Vector3.zero;
            }
        };
        return needleBuilder;
    }

    private static IVFGameObjectBuilder CreateTransparentButtonBuilder()
    {
        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.Button;
        buttonBuilder.Height = (int)(ScreenUtil.DisplayHeight - ScreenUtil.DisplayBottom);
        buttonBuilder.Width = (int)(ScreenUtil.DisplayWidth + 50);
        buttonBuilder.LocalPosition = new VFPosition(VFPositionType.Center, null, 0);
        // A tap anywhere on the display sets the flag read by the panel's IsDestroy check.
        buttonBuilder.OnClick += () => IsDestroy = true;
        return buttonBuilder;
    }

}
