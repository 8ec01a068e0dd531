using LANNEZO.Core;
/// <summary>
/// リソースの読み込みにおけるリソースパスを管理するインスタンスをまとめている静的クラス.
/// </summary>
public static class ResourceDirectory {

	/// <summary> リソースパス:起動画面のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory AppealTimeAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "AppealTime");

	/// <summary> リソースパス:フッターのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory FooterAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Footer");

	/// <summary> リソースパス:証拠ゲットアイコンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory EvidenceBarAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "EvidenceBar");

	/// <summary> リソースパス:証拠アイコンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory EvidenceBoxAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "EvidenceBox");
		
    /// <summary> リソースパス:証拠獲得ポップアップアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory GetEvidenceAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "GetEvidence");

	/// <summary> リソースパス:ヘッダーディレクトリパス。</summary>
	public static readonly VFResourceDirectory HeaderAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Header");
		
	/// <summary> リソースパス:ヘルプ&設定アトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory HelpAndSettingAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "HelpAndSetting");		

	/// <summary> リソースパス:初期ダウンロードのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory InitDownloadAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "InitDownload");
		
	/// <summary> リソースパス:ロードのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory LoadingAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Loading");

	/// <summary> リソースパス:メモアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory MemoAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Memo");
		
	/// <summary> リソースパス:もてどの実績ミッションのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory MotedoMission
        = new VFResourceDirectory(VFResourceDirectory.Atlas, "MotedoMission");

	/// <summary> リソースパス:マイページアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory MyPageAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "MyPage");

	/// <summary> リソースパス:ニュースのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory NoticeAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Notice");

	/// <summary> リソースパス:ポップアップのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory PopUpAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "PopUp");
		
	/// <summary> リソースパス:受信BOXのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory ReceiveBoxAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "ReceiveBox");

	/// <summary> リソースパス:セーブスロットのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory SaveSlotAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "SaveSlot");

	/// <summary> リソースパス:ニュースのイメージディレクトリパス。</summary>
	public static readonly VFResourceDirectory News
		= new VFResourceDirectory(VFResourceDirectory.Images, "News");

	/// <summary> リソースパス:ショップのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory ShopAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Shop");

	/// <summary> リソースパス:ロード用のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory ShortLoadingAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "ShortLoading");

