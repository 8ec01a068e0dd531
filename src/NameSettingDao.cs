/*
 * Handles the name setting response by copying the returned last and first names into
 * SessionManager.UserStatus. It reports true to the callback whenever parsing completes.
 */
using System;
using LANNEZO.Core;

public class NameSettingDao : AbstractVFHttpConnectDicDao<Boolean>
{
    enum JsonKey
    {
        last_name, //苗字
        first_name, //名前
    }

    public NameSettingDao(Action<Boolean> callback)
        : base(callback, null)
    {
    }

    protected override IVFCgi Cgi { get { return WebCgi.NameSetting; } }

    protected override Boolean GetResult(VFJsonDictionary result)
    {
        // The returned names overwrite the session values as sent, whatever GetString yields for a
        // missing field.
        SessionManager.UserStatus.UserLastName = result.GetString(JsonKey.last_name);
        SessionManager.UserStatus.UserFirstName = result.GetString(JsonKey.first_name);

        return true;
    }
}
