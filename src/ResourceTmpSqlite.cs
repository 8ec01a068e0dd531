/*
 * Names one SQLite file resolved under StreamingAssets rather than the download directory; its
 * only public entry, Tmp, builds a new instance with a fixed name on each access.
 */
using LANNEZO.Core;

/// <summary>
/// 解析用のSQLite
/// </summary>
public class ResourceTmpSqlite : AbstractVFResource
{
    protected override IVFLocalDirectory LocalDir
    {
        get { return VFResourceDirectory.StreamingAssets; }
    }

    protected override string Name
    {
        get { return _Name; }
    }

    private string _Name;

    private ResourceTmpSqlite(string name)
    {
        this._Name = name;
    }

    public static IVFResource Tmp
    {
        get
        {
            return new ResourceTmpSqlite("rs.tmp");
        }
    }
}
