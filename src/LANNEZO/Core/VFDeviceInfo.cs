/*
 * Reads device, locale, app and identifier details on Android through Unity's Java bridge and
 * exposes them as static properties. Most properties query the platform on first access through a
 * private helper and cache the result in a matching static field; DeviceTime and MemoryUsage are
 * recomputed on every read. Helpers reach Android either through static Build fields or by walking
 * from the Unity player's current activity to its context and system services, then disposing the
 * Java proxies they created. Vid joins four separately fetched identifiers; its three guarded
 * helpers log any exception and substitute an empty string, so one failed lookup does not stop the
 * others.
 */
using UnityEngine;


namespace LANNEZO.Core
{

public static class VFDeviceInfo
{
    /// <summary>
    /// The cache fields start as null, and null means "not fetched yet". A helper that returns null
    /// is therefore called again on the next read, while an empty string stays cached for the rest
    /// of the process.
    /// </summary>
    private static string _DeviceName;
    private static string _OSVersion;
    private static string _AppliVersion;
    private static string _Carrier;
    private static string _Language;
    private static string _Country;
    private static string _Vid;
    private static string _Idfv;
    private static string _JailBreak;

    public static string DeviceName {
        get {
            if (_DeviceName == null) {
                _DeviceName = getDeviceName();
            }
            return _DeviceName;
        }
    }

    public static string OSVersion {
        get {
            if (_OSVersion == null) {
                _OSVersion = getOSVersion();
            }
            return _OSVersion;
        }
    }

    public static string AppliVersion {
        get {
            if (_AppliVersion == null) {
                _AppliVersion = getAppliVersion();
            }
            return _AppliVersion;
        }
    }

    public static string Carrier {
        get {
            if (_Carrier == null) {
                _Carrier = getCarrier();
            }
            return _Carrier;
        }
    }

    public static string Language {
        get {
            if (_Language == null) {
                _Language = getDeviceLanguage();
            }
            return _Language;
        }
    }

    public static string Country {
        get {
            if (_Country == null) {
                _Country = getDeviceCountry();
            }
            return _Country;
        }
    }

    /// <summary>
    /// Not cached: each read formats the current local clock as year-month-day followed by 24-hour
    /// time, so two reads can differ.
    /// </summary>
    public static string DeviceTime {
        get {
            return getDeviceTime();
        }
    }

    public static string Vid {
        get {
            if (_Vid == null) {
                _Vid = getVid();
            }
            return _Vid;
        }
    }

    public static string Idfv {
        get {
            if (_Idfv == null) {
                _Idfv = getIdfv();
            }
            return _Idfv;
        }
    }

    /// <summary>
    /// isJailBreak returns an empty string rather than null, so it runs only once and later reads
    /// return the cached empty value. Idfv above behaves the same way.
    /// </summary>
    public static string JailBreak {
        get {
            if (_JailBreak == null) {
                _JailBreak = isJailBreak();
            }
            return _JailBreak;
        }
    }

    /// <summary>
    /// Not cached: each read calls into the Java plugin again, so the value tracks current usage.
    /// </summary>
    public static long MemoryUsage {
        get {
            return getUsedMemorySize();
        }
    }

    private static string getDeviceName() {
        string DEVICE_NAME;
        // The using block disposes the Java class proxy once the static MODEL field has been read.
        using (AndroidJavaClass VERSION = new AndroidJavaClass("android.os.Build")) {
            DEVICE_NAME = VERSION.GetStatic<string>("MODEL");
        }
        return DEVICE_NAME;
    }

    private static string getOSVersion() {
        string OS_VERSION;
        // The "$" form names the nested Build.VERSION class the way the Java bridge expects, since
        // nested classes are separate classes at the JNI level.
        using (AndroidJavaClass VERSION = new AndroidJavaClass("android.os.Build$VERSION")) {
            OS_VERSION = VERSION.GetStatic<string>("RELEASE");
        }
        return OS_VERSION;
    }

    private static string getAppliVersion() {
        int appVersion = 0;

        // The chain goes from Unity's player class to the current activity, then to the
        // application context and its PackageManager. Each proxy is disposed below after the
        // version has been read.
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaClass packageManagerClass = new AndroidJavaClass("android.content.pm.PackageManager");
        // Package info is looked up by this app's own package name. The GET_ACTIVITIES flag is
        // read from PackageManager rather than written as a literal.
        AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", context.Call<string>("getPackageName"), packageManagerClass.GetStatic<int>("GET_ACTIVITIES"));
        appVersion = packageInfo.Get<int>("versionCode");

        UnityPlayer.Dispose();
        activity.Dispose();
        context.Dispose();
        packageManager.Dispose();
        packageManagerClass.Dispose();
        packageInfo.Dispose();

        // The integer versionCode is returned as a decimal string, for example 42 becomes "42".
        // The initial 0 is always overwritten when the lookup succeeds.
        return appVersion.ToString();
    }

    private static string getCarrier() {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass ContextClass = new AndroidJavaClass("android.content.Context");
        // The TELEPHONY_SERVICE key is read from the Context class, and the returned
        // TelephonyManager proxy is used for the SIM query on the next line.
        AndroidJavaObject telephonyService = context.Call<AndroidJavaObject>("getSystemService", ContextClass.GetStatic<string>("TELEPHONY_SERVICE"));
        string simOperatorName = telephonyService.Call<string>("getSimOperatorName");

        UnityPlayer.Dispose();
        activity.Dispose();
        context.Dispose();
        ContextClass.Dispose();
        telephonyService.Dispose();

        return simOperatorName;
    }

