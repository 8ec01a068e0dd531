/*
 * Defines colour palettes for the debug window's buttons and label shadows as an abstract class
 * with nine read-only Color properties, each implemented by three private nested subclasses. The
 * three shared instances are created once in static fields, so callers pick a tone by reference
 * (Pastel, Cyan or MonoTone) and cannot construct one themselves. Every Color is cached in a
 * static readonly field, so each getter returns the same value without building a new one.
 */
using UnityEngine;

namespace LANNEZO.DebugWindow
{
    public abstract class VFDebugWindowTone
    {
        /// <summary>
        /// Built during type initialisation. Because the nested subclasses are private, these three
        /// fields are the only way code outside this class can get a tone.
        /// </summary>
        public static readonly VFDebugWindowTone Pastel = new PastelColor();
        public static readonly VFDebugWindowTone Cyan = new CyanColor();
        public static readonly VFDebugWindowTone MonoTone = new MonoToneColor();

        /// <summary>
        /// Soft tints with alpha 0.9 on every button colour. Each pressed variant lowers all three
        /// RGB channels of its normal colour by 0.1; for example, the debug button's 0.65/0.80/0.9
        /// becomes 0.55/0.70/0.8.
        /// </summary>
        private class PastelColor : VFDebugWindowTone
        {
            /// <summary>
            /// Static per subclass, so the value is created once when the nested type initialises
            /// and is shared by its single instance.
            /// </summary>
            private static readonly Color _DebugButtonColor = new Color(0.65f, 0.80f, 0.9f, 0.9f);
            public override Color DebugButtonColor
            {
                get { return _DebugButtonColor; }
            }

            private static readonly Color _DebugButtonPressedColor = new Color(0.55f, 0.70f, 0.8f, 0.9f);
            public override Color DebugButtonPressedColor
            {
                get { return _DebugButtonPressedColor; }
            }

            private static readonly Color _ColliderButtonColor = new Color(0.9f, 0.65f, 0.80f, 0.9f);
            public override Color ColliderButtonColor
            {
                get { return _ColliderButtonColor; }
            }

            private static readonly Color _ColliderButtonPressedColor = new Color(0.8f, 0.55f, 0.70f, 0.9f);
            public override Color ColliderButtonPressedColor
            {
                get { return _ColliderButtonPressedColor; }
            }

            private static readonly Color _UpdateButtonColor = new Color(0.9f, 0.75f, 0.5f, 0.9f);
            public override Color UpdateButtonColor
            {
                get { return _UpdateButtonColor; }
            }

            private static readonly Color _UpdateButtonPressedColor = new Color(0.8f, 0.65f, 0.4f, 0.9f);
            public override Color UpdateButtonPressedColor
            {
                get { return _UpdateButtonPressedColor; }
            }

            private static readonly Color _BackButtonColor = new Color(0.8f, 0.9f, 0.65f, 0.9f);
            public override Color BackButtonColor
            {
                get { return _BackButtonColor; }
            }

            private static readonly Color _BackButtonPressedColor = new Color(0.7f, 0.8f, 0.55f, 0.9f);
            public override Color BackButtonPressedColor
            {
                get { return _BackButtonPressedColor; }
            }

            /// <summary>
            /// Black at half opacity, lighter than the 0.7-alpha shadows used by the other two
            /// tones.
            /// </summary>
            private static readonly Color _LabelShadowColor = new Color(0, 0, 0, 0.5f);
            public override Color LabelShadowColor
            {
                get { return _LabelShadowColor; }
            }
        }

        /// <summary>
        /// Teal shades with equal green and blue channels. Some pressed colours repeat other
        /// entries: the collider's pressed colour equals the debug button's normal colour (0, 0.5,
        /// 0.5), and the update button's pressed colour equals the collider's normal colour.
        /// </summary>
        private class CyanColor : VFDebugWindowTone
        {
            private static readonly Color _DebugButtonColor = new Color(0, 0.5f, 0.5f, 0.9f);
            public override Color DebugButtonColor
            {
                get { return _DebugButtonColor; }
            }

            private static readonly Color _DebugButtonPressedColor = new Color(0, 0.4f, 0.4f, 0.9f);
            public override Color DebugButtonPressedColor
            {
                get { return _DebugButtonPressedColor; }
            }

            private static readonly Color _ColliderButtonColor = new Color(0.2f, 0.7f, 0.7f, 0.9f);
            public override Color ColliderButtonColor
            {
                get { return _ColliderButtonColor; }
            }

