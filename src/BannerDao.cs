/*
 * Fetches a banner for one banner type. Before sending, OnPreExecute stores the type id in
 * SessionManager.Banner. GetResult then reads only the first array element into a BannerDto
 * holding the link URL, the image path split into directory and file name, and the banner type.
 * IsShowIndicator is true and IsHideIndicator is false for this request.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// バナー画像取得で外部通信を行う。
/// </summary>
public class BannerDao : AbstractVFHttpConnectArrayDao<BannerDto>
{
    /// <summary>通信で利用するバナータイプ</summary>
    private BannerType BannerIdType;

    /// <summary>
    /// Cgiファイル名を返します。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.Banner; }
    }

    /// <summary>
    /// インジケーター表示有無を返します。
    /// </summary>
    protected override bool IsShowIndicator
    {
        get { return true; }
    }

    /// <summary>
    /// インジケーター非表示有無を返します。
    /// </summary>
    protected override bool IsHideIndicator
    {
        get { return false; }
    }

    /// <summary>
    /// コンストラクタです。
    /// </summary>
    /// <param name="bannerType">バナータイプ</param>
    /// <param name="callback">結果返却先</param>
    /// <param name="errorDelegate">エラー時の処理</param>
    public BannerDao(BannerType bannerType, Action<BannerDto> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate)
        : base(callback, errorDelegate)
    {
        // Kept so that OnPreExecute can put it on the session and GetResult can copy it into the
        // DTO.
        this.BannerIdType = bannerType;
    }
    
    private enum Key
    {
        lead_url,
        lead_img_path
    }

    /// <summary>
    /// 通信前に行う処理です。
    /// </summary>
    protected override void OnPreExecute()
    {
        // The id is set on the session before base.OnPreExecute runs, so it is already in place
        // for the base step.
        SessionManager.Banner.RequestBannerId = (int)this.BannerIdType;
        base.OnPreExecute();
    }

    /// <summary>
    /// バナー取得の通信結果を返します。
    /// </summary>
    /// <param name="result">通信結果</param>
    /// <returns>通信結果</returns>
    protected override BannerDto GetResult(VFJsonArray result)
    {
        // A null or empty array gives null. Otherwise only element 0 is used, and any further
        // elements are ignored.
        if (result == null || result.Count == 0)
        {
            return null;
        }

        VFJsonDictionary dic = null;
        dic = result.GetJsonDic(0);

        BannerDto bannerDto = new BannerDto();
        bannerDto.BannerUrl = dic.GetString(Key.lead_url, string.Empty);

        //ファイルパスが指してるファイル部分を分割
        string bannerImageFilePath = dic.GetString(Key.lead_img_path, string.Empty);
        // The same lead_img_path value feeds both calls: CutFileName gives BannerPath and
        // GetFileName gives FileName.
        bannerDto.BannerPath = VFStringUtil.CutFileName(bannerImageFilePath);
        bannerDto.FileName = VFStringUtil.GetFileName(bannerImageFilePath);
        bannerDto.BannerIdType = this.BannerIdType;

        return bannerDto;
    }
}
