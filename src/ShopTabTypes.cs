
/// <summary>
/// ショップタブタイプクラス
/// </summary>
public class ShopTabTypes {

    /// <summary>
    /// タブタイプ
    /// </summary>
    public enum TabType {

        // コイン
        Coin = 0,

        // チケット
        Ticket = 1,

        // もてだ
        Motedo = 2,

        // ストーリ
        Story = 3,

        // 特別なもの
        Bargain = 4
    }
}
