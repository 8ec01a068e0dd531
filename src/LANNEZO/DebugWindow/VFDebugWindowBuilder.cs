/*
 * Builds a draggable debug button whose window lists debug display helpers as a menu and shows the
 * content of the one picked. Clicking the button opens or closes the window. A menu entry swaps
 * the menu for that helper's content and adds update and back buttons, and back returns to the
 * menu. Views are not edited in place: click handlers flip the private flags IsDebugWindowDisplay,
 * IsMenu and IsUpdate, IsDestroy predicates read those flags to remove stale views, and the
 * handlers build fresh ones. DebugDisplayList and WindowTone are read while the button and its
 * children are built, so they need values first.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    public class VFDebugWindowBuilder : VFPanelBuilder
    {
        public const int DebugButtonHeight = 90;

        public const int DebugButtonWidth = 90;

        /// <summary>
        /// Both scroll view sizes are 80% of the configured base size, truncated to int, and are
        /// read once when the class is first used; the background panel uses the same size.
        /// </summary>
        public static readonly int ScrollViewHeight = (int) (VFSettingManager.Config.BaseHeight*0.8f);
        public static readonly int ScrollViewWidth = (int) (VFSettingManager.Config.BaseWidth*0.8f);

        public static readonly UnityEngine.Color BgColor = new UnityEngine.Color(0, 0, 0, 0.8f);

        /// <summary>
        /// Offset applied through AddSetting to every shadowed label's effectDistance.
        /// </summary>
        private static readonly UnityEngine.Vector2 ShadowDistance = new UnityEngine.Vector2(2, 2);

        /// <summary>
        /// Each builder here takes one of these values as its NameAndDepth; every button shares one
        /// value and every label another.
        /// </summary>
        private enum VFDebugWindowDepth
        {
            VFDebugWindow,
            VFDebugButton,
            VFDebugLabel,
        }

        /// <summary>
        /// The debug button is built through BuilderSetting, as a child of the object this panel
        /// builder creates; IsMenu starts true so the first opening shows the menu.
        /// </summary>
        public VFDebugWindowBuilder(Action<UnityEngine.GameObject> callback = null) : base(callback)
        {
            BuilderSetting += DebugBuilderSetting;
            IsMenu = true;
        }

        public List<IVFDebugDisplayBuildHelper> DebugDisplayList { get; set; }

        public VFDebugWindowTone WindowTone { get; set; }

        /// <summary>
        /// Shared by the collider button, which flips it, and the collider label, which polls it to
        /// change its text; colliders start enabled.
        /// </summary>
        private bool HasCollider = true;

        /// <summary>
        /// True while the window is open; when false, every scroll view, update button and back
        /// button reports IsDestroy.
        /// </summary>
        private bool IsDebugWindowDisplay;

        /// <summary>
        /// True when the menu is shown and false when a helper's content is shown; scroll views
        /// compare it with the value captured when they were built.
        /// </summary>
        private bool IsMenu;

        /// <summary>
        /// Set by the update button and cleared in AfterDestroy once the content view has been
        /// rebuilt.
        /// </summary>
        private bool IsUpdate;

        /// <summary>
        /// Helper last chosen from the menu; reused to rebuild its content on update and when the
        /// debug button is rebuilt.
        /// </summary>
        private IVFDebugDisplayBuildHelper DisplayObject;

        private void DebugBuilderSetting(UnityEngine.GameObject gameObject)
        {
            CreateButtonBuilder().Create(gameObject);
        }

        private IList<IVFGameObjectBuilder> CreateButtons()
        {
            IList<IVFGameObjectBuilder> builderObjectList = new List<IVFGameObjectBuilder>();
            // Rows are spaced 100 apart and centred on zero: with four helpers posY runs 150, 50,
            // -50, -150. Menu buttons are 70 high, which leaves a 30 gap; an empty list yields no
            // buttons.
            var posY = 50*(DebugDisplayList.Count - 1); 

            foreach (IVFDebugDisplayBuildHelper buildHelper in DebugDisplayList)
            {
                builderObjectList.Add(CreatMenuButtonBuilder(buildHelper, posY));
                posY -= 100;
            }

            return builderObjectList;
        }

        private IVFGameObjectBuilder CreateScrollViewBuilder(IList<IVFGameObjectBuilder> builderList)
        {
            // Offsets the view from the debug button so its top-left corner meets the button's
            // bottom-right; for an 800x480 view, x = 355 and y = -285, using integer division.
            var x = (ScrollViewWidth - DebugButtonWidth)/2;
            var y = -(ScrollViewHeight + DebugButtonHeight)/2;

            // Captures the mode at build time, so a later mode change makes this view report
            // IsDestroy.
            var judgeDestroy = IsMenu;

            var builder = new VFScrollViewBuilder();
            builder.Name = Name;
            builder.Depth = Depth;
            builder.Movement = UIScrollView.Movement.Unrestricted;
            builder.DragEffect = UIScrollView.DragEffect.Momentum;
            builder.LocalPosition = new VFPosition(x, y);
            builder.Width = ScrollViewWidth;
            builder.Height = ScrollViewHeight;
            builder.MarginTop = ScrollViewHeight;
            builder.MarginBottom = ScrollViewHeight;
            builder.Children.AddRange(builderList);

            // The view goes when the window closes, when the menu/content mode no longer matches
            // the one it was built for, or when an update is requested.
            builder.IsDestroy += (() => !IsDebugWindowDisplay || judgeDestroy != IsMenu || IsUpdate);
            builder.AfterDestroy += () =>
            {
                // Only an update leads to a rebuild; closing or switching mode leaves the new view
                // to the click handler that caused it.
                if (!IsUpdate) return;

                // Cleared before rebuilding, because the new view's IsDestroy also checks IsUpdate
                // and would otherwise be removed straight away.
                IsUpdate = false;
                CreateScrollViewBuilder(DisplayObject.Create()).Create(builder.Parent);
            };

            return builder;
        }

        private IVFGameObjectBuilder CreateDebugWindowBuilder()
        {
            var builder = new VFGameObjectBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugWindow;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = ScrollViewWidth;
            builder.Height = ScrollViewHeight;
            builder.HasBoxCollider = false;
            // Colour is set on the created UISprite, giving a black background at 0.8 alpha.
            builder.AddSetting += (UnityEngine.GameObject gameObject) =>
            {
                var sprite = gameObject.GetComponent<UISprite>();
                sprite.color = BgColor;
            };

            return builder;
        }

        private IVFGameObjectBuilder CreateButtonBuilder()
        {
            // Filled in by the constructor callback so later click handlers can attach new views
            // to the button.
            UnityEngine.GameObject debugButton = null;

            var builder = new VFButtonBuilder((gameObject) =>
            {
                debugButton = gameObject;

                // When the button is rebuilt while the window is open, this restores whichever
                // view was showing: the menu, or the chosen helper's content with its update and
                // back buttons.
                if (IsDebugWindowDisplay && IsMenu)
                {
                    var builderList = new List<IVFGameObjectBuilder>();
                    builderList.Add(CreateDebugWindowBuilder());
                    builderList.AddRange(CreateButtons());

                    CreateScrollViewBuilder(builderList).Create(debugButton);
                }
                else if (IsDebugWindowDisplay && DisplayObject != null)
                {
                    CreateScrollViewBuilder(DisplayObject.Create()).Create(gameObject);
                    CreatBackButtonBuilder().Create(gameObject);
                    CreatUpdateButtonBuilder().Create(gameObject);
                }
            });

            builder.NameAndDepth = VFDebugWindowDepth.VFDebugButton;
            // Every rebuild starts from the manager's shared position, so a dragged button keeps
            // its place.
            builder.LocalPosition = VFDebugWindowManager.CurrentPosition;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = DebugButtonWidth;
            builder.Height = DebugButtonHeight;
            builder.Children.Add(CreateButtonLabelBuilder());
            builder.Children.Add(CreateColliderButtonBuilder());
            builder.Normal = WindowTone.DebugButtonColor;
            builder.Hover = WindowTone.DebugButtonColor;
            builder.Pressed = WindowTone.DebugButtonPressedColor;

            builder.OnDrag += (positionList) =>
            {
                if (positionList == null || positionList.Count <= 1) return;

                // Moves by the change between the last two drag samples; from (10, 20) to (15, 18)
                // the button shifts by (5, -2).
                var nextIndex = positionList.Count - 1;
                var prevPosition = positionList[nextIndex - 1];
                var nextPosition = positionList[nextIndex];
                var dragX = nextPosition.X - prevPosition.X;
                var dragY = nextPosition.Y - prevPosition.Y;

                VFDebugWindowManager.CurrentPosition.X += dragX;
                VFDebugWindowManager.CurrentPosition.Y += dragY;
            };

            // Reads the shared position again, so a drag moves the button through this position
            // update.
            builder.UpdatePosition += (() => VFDebugWindowManager.CurrentPosition);

            builder.OnClick += () =>
            {
                // Closing only clears the flag; open views then report IsDestroy. Opening always
                // returns to the menu, even if content was showing before.
                IsDebugWindowDisplay = !IsDebugWindowDisplay;

                if (IsDebugWindowDisplay)
                {
                    IsMenu = true;

                    var builderList = new List<IVFGameObjectBuilder>();
                    builderList.Add(CreateDebugWindowBuilder());
                    builderList.AddRange(CreateButtons());
                    CreateScrollViewBuilder(builderList).Create(debugButton);
                }
            };

            return builder;
        }

        private IVFGameObjectBuilder CreateColliderButtonBuilder()
        {
            UnityEngine.GameObject colliderButton = null;

            var builder = new VFButtonBuilder((gameObject) =>
            {
                colliderButton = gameObject;
            });

            builder.NameAndDepth = VFDebugWindowDepth.VFDebugButton;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = DebugButtonWidth;
            builder.Height = DebugButtonHeight;
            builder.Children.Add(CreateColliderLabelBuilder());
            builder.Normal = WindowTone.ColliderButtonColor;
            builder.Hover = WindowTone.ColliderButtonColor;
            builder.Pressed = WindowTone.ColliderButtonPressedColor;
            // Sits one button width to the right of the debug button; update and back follow at
            // two and three widths.
            builder.LocalPosition = new VFPosition(DebugButtonWidth, 0);

            builder.OnClick += () =>
            {
                HasCollider = !HasCollider;

                // Enables or disables every BoxCollider under this button's parent, this button's
                // own included.
                var colliderList = builder.Parent.GetComponentsInChildren<UnityEngine.BoxCollider>();
                foreach (var collider in colliderList) collider.enabled = HasCollider;

                // Re-enables this button's collider so it can still be clicked to turn colliders
                // back on.
                colliderButton.GetComponent<UnityEngine.BoxCollider>().enabled = true;
            };

            return builder;
        }

        private IVFGameObjectBuilder CreatMenuButtonBuilder(IVFDebugDisplayBuildHelper buildHelper, float posY)
        {
            var builder = new VFButtonBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugButton;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            // Menu buttons are 200 by 70, and their label builder uses the same size.
            builder.Width = 200;
            builder.Height = 70;
            builder.Children.Add(CreateMenuLabelBuilder(buildHelper.Name));
            builder.Normal = UnityEngine.Color.white;
            builder.Hover = UnityEngine.Color.white;
            builder.Pressed = UnityEngine.Color.gray;
            builder.LocalPosition = new VFPosition(0, posY);

            builder.OnClick += () =>
            {
                // Leaving menu mode makes the menu scroll view report IsDestroy, since it was
                // built with IsMenu true.
                IsMenu = false;
                DisplayObject = buildHelper;
                // New views go on the grandparent of this button, the object the menu scroll view
                // was attached to.
                CreateScrollViewBuilder(buildHelper.Create()).Create(builder.Parent.transform.parent.gameObject);
                CreatBackButtonBuilder().Create(builder.Parent.transform.parent.gameObject);
                CreatUpdateButtonBuilder().Create(builder.Parent.transform.parent.gameObject);
            };

            return builder;
        }

        private IVFGameObjectBuilder CreatUpdateButtonBuilder()
        {
            var builder = new VFButtonBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugButton;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = DebugButtonWidth;
            builder.Height = DebugButtonHeight;
            builder.LocalPosition = new VFPosition(DebugButtonWidth*2, 0);
            builder.Children.Add(CreateUpdateLabelBuilder());
            builder.Normal = WindowTone.UpdateButtonColor;
            builder.Hover = WindowTone.UpdateButtonColor;
            builder.Pressed = WindowTone.UpdateButtonPressedColor;
            // Update and back buttons exist only while content is shown; returning to the menu or
            // closing the window removes them.
            builder.IsDestroy += () => IsMenu || !IsDebugWindowDisplay;
            // Only sets the flag; the content scroll view's IsDestroy then returns true, and its
            // AfterDestroy builds a new view from DisplayObject.
            builder.OnClick += () => { IsUpdate = true; };

            return builder;
        }

        private IVFGameObjectBuilder CreatBackButtonBuilder()
        {
            var builder = new VFButtonBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugButton;
            builder.Sprite = VFDebugAtlas.Rectangle;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = DebugButtonWidth;
            builder.Height = DebugButtonHeight;
            builder.LocalPosition = new VFPosition(DebugButtonWidth*3, 0);
            builder.Children.Add(CreateBackLabelBuilder());
            builder.Normal = WindowTone.BackButtonColor;
            builder.Hover = WindowTone.BackButtonColor;
            builder.Pressed = WindowTone.BackButtonPressedColor;
            builder.IsDestroy += () => IsMenu || !IsDebugWindowDisplay;

            builder.OnClick += () =>
            {
                // Content views were built with IsMenu false, so this removes them along with the
                // update and back buttons before the menu is built again.
                IsMenu = true;

                var builderList = new List<IVFGameObjectBuilder>();
                builderList.Add(CreateDebugWindowBuilder());
                builderList.AddRange(CreateButtons());
                // The back button's parent is the object that also holds the content view, so the
                // menu appears in the same place.
                CreateScrollViewBuilder(builderList).Create(builder.Parent);
            };

            return builder;
        }


        private IVFGameObjectBuilder CreateButtonLabelBuilder()
        {
            var builder = new VFLabelBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugLabel;
            builder.Width = DebugButtonWidth;
            builder.Height = DebugButtonHeight;
            builder.Effect = UILabel.Effect.Shadow;
            builder.EffectColor = WindowTone.LabelShadowColor;
            builder.Alignment = NGUIText.Alignment.Center;
            builder.Overflow = UILabel.Overflow.ClampContent;
            builder.FontColor = UnityEngine.Color.white;
            builder.Message = new VFMessage("デバッグ\nボタン");
            builder.FontSize = 20;
            builder.AddSetting += (UnityEngine.GameObject gameObject) =>
            {
                var label = gameObject.GetComponent<UILabel>();
                label.effectDistance = ShadowDistance;
            };

            return builder;
        }

        private IVFGameObjectBuilder CreateMenuLabelBuilder(string label)
        {
            var builder = new VFLabelBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugLabel;
            builder.Width = 200;
            builder.Height = 70;
            builder.Effect = UILabel.Effect.None;
            builder.Alignment = NGUIText.Alignment.Center;
            builder.Overflow = UILabel.Overflow.ClampContent;
            builder.FontColor = UnityEngine.Color.black;
            builder.Message = new VFMessage(label);
            builder.FontSize = 18;

            return builder;
        }

        private IVFGameObjectBuilder CreateColliderLabelBuilder()
        {
            // Last state shown by this label, compared with HasCollider on each UpdateText so a
            // new message is made only when the state changes.
            var hasCollider = true;

            var builder = new VFLabelBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugLabel;
            builder.Width = DebugButtonWidth;
            builder.Height = DebugButtonHeight;
            builder.Effect = UILabel.Effect.Shadow;
            builder.EffectColor = WindowTone.LabelShadowColor;
            builder.Alignment = NGUIText.Alignment.Center;
            builder.Overflow = UILabel.Overflow.ClampContent;
            builder.FontColor = UnityEngine.Color.white;
            builder.Message = new VFMessage("Colliderを\n[b]無効[/b]\nにする");
            builder.FontSize = 20;
            builder.AddSetting += (UnityEngine.GameObject gameObject) =>
            {
                var label = gameObject.GetComponent<UILabel>();
                label.effectDistance = ShadowDistance;
            };
            builder.UpdateText += () =>
            {
                // Returns null when nothing has changed.
                if (HasCollider == hasCollider) return null;

                hasCollider = HasCollider;

                // The text depends on HasCollider, with one message for colliders on and another
                // for colliders off.
                if (HasCollider) return new VFMessage("Colliderを\n[b]無効[/b]\nにする");

                return new VFMessage("Colliderを\n[b]有効[/b]\nにする");
            };

            return builder;
        }

        private IVFGameObjectBuilder CreateUpdateLabelBuilder()
        {
            var builder = new VFLabelBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugLabel;
            builder.Width = DebugButtonWidth;
            builder.Height = DebugButtonHeight;
            builder.Effect = UILabel.Effect.Shadow;
            builder.EffectColor = WindowTone.LabelShadowColor;
            builder.Alignment = NGUIText.Alignment.Center;
            builder.Overflow = UILabel.Overflow.ClampContent;
            builder.FontColor = UnityEngine.Color.white;
            builder.Message = new VFMessage("更新");
            builder.FontSize = 20;
            builder.AddSetting += (UnityEngine.GameObject gameObject) =>
            {
                var label = gameObject.GetComponent<UILabel>();
                label.effectDistance = ShadowDistance;
            };

            return builder;
        }

        private IVFGameObjectBuilder CreateBackLabelBuilder()
        {
            var builder = new VFLabelBuilder();
            builder.NameAndDepth = VFDebugWindowDepth.VFDebugLabel;
            // Wider and shorter than the button it labels.
            builder.Width = DebugButtonWidth + 40;
            builder.Height = 25;
            builder.Effect = UILabel.Effect.Shadow;
            builder.EffectColor = WindowTone.LabelShadowColor;
            builder.Alignment = NGUIText.Alignment.Center;
            builder.Overflow = UILabel.Overflow.ClampContent;
            builder.FontColor = UnityEngine.Color.white;
            builder.Message = new VFMessage("戻る");
            builder.FontSize = 20;
            builder.AddSetting += (UnityEngine.GameObject gameObject) =>
            {
                var label = gameObject.GetComponent<UILabel>();
                label.effectDistance = ShadowDistance;
            };

            return builder;
        }
    }
}