            private static readonly Color _ColliderButtonPressedColor = new Color(0, 0.5f, 0.5f, 0.9f);
            public override Color ColliderButtonPressedColor
            {
                get { return _ColliderButtonPressedColor; }
            }

            private static readonly Color _UpdateButtonColor = new Color(0.4f, 0.8f, 0.8f, 0.9f);
            public override Color UpdateButtonColor
            {
                get { return _UpdateButtonColor; }
            }

            private static readonly Color _UpdateButtonPressedColor = new Color(0.2f, 0.7f, 0.7f, 0.9f);
            public override Color UpdateButtonPressedColor
            {
                get { return _UpdateButtonPressedColor; }
            }

            /// <summary>
            /// The back button colours repeat the debug button pair exactly, so the two buttons
            /// look the same in this tone.
            /// </summary>
            private static readonly Color _BackButtonColor = new Color(0, 0.5f, 0.5f, 0.9f);
            public override Color BackButtonColor
            {
                get { return _BackButtonColor; }
            }

            private static readonly Color _BackButtonPressedColor = new Color(0, 0.4f, 0.4f, 0.9f);
            public override Color BackButtonPressedColor
            {
                get { return _BackButtonPressedColor; }
            }

            /// <summary>
            /// A dark teal shadow rather than black, at 0.7 alpha.
            /// </summary>
            private static readonly Color _LabelShadowColor = new Color(0, 0.2f, 0.2f, 0.7f);
            public override Color LabelShadowColor
            {
                get { return _LabelShadowColor; }
            }
        }

        /// <summary>
        /// Greys with equal RGB channels that get lighter from the debug button (0.2) through the
        /// collider (0.4) and update (0.6) buttons to the back button (0.8). Each pressed variant
        /// is 0.1 darker than its normal colour.
        /// </summary>
        private class MonoToneColor : VFDebugWindowTone
        {
            private static readonly Color _DebugButtonColor = new Color(0.2f, 0.2f, 0.2f, 0.9f);
            public override Color DebugButtonColor
            {
                get { return _DebugButtonColor; }
            }

            private static readonly Color _DebugButtonPressedColor = new Color(0.1f, 0.1f, 0.1f, 0.9f);
            public override Color DebugButtonPressedColor
            {
                get { return _DebugButtonPressedColor; }
            }

            private static readonly Color _ColliderButtonColor = new Color(0.4f, 0.4f, 0.4f, 0.9f);
            public override Color ColliderButtonColor
            {
                get { return _ColliderButtonColor; }
            }

            private static readonly Color _ColliderButtonPressedColor = new Color(0.3f, 0.3f, 0.3f, 0.9f);
            public override Color ColliderButtonPressedColor
            {
                get { return _ColliderButtonPressedColor; }
            }

            private static readonly Color _UpdateButtonColor = new Color(0.6f, 0.6f, 0.6f, 0.9f);
            public override Color UpdateButtonColor
            {
                get { return _UpdateButtonColor; }
            }

            private static readonly Color _UpdateButtonPressedColor = new Color(0.5f, 0.5f, 0.5f, 0.9f);
            public override Color UpdateButtonPressedColor
            {
                get { return _UpdateButtonPressedColor; }
            }

            private static readonly Color _BackButtonColor = new Color(0.8f, 0.8f, 0.8f, 0.9f);
            public override Color BackButtonColor
            {
                get { return _BackButtonColor; }
            }

            private static readonly Color _BackButtonPressedColor = new Color(0.7f, 0.7f, 0.7f, 0.9f);
            public override Color BackButtonPressedColor
            {
                get { return _BackButtonPressedColor; }
            }

            private static readonly Color _LabelShadowColor = new Color(0, 0, 0, 0.7f);
            public override Color LabelShadowColor
            {
                get { return _LabelShadowColor; }
            }
        }

        /// <summary>
        /// Any non-abstract tone has to override all nine of these getters.
        /// </summary>
        public abstract Color DebugButtonColor { get; }

        /// <summary>
        /// Pairs with the normal colour above; the tones shown keep alpha 0.9 for both states.
        /// </summary>
        public abstract Color DebugButtonPressedColor { get; }

        public abstract Color ColliderButtonColor { get; }

        public abstract Color ColliderButtonPressedColor { get; }

        public abstract Color UpdateButtonColor { get; }

        public abstract Color UpdateButtonPressedColor { get; }

        public abstract Color BackButtonColor { get; }

        public abstract Color BackButtonPressedColor { get; }

        /// <summary>
        /// Kept separate from the button pairs; it is the only colour whose alpha differs between
        /// the tones.
        /// </summary>
        public abstract Color LabelShadowColor { get; }
    }
}
