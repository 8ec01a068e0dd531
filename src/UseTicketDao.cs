/*
 * Processes the use-ticket response by setting the story view flag and rebuilding
 * SessionManager.Story.BenefitGetPopupList, the list of reward popups. GetResult appends entries
 * in a fixed order: each item-use campaign popup first, then at most one beginner stamp-rally
 * popup, then at most one judge-card popup. Each entry is built by its own Create method from the
 * matching sub-object. The judge-card builder also stores its background texture in
 * SessionManager.Judge instead of on the popup object. GetResult returns true on every path, so
 * callers read the outcome from session state, where a null list means there is nothing to show.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// チケットを調整するクラス
/// </summary>
public class UseTicketDao : AbstractVFHttpConnectDicDao<bool>
{
	/// <summary>
	/// Jsonのキー
	/// </summary>
	private enum JsonKey
	{

		/// <summary>ストーリー閲覧フラグ</summary>
		ticket_use_flag,
		/// <summary>アイテム獲得実演ポップアップ下端一覧</summary>
		get_popup_list,

		/// <summary>m_item_use_campaignのキー</summary>
		m_item_use_campaign_id,
		/// <summary>獲得ポップアップ表示下端ファイル名</summary>
		get_popup_file_name,
		/// <summary>獲得ポップアップアイコンファイル名</summary>
		get_popup_icon_file_name,
		/// <summary>獲得ポップアップ表示テキスト</summary>
		get_popup_caption,

		/// <summary>初回利用限定スタンプラリー一覧</summary>
		get_popup_list_beginner,

		/// <summary>スタンプラリー1区間分の初回利用限定データキー</summary>
		m_ticket_use_bonus_beginner_id,
		/// <summary>獲得したチケット数2以下で表示されるスタンプラリーのベース画像</summary>
		stampboard_file_name,
		/// <summary>スタンプラリーに表示するスタンプ位置</summary>
		stamp_index,
		/// <summary>次に表示されるスタンプ位置</summary>
		next_stamp_index,
		/// <summary>表示するテキスト</summary>
		stamp_caption,
		/// <summary>次に表示するテキスト</summary>
		next_stamp_caption,
		/// <summary>m_ticket_use_bonus_stampテーブルのデータリスト</summary>
        stamp_list,
		/// <summary>X座標</summary>
		stamp_x,
		/// <summary>y座標</summary>
		stamp_y,
		/// <summary>スタンプファイル名</summary>
		icon_image_file_name,

        /// <summary> 審査カード取得ポップアップ一覧 </summary>
        get_popup_list_judge,

        /// <summary> 審査カード取得時ポップアップ背景画像 </summary>
        judge_card_get_popup_image_file_name,
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">成功時に呼ばれるコールバックメソッド</param>
	public UseTicketDao( Action<bool> callback )
		: base( callback )
	{ }

	/// <summary>
	/// Cgi情報
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.UseTicket; } }

	/// <summary>
	///  Web通信後の結果セットから、目的のデータを取得するメソッド
	/// </summary>
	/// <param name="result">Web通信から得られた結果</param>
	/// <returns>取得した値</returns>
	protected override bool GetResult( VFJsonDictionary result )
	{
		// ストーリー閲覧フラグ
        SessionManager.Story.TicketUseFlag = result.GetBool(JsonKey.ticket_use_flag);
		// アイテム獲得実演リストの初期化
		SessionManager.Story.BenefitGetPopupList = new List<IBenefitGetPopup>();
		// アイテム獲得実演ポップアップリストの生成
		if( result.ContainsKey( JsonKey.get_popup_list ) == true )
		{
			VFJsonDictionary getPopList = result.GetJsonDic( JsonKey.get_popup_list );

			if( getPopList != null )
			{
                // SortedKeys fixes the order in which the campaign popups are queued, whatever
                // order the server sent them in.
                foreach (var it in getPopList.SortedKeys)
				{
					VFJsonDictionary getPopListItem = getPopList.GetJsonDic( it );
					SessionManager.Story.BenefitGetPopupList.Add( CreateItemUseCampaignBenefitGetPopupItem( getPopListItem ) );
				}
			}
		}
		// 初回利用者限定スタンプラリーリストの生成
		if( result.ContainsKey( JsonKey.get_popup_list_beginner ) == true )
		{
			// Unlike the campaign popups, the beginner data is one object, not a keyed list, so it
			// adds a single stamp-rally popup.
			VFJsonDictionary getPopListBeginner = result.GetJsonDic( JsonKey.get_popup_list_beginner );

			if( getPopListBeginner != null )
			{
				// スタンプラリー１区間分の情報を生成
				SessionManager.Story.BenefitGetPopupList.Add( CreateTicketUseBeginnerBenefitGetPopupItem( getPopListBeginner ) );
			}
		}

		// 審査カード取得リストの生成
		if ( result.ContainsKey( JsonKey.get_popup_list_judge ) )
		{
			// The judge-card data is also a single object, so at most one judge popup is queued
			// after all the others.
			VFJsonDictionary getPopListJudge = result.GetJsonDic( JsonKey.get_popup_list_judge );

			if ( getPopListJudge != null )
			{
				SessionManager.Story.BenefitGetPopupList.Add( CreateTicketUseJudgeBenefitGetPopupItem( getPopListJudge ) );
			}
		}
		// An empty list is replaced with null, so consumers test for null rather than Count to
		// know there is nothing to show.
		if( SessionManager.Story.BenefitGetPopupList.Count == 0 )
		{
			SessionManager.Story.BenefitGetPopupList = null;
		}
		return true;
	}

	/// <summary>
	/// アイテム獲得実演表示情報の作成
	/// </summary>
	/// <param name="getpopupItem"></param>
	/// <returns></returns>
	IBenefitGetPopup CreateItemUseCampaignBenefitGetPopupItem( VFJsonDictionary getpopupItem )
	{
		// Builds one campaign popup from an entry of get_popup_list.
		ItemUseCampaignBenefitGetPopup itemTicketGetPopupItem = new ItemUseCampaignBenefitGetPopup();
        // Both textures are resolved under this campaign's server directory and the persistent
        // download location, so the campaign id decides where the images come from.
        IVFServerDirectory campaignBaseDir = SrcServer.GetCampaignDirectory(getpopupItem.GetInt(JsonKey.m_item_use_campaign_id));
		itemTicketGetPopupItem.TextureList = new List<IVFTexture>();
		// TextureList holds the popup image at index 0 and the icon at index 1, in the order of
		// these two Add calls.
		itemTicketGetPopupItem.TextureList.Add( new VFTexture( getpopupItem.GetString( JsonKey.get_popup_file_name ), VFDownloadDirectory.Persistent, campaignBaseDir ) );
		itemTicketGetPopupItem.TextureList.Add( new VFTexture( getpopupItem.GetString( JsonKey.get_popup_icon_file_name ), VFDownloadDirectory.Persistent, campaignBaseDir ) );
		itemTicketGetPopupItem.ItemUseCampaignId = getpopupItem.GetInt( JsonKey.m_item_use_campaign_id );
		// The raw file names and caption are also kept as plain fields, next to the texture
		// objects built from the same names.
		itemTicketGetPopupItem.GetPopupFileName = getpopupItem.GetString( JsonKey.get_popup_file_name );
		itemTicketGetPopupItem.GetPopupIconFileName = getpopupItem.GetString( JsonKey.get_popup_icon_file_name );
		itemTicketGetPopupItem.GetPopupCaption = getpopupItem.GetString( JsonKey.get_popup_caption );
		return itemTicketGetPopupItem;
	}

	/// <summary>
	/// 初回利用限定スタンプラリー表示情報の作成
	/// </summary>
	/// <param name="getpopupItem"></param>
	/// <returns></returns>
	IBenefitGetPopup CreateTicketUseBeginnerBenefitGetPopupItem( VFJsonDictionary getpopupItem )
	{
		// Builds one stamp-rally section from the beginner object, including a stamp list keyed by
		// index.
		TicketUseBeginnerBenefitGetPopup bannerTicketGetPopupItem = new TicketUseBeginnerBenefitGetPopup();
		// スタンプラリーとなるテーブルのキー
		bannerTicketGetPopupItem.TicketUseBegginerCampaignId = getpopupItem.GetInt( JsonKey.m_ticket_use_bonus_beginner_id );
		// スタンプラリーの背景
		bannerTicketGetPopupItem.GetPopupBackgroundFileName = getpopupItem.GetString( JsonKey.stampboard_file_name );
		// スタンプ位置
		bannerTicketGetPopupItem.StampIndex = getpopupItem.GetInt( JsonKey.stamp_index );
		// 次のスタンプ位置
		bannerTicketGetPopupItem.NextStampIndex = getpopupItem.GetInt( JsonKey.next_stamp_index );
		// 表示テキスト
		bannerTicketGetPopupItem.StampCaption = getpopupItem.GetString( JsonKey.stamp_caption );
		// 次に表示するテキスト
		bannerTicketGetPopupItem.NextStampCaption = getpopupItem.GetString( JsonKey.next_stamp_caption );
		// スタンプリストの生成
		VFJsonDictionary stampList = getpopupItem.GetJsonDic( JsonKey.stamp_list );

		// Positions and textures are appended in the same pass, so index i of StampPositionList
		// and StampBoardStampList always describes the same stamp.
		List<VFPosition> positionList = new List<VFPosition>();
		List<DlTexture> stampList_ = new List<DlTexture>();
		// stamp_list is expected to be an object of stamp entries. Each entry gives x and y
		// coordinates, and z is fixed at 0.
		foreach( string stampListIndex in stampList.Keys )
		{
			//　jsonからは連続で来るので、配列だと勝手に切れてしまう。なので、直接アクセスでデータを取得しています。
			VFJsonDictionary stampItem = stampList.GetJsonDic( stampListIndex );
			// スタンプ位置情報
			positionList.Add( new VFPosition( stampItem.GetInt( JsonKey.stamp_x ), stampItem.GetInt( JsonKey.stamp_y ), 0 ) );
			// スタンプファイル
			string TicketUseFile = stampItem.GetString( JsonKey.icon_image_file_name ).Contains( ".png" )
									? stampItem.GetString( JsonKey.icon_image_file_name )
									: stampItem.GetString( JsonKey.icon_image_file_name ) + ".png";
			// The stamp file gets ".png" only when the name does not already contain it, so
			// "stamp01" becomes "stamp01.png".
			stampList_.Add( new DlTexture( TicketUseFile ) );
		}
		bannerTicketGetPopupItem.StampPositionList = positionList;
		bannerTicketGetPopupItem.StampBoardStampList = stampList_;
		return bannerTicketGetPopupItem;
	}

	/// <summary>
	/// 審査カード取得時背景ポップアップ表示情報の作成
	/// </summary>
	/// <param name="getpopupItem"></param>
	/// <returns></returns>
	IBenefitGetPopup CreateTicketUseJudgeBenefitGetPopupItem( VFJsonDictionary getpopupItem )
	{
		// The returned popup gets no fields set here. It only takes its place in the popup list,
		// while the background image is stored in session state.
		TicketUseJudgeBenefitGetPopup bannerTicketGetPopupItem = new TicketUseJudgeBenefitGetPopup();

		// The same ".png" rule applies: "judge_bg" becomes "judge_bg.png".
		string judgeCardFileName = getpopupItem.GetString( JsonKey.judge_card_get_popup_image_file_name ).Contains( ".png" )
									? getpopupItem.GetString( JsonKey.judge_card_get_popup_image_file_name )
									: getpopupItem.GetString( JsonKey.judge_card_get_popup_image_file_name ) + ".png";

		// Each judge popup built replaces any earlier background stored in SessionManager.Judge.
		SessionManager.Judge.JudgeCardGetPopupBase = new DlTexture( judgeCardFileName );

		return bannerTicketGetPopupItem;
	}
}
