/// <summary>
/// インセンティブ区分
/// </summary>
public class Incentivetype
{
    /// <summary>
    /// インセンティブ区分
    /// </summary>
    public enum Type
    {
        /// <summary> 広告視聴 </summary>
        MoviePlay       = 1,

        /// <summary> アプリケーションインストール </summary>
        Install         = 2,

        /// <summary> プロローグ終了 </summary>
        PrologueRead    = 3,

        /// <summary> 購入 </summary>
        Purchase        = 4,

        /// <summary> Facebookシェア </summary>
        FacebookShare   = 5,

        /// <summary> Twitter </summary>
        Twitter         = 6,

        /// <summary> スペシャル動画視聴 </summary>
        SpecialMovie    = 7,

        /// <summary> Tapjoy動画視聴 </summary>
        TapjoyMovie     = 8
    }
}
