/*
 * Lists the cached preference entries as scrollable "key = value" rows in a debug window and keeps
 * them in step with the cache. Create takes a key-sorted snapshot, builds one row per entry, and
 * appends an invisible watcher whose per-frame Update drives a small state machine. When the entry
 * count changes, the rows are told to destroy themselves, and once ChildrenCount shows they are
 * all gone, a fresh set is built under the watcher's parent. Each row's label refreshes its own
 * text when the value at its index changes. Clicking a row opens a black highlight with the full
 * text and flags any earlier highlight for removal.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

namespace LANNEZO.DebugWindow
{
    /// <summary>
    /// 指定プレハブに特定のプロパティーを設定する拡張メソッドを提供するクラス。
    /// </summary>
    public class VFPreferenceBuildHelper : IVFDebugDisplayBuildHelper
    {
        /// <summary>
        /// Each member is the NameAndDepth of one kind of builder made here: the watcher, the row
        /// background, the row label, the highlight window and the highlight label.
        /// </summary>
        private enum Depth
        {
            VFPreferenceViewer,
            VFDebugWindow,
            VFDebugLabel,

            VFHighLightWindow,
            VFHighLightLabel
        }
        private const string _Name = "プリファレンス";

        /// <summary>
        /// LabelHeight is the row height, the vertical step between rows, and the minimum height of
        /// a highlight.
        /// </summary>
        private const int LabelHeight = 66;
        private const int FontSize = 22;
        private int LabelWidth = VFDebugWindowBuilder.ScrollViewWidth;
        /// <summary>
        /// Sorted snapshot shared by the watcher, which compares its length against the live cache,
        /// and by every row label, which reads the entry at its own index.
        /// </summary>
        private KeyValuePair<string, string>[] PrefsCacheArray;
        /// <summary>
        /// Sets the open highlight's destroy flag; each new highlight first calls it and then
        /// replaces it with its own flag setter.
        /// </summary>
        private Action DesroyOldHighLight;

        /// <summary>
        /// Idle watches for a change in entry count, Destroy waits for the old rows to go, and
        /// ReCreate builds new rows and returns to Idle; the watcher advances at most one step per
        /// Update.
        /// </summary>
        private enum Status
        {
            Idle,

            Destroy,
            ReCreate
        }
        private Status CurrentStatus;
        /// <summary>
        /// Number of live row backgrounds: raised when a background object is created and lowered
        /// in its AfterDestroy, so the Destroy state knows when all old rows are gone.
        /// </summary>
        private int ChildrenCount;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VFPreferenceBuildHelper()
        {
        }

        /// <summary>
        /// 名前を取得します。
        /// </summary>
        public string Name
        {
            get { return _Name; }
        }

        /// <summary>
        /// ビルダーリストを作成します。
        /// </summary>
        /// <returns>ビルダーリスト</returns>
        public IList<IVFGameObjectBuilder> Create()
        {
            // The snapshot must be taken before CreatePreferenceBuilderList, which iterates it.
            PrefsCacheArray = GetPrefsCache();

            var builderList = new List<IVFGameObjectBuilder>();
            builderList.AddRange(
                CreatePreferenceBuilderList()
            );
            // Reset so a rebuilt window starts by watching instead of resuming a pending Destroy
            // or ReCreate.
            CurrentStatus = Status.Idle;
            builderList.Add(CreateWatcherObject());

            return builderList;
        }

        /// <summary>
        /// ウォッチャーオブジェクトを作成します。
        /// </summary>
        /// <returns>オブジェクトビルダー</returns>
        private IVFGameObjectBuilder CreateWatcherObject()
        {
            var builder = new VFGameObjectBuilder(null)
            {
                NameAndDepth = Depth.VFPreferenceViewer
            };
            // Follows the parent panel's clip offset so the watcher moves with the scrolled view.
            builder.UpdatePosition += () =>
            {
                // 親のパネルを取得
                var parentPanel = builder.Parent.GetComponent<UIPanel>();

                // 親のオフセット値を取得
                var offset = parentPanel.clipOffset;

                // 親の描画上の位置へ移動
                return new VFPosition(0.0f, offset.y, 0.0f);
            };
            builder.Update += () =>
            {
                switch (CurrentStatus)
                {
                    case Status.Idle: 
                        // Only the entry count is compared here; a value change at the same count
                        // is left to each row label's own Update.
                        if (PrefsCacheArray != null)
                        {
                            if (PrefsCacheArray.Length != GetPrefsCache().Length)
                            {
                                // The new snapshot is taken now so the rows rebuilt in ReCreate
                                // reflect it; while the status is Destroy, every row's IsDestroy
                                // returns true.
                                PrefsCacheArray = GetPrefsCache();
                                CurrentStatus = Status.Destroy;
                            }
                        }
                        break;
                    // 破棄状態
                    case Status.Destroy:
                        if (PrefsCacheArray != null)
                        {
                            // Waits until every old row has reported AfterDestroy, so old and new
                            // rows never exist at the same time.
                            if (ChildrenCount <= 0)
                            {
                                CurrentStatus = Status.ReCreate;
                            }
                        }
                        break;
                    // 再生成状態
                    case Status.ReCreate: 
                        // New rows are created directly under the watcher's parent, the same
                        // object the watcher sits in.
                        foreach (var prefsBuilder in CreatePreferenceBuilderList())
                        {
                            prefsBuilder.Create(builder.Parent);
                        }
                        CurrentStatus = Status.Idle;
                        break;

                    default:break;
                }
            };
            return builder;
        }

        /// <summary>
        /// プリファレンスビルダーリストを作成します。
        /// </summary>
        /// <returns>ビルダーリスト</returns>
        private IList<IVFGameObjectBuilder> CreatePreferenceBuilderList()
        {
            int index = 0;
            // Rows stack downward from here with no gap; for example, the row at index 2 sits at
            // this start minus 2 × 66 = 132.
            float positionY = (VFDebugWindowBuilder.ScrollViewHeight - LabelHeight) / 2;

            var builderList = new List<IVFGameObjectBuilder>();
            foreach(var keyValuePair in PrefsCacheArray)
            {
                builderList.Add(
                    CreateLabelBackgroundBuilder(keyValuePair, index, positionY)
                );
                positionY -= LabelHeight;
                index++;
            }
            return builderList;
        }

        /// <summary>
        /// キー順に並べたプリファレンスキャッシュを取得します。
        /// </summary>
        /// <returns>キャッシュ配列</returns>
        private KeyValuePair<string, string>[] GetPrefsCache()
        {
            // Array.Sort reorders the array it is given in place, ordering entries by key with
            // string.CompareTo.
            var cacheArray = AbstractVFPrefs.CacheArray;
            Array.Sort(cacheArray, (keyValuePair, nextKeyValuePair) =>
            {
                return keyValuePair.Key.CompareTo(nextKeyValuePair.Key);
            });
            return cacheArray;
        }

        /// <summary>
        /// ラベル背景ビルダーを取得します。
        /// </summary>
        /// <returns>ビルダー</returns>
        private IVFGameObjectBuilder CreateLabelBackgroundBuilder(KeyValuePair<string, string> keyValuePair, int index, float positionY)
        {
            GameObject labelBackground = null;

            // The creation callback keeps the background object for the click handler, which
            // parents the highlight to it, and counts the row as live.
            var builder = new VFButtonBuilder(gameObject =>
            {
                labelBackground = gameObject;
                ChildrenCount++;
            })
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

            builder.Children.Add(CreateLabelBuilder(keyValuePair, index));
            builder.LocalPosition = new VFPosition(0.0f, positionY, 0.0f);
            // Each click builds a new highlight on this row with the key and value captured when
            // the row was built, not the label's refreshed text.
            builder.OnClick += () => CreateHighLightDebugWindowBuilder(new VFMessage(ConcatWithEqual(keyValuePair))).Create(labelBackground);
            // UIDragScrollView lets a drag that starts on the row scroll the enclosing view.
            builder.AddSetting += (gameObject) => 
            {
                gameObject.AddComponent<UIDragScrollView>();
            };
            // Rows are destroyed only while the watcher is in Destroy, and each decrement lets the
            // watcher see when all of them are gone.
            builder.IsDestroy += () => CurrentStatus == Status.Destroy;
            builder.AfterDestroy += () => ChildrenCount--;

            return builder;
        }

        /// <summary>
        /// ラベルビルダーを作成します。
        /// </summary>
        /// <returns>ビルダー</returns>
        private IVFGameObjectBuilder CreateLabelBuilder(KeyValuePair<string, string> keyValuePair, int index)
        {
            UILabel uiLabel = null;
            // Last value written to the label; it starts null, so the first Update rewrites the
            // text once unless the value itself is null.
            string cacheValue = null;

            var builder = new VFLabelBuilder(gameObject =>
            {
                uiLabel = gameObject.GetComponent<UILabel>();
            })
            {
                NameAndDepth = Depth.VFDebugLabel,
                Message = new VFMessage(ConcatWithEqual(keyValuePair)),
                Alignment = NGUIText.Alignment.Left,
                Effect = UILabel.Effect.None,
                FontColor = Color.white,
                FontSize = FontSize,
                Height = LabelHeight,
                Width = LabelWidth,
                Overflow = UILabel.Overflow.ClampContent,
            };
            builder.Update += () =>
            {
                // After the cache shrinks, rows whose index is past the end stop updating until
                // Destroy removes them.
                if (PrefsCacheArray == null || index >= PrefsCacheArray.Length)
                {
                    return;
                }
                // Text is rewritten only when the value string at this index differs from the last
                // one written, not on every frame.
                if (PrefsCacheArray[index].Value == cacheValue)
                {
                    return;
                }
                uiLabel.text = ConcatWithEqual(PrefsCacheArray[index]);
                cacheValue = PrefsCacheArray[index].Value;
            };

            return builder;
        }

        /// <summary>
        /// ハイライトウィンドウビルダーを作成します。
        /// </summary>
        /// <returns>ビルダー</returns>
        private IVFGameObjectBuilder CreateHighLightDebugWindowBuilder(IVFMessage value)
        {
            // 以前のハイライトを削除
            bool isDestroy = false;
            // Flags the previous highlight, if any, before installing this highlight's own flag
            // setter.
            if (DesroyOldHighLight != null)
            {
                DesroyOldHighLight();
            }
            DesroyOldHighLight = () =>
            {
                isDestroy = true;
            };

            // ハイライト生成
            var builder = new VFButtonBuilder(null)
            {
                NameAndDepth = Depth.VFHighLightWindow,
                Sprite = VFDebugAtlas.Rectangle,
                SpriteType = UIBasicSprite.Type.Sliced,
                Width = LabelWidth,
                Height = LabelHeight,
                Normal = Color.black,
                Hover = Color.black,
                Pressed = Color.black
            };
            // Clicking the highlight itself closes it through the same flag.
            builder.OnClick += () => isDestroy = true;
            builder.IsDestroy += () =>
            {
                return isDestroy;
            };
            builder.AddSetting += (gameObject) => 
            {
                gameObject.AddComponent<UIDragScrollView>();
                // Callback run by the highlight label once its height is known; it resizes the
                // sprite and sets LocalPosition so the top edge stays level with the row's top:
                // for a 100-unit label, y = (66 − 100) / 2 = −17.
                var setParentTransform = new SetParentTransform((labelHeight) => 
                {
                    builder.LocalPosition = new VFPosition(0.0f, (builder.Height - labelHeight) / 2, 0.0f);

                    var sprite = gameObject.GetComponent<UISprite>();
                    sprite.SetDimensions(LabelWidth, labelHeight);
            
                });
                // The label is built after this object exists so it can measure itself and report
                // back through setParentTransform.
                CreateHighLightLabelBuilder(value, setParentTransform).Create(gameObject);
            };
            return builder;
        }

        /// <summary>
        /// ハイライトラベルビルダーを作成します。
        /// </summary>
        /// <returns>ビルダー</returns>
        private IVFGameObjectBuilder CreateHighLightLabelBuilder(IVFMessage value, SetParentTransform setParentTransform)
        {
            var builder = new VFLabelBuilder(gameObject =>
            {
                // 文言によってラベルのサイズが可変するのでそれに合わるための処置
                var uiLabel = gameObject.GetComponent<UILabel>();
                // ResizeHeight lets the label grow with its text; its on-screen height is
                // localSize.y scaled by the object's y scale and truncated to int, and the next
                // line never lets it fall below LabelHeight.
                var moveHeight = (int)(uiLabel.localSize.y * gameObject.transform.localScale.y);
                var labelHeight = LabelHeight <= moveHeight ? moveHeight : LabelHeight;

                setParentTransform(labelHeight);
            })
            {
                NameAndDepth = Depth.VFHighLightLabel,
                Message = value,
                Alignment = NGUIText.Alignment.Left,
                Effect = UILabel.Effect.None,
                FontColor = Color.white,
                FontSize = FontSize,
                Width = LabelWidth,
                Overflow = UILabel.Overflow.ResizeHeight
            };

            return builder;
        }

        /// <summary>
        /// = を挟んで文字列を連結
        /// </summary>
        private string ConcatWithEqual(KeyValuePair<string, string> keyValuePair)
        {
            // Produces "key = value" for both the row text and the highlight text.
            return keyValuePair.Key + " = " + keyValuePair.Value;
        }
        private delegate void SetParentTransform(int height);
    }
}