	/// <summary> ステータスポップアップのパス  </summary>
	public static readonly VFResourceDirectory StatusPopUp
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "StatusPopUp");

	/// <summary> リソースパス:アトラス内のストーリーのフォルダ。</summary>
	public static readonly VFResourceDirectory Story
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Story");

	/// <summary> リソースパス:アトラスStory内のスマホメニューのフォルダ。</summary>
	public static readonly VFResourceDirectory MobileMenuAtlas
		= new VFResourceDirectory(Story, "MobileMenu");

	/// <summary> リソースパス:アトラスStory内の好感度メーターのフォルダ。</summary>
	public static readonly VFResourceDirectory LoveMeterAtlas
		= new VFResourceDirectory(Story, "LoveMeter");

	/// <summary> リソースパス:アトラスStory内のイベント開始のポップアップのフォルダ。</summary>
	public static readonly VFResourceDirectory StoryPopupAtlas
		= new VFResourceDirectory(Story, "StoryPopup");

	/// <summary> リソースパス:アトラスStory内のチャプ開始のポップアップのフォルダ。</summary>
	public static readonly VFResourceDirectory ChapterStartPopupAtlas
		= new VFResourceDirectory(Story, "ChapterStartPopup");

	/// <summary> リソースパス:チャットシーンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory StoryChatAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "StoryChat");

	/// <summary> リソースパス:検索パート再生シーンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory StorySeekAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySeek");

	/// <summary> リソースパス:ストーリー管理シーンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory StorySelectionAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySelection");

	/// <summary> リソースパス:設定シーンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory StorySettingsAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySettings");

	/// <summary> リソースパス:スノシーンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory StorySnsAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "StorySns");

	/// <summary> リソースパス:詐欺2話マップシーンのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory StoryMapAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "StoryMap");

	/// <summary> リソースパス:詐欺2話マップシーン 疑似パート用のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory DoubtPartAtlas
		= new VFResourceDirectory(StoryMapAtlas, "DoubtPart");

	/// <summary> リソースパス:詐欺2話マップシーン 疑似パート用：注意画面のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory StoryMapDoubtAttentionAtlas
		= new VFResourceDirectory(DoubtPartAtlas, "Attention");
	
	/// <summary> リソースパス:詐欺2話マップシーン 疑似パート用：エンド説明ポップアップのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory EndExplainAtlas
		= new VFResourceDirectory(DoubtPartAtlas, "EndExplain");

	/// <summary> リソースパス:詐欺2話マップシーン 疑似パート用：エンド説明購入画面の購入アトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory EndPurchaseAtlas
		= new VFResourceDirectory(DoubtPartAtlas, "EndPurchase");

	/// <summary> リソースパス:詐欺2話マップシーン 疑似パート用：実績詳細用のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory AchievementDetailAtlas
		= new VFResourceDirectory(DoubtPartAtlas, "AchievementDetail");

	/// <summary> リソースパス:詐欺2話マップシーン 疑似パート用：拡大画像UIのアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory ZoomImageAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "ZoomImage");

	/// <summary> リソースパス:実績一覧画面用：実績一覧用のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory AchievementAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Achievement");

	/// <summary> リソースパス:フリーイベント用：フリーイベントのディレクトリ。</summary>
	public static readonly VFResourceDirectory EventAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Event");

	/// <summary> リソースパス:フリーイベント用：起動画面用のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory EventAppealTimeAtlas
		= new VFResourceDirectory(EventAtlas, "EventAppealTime");

	/// <summary> リソースパス:メインストーリー用：もてデスミッション用アトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory EventMotedoMissionAtlas
		= new VFResourceDirectory(EventAtlas, "EventMotedoMission");

	/// <summary> リソースパス:フリーイベント用：おとこのファイルのアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory OtokoFileAtlas
		= new VFResourceDirectory(EventAtlas, "OtokoFile");

	/// <summary> リソースパス:フリーイベント用：おとこの図鑑のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory OtokoZukanAtlas
		= new VFResourceDirectory(EventAtlas, "OtokoZukan");

	/// <summary> リソースパス:フリーイベント用：エンド分岐シーン用のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory EventEndSelectAtlas
		= new VFResourceDirectory(EventAtlas, "EventEndSelect");

	/// <summary> リソースパス:フリーイベント用：マイページのアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory EventMypageAtlas
		= new VFResourceDirectory(EventAtlas, "EventMypage");

	/// <summary> リソースパス:フリーイベント用：選択拒否ボタン画面のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory EventRejectButtonAtlas
		= new VFResourceDirectory(EventAtlas, "EventRejectButton");

	/// <summary> リソースパス:フリーイベント用：検索パート用のアトラスディレクトリパス。</summary>
	public static readonly VFResourceDirectory EventStorySeekAtlas
		= new VFResourceDirectory(EventAtlas, "StorySeek");

	/// <summary> リソースパス:グローバルメニュー用：サイドマスク用のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory SideMaskAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "SideMask");

	/// <summary> リソースパス:疑わしい2話用のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory DoubtTwoAtlas
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "DoubtTwo");

	/// <summary> リソースパス:疑わしい2話のチャレンジ恋愛ゲーム「もてデスミッション」用のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory DoubtTwoMotedoMissionAtlas
        = new VFResourceDirectory(DoubtTwoAtlas, "MotedoMission");

	/// <summary> リソースパス:詐欺3話用の判定のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory Judge
		= new VFResourceDirectory(VFResourceDirectory.Atlas, "Judge");

	/// <summary> リソースパス:詐欺3話用の判定内レビュー画面のアトラスディレクトリ。</summary>
	public static readonly VFResourceDirectory JudgeComment
		= new VFResourceDirectory(Judge, "JudgeComment");

	/// <summary> リソースパス:スタート画面のテクスチャディレクトリパス。</summary>
	public static readonly VFResourceDirectory StartTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Start");

	/// <summary> リソースパス:コメントのテクスチャディレクトリパス。</summary>
	public static readonly VFResourceDirectory CommentTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Comment");

	/// <summary> リソースパス:ダウンロード画面のテクスチャディレクトリパス。</summary>
	public static readonly VFResourceDirectory DownloadTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Download");

	/// <summary> リソースパス:受信箱画面のテクスチャディレクトリパス。</summary>
	public static readonly VFResourceDirectory ReceiveBoxTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "ReceiveBox");

	/// <summary> リソースパス:チュートリアル画面のテクスチャディレクトリパス。</summary>
	public static readonly VFResourceDirectory TutorialTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Tutorial");

	/// <summary> リソースパス:詐欺2話 マップシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory StoryMapTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "StoryMap");

	/// <summary> リソースパス:詐欺2話 マップシーン：疑似パート用：実績詳細のテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory AchievementDetailTexture
		= new VFResourceDirectory(StoryMapTexture, "AchievementDetail");

	/// <summary> リソースパス:ステータスポップアップのテクスチャ。</summary>
	public static readonly VFResourceDirectory StatusPopupTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "StatusPopup");

	/// <summary> リソースパス:実績一覧のテクスチャパス。</summary>
	public static readonly VFResourceDirectory AchievementTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Achievement");

	/// <summary> リソースパス:押しと知る2話 実績シーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory DoubtTwoAchievementTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "DoubtTwo/Achievement");

	/// <summary> リソースパス:ニュース(お知らせ)シーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory NoticeTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Notice");

	/// <summary> リソースパス:詐欺2話 スタートシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory DoubtStartTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "DoubtStart");

	/// <summary> リソースパス:詐欺2話 最終説明パートシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory EndInfoTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "EndInfo");

	/// <summary> リソースパス:詐欺2話 もてデスミッション内最終説明パートシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory EndInfoMotedoTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "EndInfoMotedo");

	/// <summary> リソースパス:詐欺2話 ミルメ入手パートシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory DoubtPartMilumeInfoTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "DoubtPartMilumeInfo");

	/// <summary> リソースパス:詐欺2話 マイページシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory MyPageTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "MyPage");

	/// <summary> リソースパス:もてでスミッション用のテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory MotedoMissionTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "MotedoMission");

	/// <summary> リソースパス:詐欺2話 起動画面シーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory AppealTimeTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "AppealTime");

	/// <summary> リソースパス:ガチャシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory ShopTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Shop");

	/// <summary> リソースパス:ストーリーチャットシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory StoryChatTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "StoryChat");

	/// <summary> リソースパス:ストーリースノシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory StorySnsTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "StorySns");

	/// <summary> リソースパス:ヘルプ＆セッティングのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory HelpAndSettingTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "HelpAndSetting");

	/// <summary> リソースパス:セーブスロット選択シーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory SaveSlotTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "SaveSlot");

	/// <summary> リソースパス:ストーリーセレクションシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory StorySelectionTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "StorySelection");

	/// <summary> リソースパス:チケット使用ポップのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory TicketUsePopUpTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "TicketUsePopUp");

	/// <summary> リソースパス:イベントシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory EventTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "Event");

	/// <summary> リソースパス:イベント起動演出シーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory EventAppealTimeTexture
		= new VFResourceDirectory(EventTexture, "EventAppealTime");

	/// <summary> リソースパス:おとこのファイルシーンのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory OtokoFileTexture
		= new VFResourceDirectory(EventTexture, "OtokoFile");

	/// <summary> リソースパス:イベントマイページのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory EventMypageTexture
		= new VFResourceDirectory(EventTexture, "EventMypage");

	/// <summary> リソースパス:疑わしい2話のマイページのテクスチャディレクトリ。</summary>
	public static readonly VFResourceDirectory DoubtTwoMypageTexture
		= new VFResourceDirectory(VFResourceDirectory.Images, "DoubtTwo/MyPage");

    /// <summary> リソースパス:達成音のディレクトリ。</summary>
	public static readonly VFResourceDirectory AchievementSE
		= new VFResourceDirectory(VFResourceDirectory.SE, "Achievement");
}
