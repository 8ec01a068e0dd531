/*
 * Persists whether the initial popup was shown as an int flag, read as 0 when nothing is saved.
 */
using LANNEZO.Core;
public class OtokoZukanPrefs : AbstractVFPrefs {
  enum OtokoZukanPrefsKey {
    InitialPopupShowedFlag
  }

  public static int ShowedInitialPopup {
    get {
      return Load(OtokoZukanPrefsKey.InitialPopupShowedFlag, 0);
    }
    set {
      Save(OtokoZukanPrefsKey.InitialPopupShowedFlag, value);
    }
  }
}
