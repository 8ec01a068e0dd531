/*
 * Builds store-link banners: GetDaoList queues one BannerDao per banner type, and each DAO's
 * callback stores the returned DTO, deletes any old image file and hands a download DAO back
 * through addDaoList. After the downloads, CreateBannerPanel and CreateBannerBuilder read the DTO
 * dictionary in SessionManager and the static texture dictionary here to build clickable banners
 * that open a confirm popup. Both dictionaries are keyed by BannerType and must stay in step,
 * since the builder needs a DTO and an existing texture for the same type.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class BannerBuildHelper
{
    /// <summary>
    /// One BannerImage per type, replaced on every GetDaoList call and removed by the banner
    /// builder's action.
    /// </summary>
    private static readonly IDictionary<BannerType, IVFTexture> BannerTextureDic = new Dictionary<BannerType, IVFTexture>();

    public static IList<IVFDao> GetDaoList(System.Action<IVFDao> addDaoList, params BannerType[] bannerTypes)
    {
        IList<IVFDao> daoList = new List<IVFDao>();
        foreach (var bannerType in bannerTypes)
        {
            // Registered before any DTO arrives, because the callback and CreateBannerBuilder
            // index this dictionary directly and would throw on a missing key.
            BannerTextureDic[bannerType] = new BannerImage(bannerType);

            System.Action<BannerDto> callback = (bannerDto) =>
            {
                // A null DTO stores nothing and queues no download, so that type never gets a
                // banner.
                if (bannerDto == null) { return; }
                // Stored before the download DAO is made, because BannerImage reads its server
                // path and file name from this entry.
                SessionManager.Banner.DtoDic[bannerDto.BannerIdType] = bannerDto;

                //banner画像が既に存在している場合は古いバナー画像なので削除する
                if (BannerTextureDic[bannerDto.BannerIdType].IsExist)
                {
                    BannerTextureDic[bannerDto.BannerIdType].Delete();
                }

                // Passed to the caller rather than run here, so the image downloads only after
                // this DTO's request has completed.
                addDaoList(new VFDownloadDao(BannerTextureDic[bannerDto.BannerIdType], null, ErrorDelegate, true, false));
            };

            daoList.Add(new BannerDao(bannerType, callback, ErrorDelegate));
        }
        return daoList;
    }

    private enum Depth
    {
        Banner,
    }

    public static IVFPanelBuilder CreateBannerPanel(params BannerType[] bannerTypes)
    {
        var panelBuilder = new VFPanelBuilder();
        // Each banner child uses Depth.Banner inside this panel.
        panelBuilder.NameAndDepth = PanelDepth.Banner;
        foreach (var bannerType in bannerTypes)
        {
            // Types without a DTO are skipped; CreateBannerBuilder also returns null when the
            // image file is missing.
            if (SessionManager.Banner.DtoDic.ContainsKey(bannerType))
            {
                panelBuilder.Children.Add(CreateBannerBuilder(bannerType, Depth.Banner));
            }
        }

        return panelBuilder;
    }

    public static IVFGameObjectBuilder CreateBannerBuilder(BannerType bannerType, System.Enum nameAndDepth)
    {
        // The texture lookup needs GetDaoList to have registered this type first.
        if (!SessionManager.Banner.DtoDic.ContainsKey(bannerType) || !BannerTextureDic[bannerType].IsExist)
        {
            return null;
        }

        // Read once here, so the click handler keeps this URL even after the entry is removed.
        var url = SessionManager.Banner.DtoDic[bannerType].BannerUrl;

        var builder = new VFButtonBuilder(gameObject =>
        {
            // Dropping both entries makes a later CreateBannerBuilder for this type return null
            // until GetDaoList runs again.
            SessionManager.Banner.DtoDic.Remove(bannerType);
            BannerTextureDic.Remove(bannerType);
        });

        builder.NameAndDepth = nameAndDepth;
        builder.Texture = BannerTextureDic[bannerType];
        builder.Position = GetBannerPosition(bannerType);

        builder.OnClick += () =>
        {
            PopupBuildHelper.CreateCommonYesNoPopup(CreateGotoAppliStorePopupLabelBuilderList(),
                                                    PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO, () =>
            {
                // With no connection the Yes choice only closes the popup; the store link is not
                // opened.
                if (ConnectionUtil.GetConnectionType() == ConnectionUtil.Type.Offline)
                {
                    return;
                }
                VLinkPlugin.OpenStoreLink(url, "9", SiteSettings.ContentsId, UserPrefs.DlapUid);
            }, null, PopUpAtlas.CommonMaskBackground);
        };

        return builder;
    }

    private static IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> labels = new List<IVFGameObjectBuilder>();

        labels.Add(CreateGotoAppliStoreLabel());

        return labels;
    }

    private static VFLabelBuilder CreateGotoAppliStoreLabel()
    {
        var labelBuilder = new VFLabelBuilder();

        labelBuilder.NameAndDepth = PopupDepth.Label;
        labelBuilder.LocalPosition = new VFPosition(0, 40, 0);
        // The leading "[b]" is markup that the label renders as bold.
        labelBuilder.Message = new VFMessage("[b]" + Message.ShowWebSite.Message);
        labelBuilder.Height = 172;
        labelBuilder.Width = 296;
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = 20;
        labelBuilder.MaxLine = 8;
        labelBuilder.FontColor = SiteSettings.SiteColor.HexToColor();

        return labelBuilder;
    }

    private static VFPosition GetBannerPosition(BannerType bannerType)
    {
        // Popup types sit at y 11, footer types 37.5 above ScreenUtil.BodyAreaBottom, and every
        // other type, including unlisted ones, at the bottom position.
        switch (bannerType)
        {
            case BannerType.PopupAndroid: return new VFPosition(0, 11f, 0);
            case BannerType.PopupIOS: return new VFPosition(0, 11f, 0);
            case BannerType.FooterAndroid: return new VFPosition(0, (ScreenUtil.BodyAreaBottom + 37.5f), 0);
            case BannerType.FooterIOS: return new VFPosition(0, (ScreenUtil.BodyAreaBottom + 37.5f), 0);
            case BannerType.MypageAndroid: return new VFPosition(VFPositionType.Bottom);
            case BannerType.MypageIOS: return new VFPosition(VFPositionType.Bottom);
            case BannerType.DoubtTwoMypageIOS: return new VFPosition(VFPositionType.Bottom);
            case BannerType.DoubtTwoMypageAndroid: return new VFPosition(VFPositionType.Bottom);
            default: return new VFPosition(VFPositionType.Bottom);
        }
    }

    private static void ErrorDelegate(VFAsyncTaskOperation operation, int retryCount, System.Exception e)
    {
        // A retry count of 0 to 5 retries the task; from 6 on it is finished instead, so the
        // download is given up.
        if (retryCount <= 5)
        {
            operation.Retry();
        }
        else
        {
            operation.Finish();
        }
    }

    #region VFTexture
    /// <summary>
    /// Resolves its server directory and file name from the stored DTO each time they are read, so
    /// that DTO must exist while the texture is being downloaded.
    /// </summary>
    private class BannerImage : AbstractVFTexture
    {
        private BannerType _BannerType;

        public BannerImage(BannerType bannerType)
        {
            _BannerType = bannerType;
        }

        protected override IVFLocalDirectory LocalDir
        {
            // Downloaded banners are kept in the temporary download directory.
            get { return VFDownloadDirectory.Temporary; }
        }

        protected override IVFServerDirectory ServerDir
        {
            get { return new VFServerDirectory(SessionManager.Banner.DtoDic[_BannerType].BannerPath); }
        }

        protected override string Name
        {
            get { return SessionManager.Banner.DtoDic[_BannerType].FileName; }
        }
    }

    #endregion
}
