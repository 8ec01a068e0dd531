using LANNEZO.Core;

/// <summary> ストーリーモードのトーク画面までの画像 </summary>
public static class StoryChatTexture {

    /// <summary>
    /// スプラッシュ画像
    /// </summary>
    public static readonly IVFTexture Splash = new VFTexture(
        "bg_storychat_splash.png",
        ResourceDirectory.StoryChatTexture
    );

    /// <summary>
    /// 背景
    /// </summary>
    public static readonly IVFTexture Background = new VFTexture(
        "bg_storychat.png",
        ResourceDirectory.StoryChatTexture
    );

    /// <summary>
    /// 倍々ボーナス用背景
    /// </summary>
    public static readonly IVFTexture DoubtTwoBackground = new DlTexture("d2_bg_storychat.png");
}
