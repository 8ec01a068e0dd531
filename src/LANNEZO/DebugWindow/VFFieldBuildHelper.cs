/*
 * Turns a dictionary of named value getters into a vertical list of debug rows, one button per
 * entry showing "key = value". Create places the rows top-down, and each row's label refreshes its
 * text through an Update hook. Clicking a row builds a highlight pop-up, under that row's
 * GameObject, that shows the full text. DesroyOldHighLight links successive highlights, so opening
 * one flags the previous one through its IsDestroy check. A highlight's size is only known after
 * its label is laid out, so the label's creation callback passes the height back to the parent
 * through SetParentTransform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.DebugWindow
{
    public class VFFieldBuildHelper : IVFDebugDisplayBuildHelper
    {
        /// <summary>
        /// Passed as NameAndDepth to the builders. Rows use VFDebugWindow and VFDebugLabel; the
        /// click pop-up uses the two VFHighLight members.
        /// </summary>
        private enum Depth
        {
            VFPreferenceViewer,
            VFDebugWindow,
            VFDebugLabel,
            VFHighLightWindow,
            VFHighLightLabel
        }

        private delegate void SetParentTransform(int height);

        private const int LabelHeight = 66;

        private const int FontSize = 22;

        private readonly int LabelWidth = VFDebugWindowBuilder.ScrollViewWidth;

        private IDictionary<string, Func<object>> DisplayData;

        /// <summary>
        /// Sets the flag of the most recently created highlight. It is null until the first click.
        /// </summary>
        private Action DesroyOldHighLight;

        public VFFieldBuildHelper(IDictionary<string, Func<object>> displayData)
        {
            DisplayData = displayData;
        }

        public string Name { get; set; }
        public IList<IVFGameObjectBuilder> Create()
        {
            // The first row is centred half a row below the top of the scroll view, and each later
            // row moves down by LabelHeight. With h = (ScrollViewHeight - 66)/2 in integer
            // division, three entries sit at h, h-66 and h-132.
            var height = (VFDebugWindowBuilder.ScrollViewHeight - LabelHeight)/2;
            IList<IVFGameObjectBuilder> debugWindowBuilderList = new List<IVFGameObjectBuilder>();
            foreach (var pair in DisplayData)
            {
                debugWindowBuilderList.Add(CreateDebugWindowBuilder(pair, height));
                height -= LabelHeight;
            }
            return debugWindowBuilderList;
        }

        private IVFGameObjectBuilder CreateDebugWindowBuilder(KeyValuePair<string, Func<object>> pair, float positionY)
        {
            // Filled by the builder's creation callback. The click handler uses it as the parent
            // of the highlight, so the row must already be built.
            GameObject uiFieldButton = null;
            var debugWindowBuilder = new VFButtonBuilder(gameObject => { uiFieldButton = gameObject; })
                {
                    NameAndDepth = Depth.VFDebugWindow,
                    Sprite = VFDebugAtlas.Rectangle,
                    SpriteType = UIBasicSprite.Type.Sliced,
                    Width = LabelWidth,
                    Height = LabelHeight,
                    Normal = VFDebugWindowBuilder.BgColor,
                    Hover = VFDebugWindowBuilder.BgColor,
                    Pressed = VFDebugWindowBuilder.BgColor
                };

            debugWindowBuilder.Children.Add(CreateLabelBuilder(pair));
            debugWindowBuilder.LocalPosition = new VFPosition(0, positionY, 0);
            // The text is read from the getter at click time, not when the row was built.
            debugWindowBuilder.OnClick += () => CreateHighLightDebugWindowBuilder(new VFMessage(ConcatWithEqual(pair))).Create(uiFieldButton);
            debugWindowBuilder.AddSetting += gameObject =>
                {
                    gameObject.AddComponent<UIDragScrollView>();
                    var sp = gameObject.GetComponent<UISprite>();
                    sp.color = VFDebugWindowBuilder.BgColor;

                };
            return debugWindowBuilder;
        }

        private IVFGameObjectBuilder CreateLabelBuilder(KeyValuePair<string, Func<object>> pair)
        {
            UILabel uiLabel = null;
            // Starts as null, so a getter that returns null leaves the initial text (ending in
            // "Null") in place until it returns something else.
            object previousValue = null;

            var labelBuilder = new VFLabelBuilder(gameObject => { uiLabel = gameObject.GetComponent<UILabel>(); })
                {
                    NameAndDepth = Depth.VFDebugLabel,
                    Message = new VFMessage(ConcatWithEqual(pair)),
                    Alignment = NGUIText.Alignment.Left,
                    Effect = UILabel.Effect.None,
                    FontColor = Color.white,
                    FontSize = FontSize,
                    Height = LabelHeight,
                    Width = LabelWidth,
                    Overflow = UILabel.Overflow.ClampContent
                };

            labelBuilder.Update += () =>
              {
                  // This compares object references, so the skip happens only when the getter
                  // returns the identical instance. A boxed value type gives a new box on each
                  // call, so its text is rewritten every update. The getter is called up to three
                  // times per pass.
                  if (previousValue == pair.Value()) { return; }
                  uiLabel.text = ConcatWithEqual(pair);
                  previousValue = pair.Value();
              };

            return labelBuilder;
        }

        private IVFGameObjectBuilder CreateHighLightDebugWindowBuilder(IVFMessage value)
        {
            // A per-highlight flag read by IsDestroy. It is set either by a click on the highlight
            // itself or by the next highlight being opened.
            var currentRunning = false;

            // Flags the previous highlight before replacing the delegate, so at most one highlight
            // is left unflagged.
            if (DesroyOldHighLight != null) { DesroyOldHighLight(); }
            DesroyOldHighLight = () => currentRunning = true;

            var debugWindowBuilder = new VFButtonBuilder(null)
                {
                    NameAndDepth = Depth.VFHighLightWindow,
                    Sprite = VFDebugAtlas.Rectangle,
                    SpriteType = UIBasicSprite.Type.Sliced,
                    Width = LabelWidth,
                    Normal = Color.black,
                    Hover = Color.black,
                    Pressed = Color.black
                };

            debugWindowBuilder.OnClick += () => currentRunning = true;
            debugWindowBuilder.IsDestroy += () => currentRunning;
            debugWindowBuilder.AddSetting += gameObject =>
                {
                    gameObject.AddComponent<UIDragScrollView>();
                    var setParentTransform = new SetParentTransform(labelHeight =>
                        {
                            // labelHeight is measured by the child label, so the sprite is
                            // positioned and resized only after the label exists.
                            debugWindowBuilder.LocalPosition = new VFPosition(0, (debugWindowBuilder.Height - labelHeight) / 2, 0);
                            var uiSprite = gameObject.GetComponent<UISprite>();
                            uiSprite.SetDimensions(LabelWidth, labelHeight);
                        });
                    CreateHighLightLabelBuilder(value, setParentTransform).Create(gameObject);
                };
            return debugWindowBuilder;
        }

        private IVFGameObjectBuilder CreateHighLightLabelBuilder(IVFMessage value, SetParentTransform setParentTransform)
        {
            var labelBuilder = new VFLabelBuilder(gameObject =>
                {
                    var uiLabel = gameObject.GetComponent<UILabel>();
                    var localSizeHeight = (int) (uiLabel.localSize.y*gameObject.transform.localScale.y);
                    // The height is never less than one row: a label measuring 40 gives 66, and
                    // one measuring 150 at scale 1 gives 150.
                    var height = LabelHeight <= localSizeHeight ? localSizeHeight : LabelHeight;
                    setParentTransform(height);
                })
                {
                    NameAndDepth = Depth.VFHighLightLabel,
                    Message = value,
                    Alignment = NGUIText.Alignment.Left,
                    Effect = UILabel.Effect.None,
                    FontColor = Color.white,
                    FontSize = FontSize,
                    Width = LabelWidth,
                    Overflow = UILabel.Overflow.ResizeHeight,
                };

            return labelBuilder;
        }

        private string ConcatWithEqual(KeyValuePair<string, Func<object>> keyValuePair)
        {
            // For example, key "hp" with a getter returning 10 gives "hp = 10"; a null result
            // gives "hp = Null".
            return keyValuePair.Key + " = " + (keyValuePair.Value() ?? "Null");
        }
    }
}
