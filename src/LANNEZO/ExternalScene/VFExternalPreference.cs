/*
 * Keeps one JSON dictionary of preferences under a single key: Prefs loads it on first read,
 * falling back to an empty dictionary, and Save writes it back.
 */
using LANNEZO.Core;

// プリファレンスへのキー定義はこのクラスで作成します。
namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// プリファレンスクラス
    /// </summary>
    public class VFExternalPreference : AbstractVFPrefs
    {
        /// <summary>
        /// プリファレンスへのキー定義
        /// </summary>
        private enum PrefsKey
        {
            Prefs
        }

        private static VFJsonDictionary _Prefs;
        public static VFJsonDictionary Prefs
        {
            get
            {
                if (_Prefs == null)
                {
                    _Prefs = AbstractVFPrefs.Load(PrefsKey.Prefs, new VFJsonDictionary());
                }
                return _Prefs;
            }
            set
            {
                _Prefs = value;
            }
        }

        public static void Save()
        {
            // Save writes the field as it stands and does not trigger the load that Prefs
            // performs.
            AbstractVFPrefs.Save(PrefsKey.Prefs, _Prefs);
        }
    }
}
