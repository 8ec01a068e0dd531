/*
 * Turns the server's item-use campaign response into an ItemUseCampaignDto. GetResult copies
 * scalar fields from the JSON dictionary, using fallback defaults where a value is absent. It
 * builds one GetCampaignPresentDto per entry of the nested present list through
 * CreateGetCampaignPresentDto. It then gathers a texture descriptor for every popup image, all
 * located in the campaign's download directory. The constructor hands the result callback to the
 * base class, and Cgi names the endpoint.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using PropertyDictionary = LANNEZO.Core.VFJsonDictionary;
using jsonInt = System.Int32;
using jsonLong = System.Int64;
using jsonDouble = System.Single;
using jsonString = System.String;
using jsonBool = System.Boolean;

public class ItemUseCampaignDao : AbstractVFHttpConnectDicDao<ItemUseCampaignDto>
{
    /// <summary>
    /// Only the result callback is supplied; the base constructor's second argument is passed as
    /// null.
    /// </summary>
    public ItemUseCampaignDao( Action<ItemUseCampaignDto> callback ) : base( callback, null ) { }

    // ★ サーバ情報
    protected override IVFCgi Cgi { get { return WebCgi.ItemUseCampaign; } }

    protected override ItemUseCampaignDto GetResult( PropertyDictionary json )
    {
        ItemUseCampaignDto dto = new ItemUseCampaignDto();
        // The second argument of each getter is the fallback value, so an incomplete response
        // yields zeros, empty strings or false for those fields.
        dto.ItemUseCampaignId = json.GetInt( JsonKey.m_item_use_campaign_id, 0 );
        dto.EndDate = json.GetString( JsonKey.end_date, string.Empty );
        
        dto.BackGroundFileName = json.GetString( JsonKey.background_file_name, string.Empty );
        dto.SceneName = json.GetString( JsonKey.scene_name, string.Empty );
        dto.TotalUseTicketCount = json.GetInt( JsonKey.total_use_ticket_count, 0 );
        // Reads need_ticket_use_count, the same key each present entry reads into
        // NeedTicketUseCount.
        dto.NeedTicketCount = json.GetInt( JsonKey.need_ticket_use_count, 0 );
        dto.IntroductionFileName = json.GetString( JsonKey.doubt_introduction_file_name, string.Empty );
        dto.StoryReadFileName = json.GetString( JsonKey.story_read_file_name, string.Empty );
        dto.CoinIconFileName = json.GetString(JsonKey.coin_icon_file_name, string.Empty );

        dto.PresentType = json.GetInt( JsonKey.present_type, 0 );
        dto.CoinCount = json.GetInt (JsonKey.present_coin_count, 0);
        dto.TicketCount = json.GetInt (JsonKey.present_ticket_count, 0);
        dto.StaminaCount = json.GetInt (JsonKey.present_stamina_count, 0);
        dto.IsFinishCampaign = json.GetBool (JsonKey.is_finish_campaign, false);

        // When the response has no present list, CampaignPresentDto stays null; the texture loop
        // below checks for that.
        var giftJson = json.GetJsonDic( JsonKey.get_present_list );
        
        if( giftJson != null )
        {
            var giftJsons = new List<GetCampaignPresentDto>();

            // Presents are appended in SortedKeys order, and each key's value is itself a
            // dictionary describing one present.
            foreach( var key in giftJson.SortedKeys )
            {
                giftJsons.Add( CreateGetCampaignPresentDto( giftJson.GetJsonDic( key ) ) );
            }

            dto.CampaignPresentDto = giftJsons;
        }
        
        // The id is read from the JSON again rather than from the DTO, with the same default of 0.
        var directory = SrcServer.GetCampaignDirectory( json.GetInt( JsonKey.m_item_use_campaign_id, 0 ) );
        
        var textureList = new List<IVFTexture>();
        
        // These four entries are added even when a file name came back empty.
        textureList.Add( new VFTexture( dto.BackGroundFileName, VFDownloadDirectory.Persistent, directory ) );
        textureList.Add( new VFTexture( dto.IntroductionFileName, VFDownloadDirectory.Persistent, directory ) );
        textureList.Add( new VFTexture( dto.StoryReadFileName, VFDownloadDirectory.Persistent, directory ) );
        textureList.Add( new VFTexture( dto.CoinIconFileName, VFDownloadDirectory.Persistent, directory ) );

        // Each present contributes its icon and its receive-complete icon, so three presents give
        // 4 + 6 = 10 textures.
        if( dto.CampaignPresentDto != null )
        {
            foreach( var present in dto.CampaignPresentDto )
            {
                textureList.Add( new VFTexture( present.PresentIcon, VFDownloadDirectory.Persistent, directory ) );
                textureList.Add( new VFTexture( present.RecieveCompleteIconFileName, VFDownloadDirectory.Persistent, directory ) );
            }
        }

        dto.PopupTextureList = textureList;
        
        return dto;
    }

    /// <summary>
    /// Reads one nested present dictionary, applying a fallback default to each missing field as
    /// GetResult does.
    /// </summary>
    private GetCampaignPresentDto CreateGetCampaignPresentDto( PropertyDictionary presentItem )
    {
        var getPresentDto = new GetCampaignPresentDto();
            
        getPresentDto.IsGetPresent              = presentItem.GetBool( JsonKey.is_get_present, false );
        getPresentDto.CoinCount                 = presentItem.GetInt ( JsonKey.present_coin_count, 0 );
        getPresentDto.TicketCount               = presentItem.GetInt( JsonKey.present_ticket_count, 0 );
        getPresentDto.StaminaCount              = presentItem.GetInt( JsonKey.present_stamina_count, 0 );
        // The raw integer is cast to the PresentType enum here, while the campaign-level
        // PresentType stays a plain int.
        getPresentDto.PresentType               = (PresentType) presentItem.GetInt( JsonKey.present_type, 0 );
        getPresentDto.PresentIcon               = presentItem.GetString( JsonKey.get_popup_icon_file_name, string.Empty );
        getPresentDto.PresentCaption            = presentItem.GetString( JsonKey.get_popup_caption, string.Empty );
        getPresentDto.NeedTicketUseCount        = presentItem.GetInt( JsonKey.need_ticket_use_count, 0 );
        getPresentDto.NeedCoinUseCount          = presentItem.GetInt( JsonKey.need_coin_use_count, 0 );
        getPresentDto.NeedStaminaUseCount       = presentItem.GetInt(JsonKey.need_stamina_use_count, 0 );
        getPresentDto.ReceiveEnableCount        = presentItem.GetInt(JsonKey.receive_enable_count, 0);
        getPresentDto.RecieveCompleteIconFileName  = presentItem.GetString(JsonKey.recieve_complete_icon_file_name, string.Empty);

        return getPresentDto;
    }

    /// <summary>
    /// Keys for the dictionary getters; several, such as the present count keys, are read at both
    /// campaign and present level.
    /// </summary>
    private enum JsonKey : int
    {
      	m_item_use_campaign_id,
        end_date,
        background_file_name,
        scene_name,
        total_use_ticket_count,
        need_ticket_use_count,
        need_coin_use_count,
        need_stamina_use_count,
        receive_enable_count,
        doubt_introduction_file_name,
        story_read_file_name,
        coin_icon_file_name,
        present_type,
        present_coin_count,
        present_ticket_count,
        present_stamina_count,
        is_finish_campaign,
        get_present_list,
        get_popup_caption,
        get_popup_icon_file_name,
        is_get_present,
        recieve_complete_icon_file_name,
    }
}
