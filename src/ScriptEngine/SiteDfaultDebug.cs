/*
 * Fills blank user and server fields of a Config with fixed debug defaults, leaving fields that
 * already hold a value untouched.
 */
using UnityEngine;

namespace ScriptEngine
{
    internal class SiteDfaultDebug
    {
        /// <summary>
        /// These are mutable statics, so callers can change them before ExtractForDebug runs;
        /// setting one to null or empty stops its field from being filled.
        /// </summary>
        public static string DefaultUid = "1";
        public static string DefaultDomain = "http://debug-server.example/";
        public static string FirstName = "テスト";
        public static string LastName = "ユーザー";

        /// <summary>
        /// Each field is filled on its own terms, so a config with BaseUrl set but DlapUid empty
        /// keeps its BaseUrl and gets DlapUid "1".
        /// </summary>
        public static void ExtractForDebug(Config config)
        {
            if (config == null) return;

            if (string.IsNullOrEmpty(config.DlapUid) && !string.IsNullOrEmpty(DefaultUid))
            {
                config.DlapUid = DefaultUid;
            }

            if (string.IsNullOrEmpty(config.BaseUrl) && !string.IsNullOrEmpty(DefaultDomain))
            {
                config.BaseUrl = DefaultDomain;
            }

            if (string.IsNullOrEmpty(config.UserFirstName) && !string.IsNullOrEmpty(FirstName))
            {
                config.UserFirstName = FirstName;
            }

            if (string.IsNullOrEmpty(config.UserLastName) && !string.IsNullOrEmpty(LastName))
            {
                config.UserLastName = LastName;
            }
        }
    }
}