    private static string getDeviceLanguage() {
        string locale = null;

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaObject resources = context.Call<AndroidJavaObject>("getResources");
        AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration");
        // locale is a public field on Configuration, so it is read with Get rather than invoked
        // with Call.
        AndroidJavaObject localez = configuration.Get<AndroidJavaObject>("locale");

        locale = localez.Call<string>("getLanguage");

        UnityPlayer.Dispose();
        activity.Dispose();
        context.Dispose();
        resources.Dispose();
        configuration.Dispose();
        localez.Dispose();

        return locale;
    }

    private static string getDeviceCountry() {
        string locale = null;

        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = activity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaObject resources = context.Call<AndroidJavaObject>("getResources");
        AndroidJavaObject configuration = resources.Call<AndroidJavaObject>("getConfiguration");
        AndroidJavaObject localez = configuration.Get<AndroidJavaObject>("locale");

        // Same lookup chain as getDeviceLanguage; only the final call differs, taking the locale's
        // country instead of its language.
        locale = localez.Call<string>("getCountry");

        UnityPlayer.Dispose();
        activity.Dispose();
        context.Dispose();
        resources.Dispose();
        configuration.Dispose();
        localez.Dispose();

        return locale;
    }

    private static string getDeviceTime() {
        return System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    private static string getVid() {
        string subscriberId = null;
        string deviceId = null;
        string serial = null;
        string androidId = null;

        AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        // Here the telephony service is taken directly from the activity, not from the application
        // context. The service key comes from the Context class proxy named context.
        AndroidJavaObject telephonyManager = activity.Call<AndroidJavaObject>("getSystemService", context.GetStatic<string>("TELEPHONY_SERVICE"));
        // Each identifier is fetched separately, so a failure in one leaves an empty segment
        // without affecting the rest.
        subscriberId = GetTerminalIdentifier(telephonyManager, "getSubscriberId");
        deviceId = GetTerminalIdentifier(telephonyManager, "getDeviceId");
        serial = GetSerial();
        androidId = GetAndroidId(activity);

        context.Dispose();
        UnityPlayer.Dispose();
        activity.Dispose();
        telephonyManager.Dispose();

        // For example, if getDeviceId throws and the other calls return "S", "R" and "A", the
        // result is "S__R_A". Separators are kept even when a part is empty.
        return subscriberId + "_" + deviceId + "_" + serial + "_" + androidId;
    }

    /// <summary>
    /// Invokes the no-argument TelephonyManager method named by numberType and returns its string.
    /// Any exception is logged and turned into an empty string, so getVid always gets a value back.
    /// </summary>
    private static string GetTerminalIdentifier(AndroidJavaObject telephonyManager, string numberType) {
        string androidValue = null;
        try {
            androidValue = telephonyManager.Call<string>(numberType);
        } catch (System.Exception e) {
            Debug.LogException(e);
            androidValue = string.Empty;
        }

        return androidValue;
    }

    private static string GetSerial() {
        try {
            using (AndroidJavaClass build = new AndroidJavaClass("android.os.Build")) {
                // Reads the static Build.SERIAL field. The class proxy is disposed before the
                // value leaves the using block.
                return build.GetStatic<string>("SERIAL");
            }
        } catch (System.Exception e) {
            Debug.LogException(e);
            return string.Empty;
        }
    }

    private static string GetAndroidId(AndroidJavaObject activity) {
        try {
            using (AndroidJavaClass settingsSecure = new AndroidJavaClass("android.provider.Settings$Secure")) {
                using (AndroidJavaObject resolver = activity.Call<AndroidJavaObject>("getContentResolver")) {
                    // Calls Settings.Secure.getString with the activity's content resolver and the
                    // ANDROID_ID key. Both proxies are disposed by the using blocks as the value
                    // is returned.
                    return settingsSecure.CallStatic<string>("getString", resolver, settingsSecure.GetStatic<string>("ANDROID_ID"));
                }
            }
        } catch (System.Exception e) {
            Debug.LogException(e);
            return string.Empty;
        }
    }

    private static string getIdfv() {
        return string.Empty;
    }

    private static string isJailBreak() {
        return string.Empty;
    }

    /// <summary>
    /// Creates a java.io.File for path and returns its getFreeSpace result, which is the number of
    /// unallocated bytes Java reports for that location. Unlike the properties above, this value is
    /// not cached.
    /// </summary>
    public static long GetFreeSpace(string path)
    {
        long ret;
        using (AndroidJavaObject file = new AndroidJavaObject("java.io.File", path)) {
            ret = file.Call<long>("getFreeSpace");
        }
        return ret;
    }

    public static long getUsedMemorySize()
    {
        long ret;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.voltage.memory.VFMemoryUsagePlugin")) {
            // The plugin's value is multiplied by 1024 before it is returned; for example, 2048
            // becomes 2097152.
            ret = jc.CallStatic<long>("getUsedMemorySize") * 1024;
        }
        return ret;
    }
}

}
