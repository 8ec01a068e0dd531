/*
 * Holds the game's on-screen text as public static readonly IVFMessage fields of one static class,
 * each built once by passing a string to the VFMessage constructor. Callers read a field by name,
 * so the class has no methods, no mutable state and no call order of its own; the regions only
 * group fields by screen or feature. Many strings embed bracketed markup such as [b],
 * six-hex-digit tags closed by [-], and numbered slots like {0} and {1} that the consumer of the
 * message must fill in order. Three fields build their tag from SiteSettings.SiteColor during type
 * initialization instead of from a literal.
 */
using UnityEngine;
using LANNEZO.Core;

public static class Message
{
	#region ミニゲーム
	public static readonly IVFMessage DoubtPartMilumeScore = new VFMessage("ダウトパート成績");
	public static readonly IVFMessage EarlyClearBonus = new VFMessage("早期クリアボーナス");
	#endregion
	
	#region アプリレビュー
	public static readonly IVFMessage AppliInsentiveBonus = new VFMessage("おすすめアプリボーナス");
	#endregion
	
	#region 達成度
	/// <summary>
	/// The [b] marker comes first and the single {0} slot carries the value, with the unit word
	/// fixed after it.
	/// </summary>
	public static readonly IVFMessage AchievementDoubtMilume = new VFMessage("[b]{0}ミルメ");
	public static readonly IVFMessage AchievementDoubtMotedo = new VFMessage("[b]{0}\n\u3000クリア時のモテド");
	#endregion
	
	#region エンドセレクト
	/// <summary>
	/// EndSelect breaks the line right after {0} and ends with a newline, while DoubtTwoEndSelect
	/// keeps {0} and the verb on one line; pick by the layout wanted.
	/// </summary>
	public static readonly IVFMessage EndSelect = new VFMessage("{0}\nに進みます\n");
	public static readonly IVFMessage DoubtTwoEndSelect = new VFMessage("{0}に進みます\n");
	public static readonly IVFMessage EndSelectAttention = new VFMessage("※選択後に変更することはできません");
	#endregion

	#region メニュー
	public static readonly IVFMessage OtokoFileLabel = new VFMessage("[b]ファイル");
	/// <summary>
	/// Holds only the unit word with no slot, so the count itself is not part of this message.
	/// </summary>
	public static readonly IVFMessage FileCount = new VFMessage("[b]枚");
	#endregion
	
	#region エラーポップアップ内容
	/// <summary>
	/// The hex tag and its closing [-] wrap only the first sentence; the text after the blank line
	/// carries no tag. Line breaks are typed into the text, so rewording means placing the \n
	/// breaks again by hand.
	/// </summary>
	public static readonly IVFMessage ShortageDiskSpaceAlert = new VFMessage("[000000]端末の容量がひっ迫しています[-]\n\n十分な用量を確保しないと\n正常にプレイできない可能性が\nあります");
	public static readonly IVFMessage ShortageDiskSpaceError = new VFMessage("端末の空き容量が\n不足しています");
	public static readonly IVFMessage ShortageDiskSpaceAdvice = new VFMessage("使用していないアプリや\n写真、動画を削除して\n容量を確保してください");
	/// <summary>
	/// Same pattern as ShortageDiskSpaceAlert: the tagged part ends at [-], and the advice after
	/// the blank line is untagged.
	/// </summary>
	public static readonly IVFMessage UnsupportedAlert = new VFMessage("[000000]お客様の端末のOSバージョンは\n古いバージョンのため\n正常に動作しない可能性があります[-]\n\n最新OSへアップデートをお願いします");
	public static readonly IVFMessage BackToTop = new VFMessage("TOPページに戻ります");
	#endregion
	
	#region 利用規約
	public static readonly IVFMessage PolicyTitle = new VFMessage("[b]利用規約");
	/// <summary>
	/// Two blank lines (\n\n\n) separate the two paragraphs; the layout depends on them.
	/// </summary>
	public static readonly IVFMessage PolicyText = new VFMessage("このアプリをご利用いただくには、\n「利用規約」に同意いただく\n必要があります。\n\n\n「利用規約」をご確認のうえ、\n「同意する」ボタンを押して、\nゲームをお楽しみください。");
	public static readonly IVFMessage PolicyDisagree = new VFMessage("「利用規約」に同意いただけないと\nゲームを開始できません");
	#endregion
	
	#region CSVのダウンロードのポップアップ文言
	public static readonly IVFMessage InitDownloadPopup = new VFMessage("[000000]ゲームデータを取得します[-]\n\n電波の良い場所で\n「OK」を押してください");
	/// <summary>
	/// Unlike InitDownloadPopup this text has no markup at all.
	/// </summary>
	public static readonly IVFMessage DataBroken = new VFMessage("アプリ素材の一部が\n不足しております\nTOPページへ戻り\n再ダウンロードを行います");
	#endregion
	
	
	#region 新機能通知
	//ストーリー
	public static readonly IVFMessage NoticeGetEvidence = new VFMessage("証拠を獲得しました");
	#endregion
	#region 新規メッセージ通知
	//ストーリー
	public static readonly IVFMessage NoticeUnreadMessage = new VFMessage("未読メッセージがあります");
	#endregion
	#region メモ書き
	public static readonly IVFMessage MemoWrite = new VFMessage("メモに追加されました");
	#endregion
	
	#region ストーリー選択画面文言
	public static readonly IVFMessage StoryMapIndex = new VFMessage("ストーリーマップ");
	#endregion
	
	#region ストーリー
	/// <summary>
	/// Same text as ConfirmStillSave under Gimmick, but each new VFMessage is a separate instance,
	/// so editing one leaves the other unchanged.
	/// </summary>
	public static readonly IVFMessage StoryMapAlbumSaveConfirm = new VFMessage("イラストを保存しますか？");
	/// <summary>
	/// Same words as StillSaveSuccess, again as a separate instance.
	/// </summary>
	public static readonly IVFMessage StoryMapAlbumSaveComplete = new VFMessage("保存が完了しました");
	#endregion
	
	#region ストーリーマップ購入
	/// <summary>
	/// Takes two slots: {0} is the item name and {1} the coin price, so arguments must be passed in
	/// that order.
	/// </summary>
	public static readonly IVFMessage StoryMapEndPurchaseConfirm = new VFMessage("{0}を\n{1}コインで交換しますか？");
	/// <summary>
	/// The hex tag opens before the second line and no [-] follows in the string.
	/// </summary>
	public static readonly IVFMessage StoryMapEndSelectConfirm = new VFMessage("{0}に進みます\n[000000]よろしいですか？");
	/// <summary>
	/// Brackets the {0} name in Japanese quotes and puts the verb on a new line after it.
	/// </summary>
	public static readonly IVFMessage StoryMapReStartMessage = new VFMessage("[b]「{0}」\nを開始します");
	#endregion
	#region 名前設定
	/// <summary>
	/// The tag is built when the class is first initialized: every '#' is removed from
	/// SiteSettings.SiteColor and the rest is wrapped in brackets, so "#336666" would give
	/// "[336666] {0} {1} [-][/b]". The value is read only once, so later changes to SiteColor do
	/// not reach this field. A null SiteColor would make Replace throw inside the static
	/// initializer, and the resulting TypeInitializationException would block access to every field
	/// of Message.
	/// </summary>
	public static readonly IVFMessage NameSettingConfirmUserName = new VFMessage("[" + SiteSettings.SiteColor.Replace("#", string.Empty) + "] {0} {1} [-][/b]");
	public static readonly IVFMessage NameSettingConfirm = new VFMessage("この名前でよろしいですか？");
	/// <summary>
	/// The two leading newlines are part of the text, so trimming them shifts where the sentence
	/// appears.
	/// </summary>
	public static readonly IVFMessage ChangeCompletion = new VFMessage("\n\n変更が完了しました");
	#endregion
	#region データ引継ぎ
	public static readonly IVFMessage TransferComplete = new VFMessage("データ引継ぎが\n完了しました");
	/// <summary>
	/// The warning line is tagged with [000000] and has no closing [-].
	/// </summary>
	public static readonly IVFMessage TransferConfirm = new VFMessage("データを引継ぎます\nよろしいですか？\n\n[000000]※元の端末では\nご利用できなくなります");
	/// <summary>
	/// The three transfer failure messages share the same first line and differ only in the tagged
	/// reason after the blank line.
	/// </summary>
	public static readonly IVFMessage TransferInputFailed = new VFMessage("データ引継ぎに失敗しました\n\n[000000]引継ぎIDが入力されていません");
	public static readonly IVFMessage TransferIdFailed = new VFMessage("データ引継ぎに失敗しました\n\n[000000]引継ぎIDの入力を見直してください");
	public static readonly IVFMessage TransferNoChangeFailed = new VFMessage("データ引継ぎに失敗しました\n\n[000000]引継ぎIDはアプリを\n再インストールした時か\n機種変更した時に\n入力してください");
	public static readonly IVFMessage MailAddressSection = new VFMessage("お客様のアドレスを記入してください");
	public static readonly IVFMessage MailSubjectSection = new VFMessage("「ダウト～嘘つきオトコは誰？～」引継ぎ情報メール");
	/// <summary>
	/// Ends with a label and colon but no slot, so the transfer ID has to be appended after this
	/// text rather than passed as an argument.
	/// </summary>
	public static readonly IVFMessage MailBodySection = new VFMessage("お客様の引継ぎ情報は以下の通りです\n\n引継ぎID:");
	public static readonly IVFMessage TransferAfterNoPlay1 = new VFMessage("[b]データが引継がれたため\nご利用できなくなりました");
	public static readonly IVFMessage TransferAfterNoPlay2 = new VFMessage("はじめからプレイする場合は、\nアプリの再インストールを\n行ってください");
	public static readonly IVFMessage TransferAfterNoPlay3 = new VFMessage("引継ぎせずこの画面が表示された方は\n下記よりお問い合わせ下さい");
	public static readonly IVFMessage TransferIdChecked = new VFMessage("引継ぎIDを控えました");
	#endregion
	
	#region アプリ素材の再ダウンロード(TOP)について
	/// <summary>
	/// Holds only the first character of the re-download heading, and ReDownloadTitle holds the
	/// rest; together they spell the whole title, so changing the wording means editing both
	/// fields.
	/// </summary>
	public static readonly IVFMessage ReDownloadTitleCapital = new VFMessage("[b]ア");
	public static readonly IVFMessage ReDownloadTitle = new VFMessage("[b]プリ素材の再ダウンロード");
	public static readonly IVFMessage ReDownloadLabelTop= new VFMessage("アプリ素材の再ダウンロードを\n行うことで、\nゲーム進行不可の問題が\n解消できる場合があります。\n");
	public static readonly IVFMessage ReDownloadAttention = new VFMessage("※プレイ中のゲームデータは\n消去されません");
	/// <summary>
	/// Ends with the question, so the confirmation prompt is part of this text and not a separate
	/// message.
	/// </summary>
	public static readonly IVFMessage ReDownloadLabelBottom = new VFMessage("すべての素材が\n再ダウンロードされますので、\n通信環境の良い所で行うことを\nおすすめいたします。\n\n再ダウンロードしますか？");
	#endregion
	#region ゲームコメント
	//コイン
	public static readonly IVFMessage WholeReceiveCompleteTitle = new VFMessage("受け取りが完了しました\n\n");
	/// <summary>
	/// These five lines each take one {0} amount and carry no newline of their own; they follow
	/// WholeReceiveCompleteTitle, which already ends with a blank line.
	/// </summary>
	public static readonly IVFMessage WholeReceiveCoinComplete = new VFMessage("コイン: {0}");
	public static readonly IVFMessage WholeReceiveTicketComplete = new VFMessage("チケット: {0}");
	public static readonly IVFMessage WholeReceiveStaminaComplete = new VFMessage("体力: {0}");
	public static readonly IVFMessage WholeReceiveAppealItemComplete = new VFMessage("アピールアイテム: {0}");
	public static readonly IVFMessage WholeReceiveEventTicketComplete = new VFMessage("ジャッジカード: {0}");
	/// <summary>
	/// Mixes markup ([000000], [-], [b], [/b]) with bracketed words such as [SHOP] that form part
	/// of the sentence; the expiry period is written into the text, not passed as a slot.
	/// </summary>
	public static readonly IVFMessage ReceiveCoinCaution = new VFMessage("[000000]特別な場合を除き、[-][b]無料コイン[/b][000000]には[-]\n[b]「60日」[/b][000000]の使用期限がございます\n直近の消滅するコインは[SHOP]→\n[所持コイン内訳/期限]より\nご確認いただけます");
	/// <summary>
	/// Has no slot; it names tickets, coins and items together rather than the item that hit its
	/// limit.
	/// </summary>
	public static readonly IVFMessage WholeReceiveMaxOver = new VFMessage("チケット・コインまたは\nアイテムが所持上限を超えたため、\n受け取りを中断しました");
	#endregion
	#region 完全版購入
	public static readonly IVFMessage PopupCloseOK = new VFMessage("マイページへ");
	public static readonly IVFMessage PopupCloseNG = new VFMessage("続ける");
	#endregion
	#region ソーシャル
	public static readonly IVFMessage StorySnsHeaderHome = new VFMessage("ホーム");
	public static readonly IVFMessage StorySnsFriend = new VFMessage("友達");
	public static readonly IVFMessage StorySnsHeaderTimeline = new VFMessage("タイムライン");
	/// <summary>
	/// StorySnsPostComment and StorySnsFriendCount each take one {0} count placed before the
	/// counter word.
	/// </summary>
	public static readonly IVFMessage StorySnsPostComment = new VFMessage("コメント{0}件");
	public static readonly IVFMessage StorySnsFriendCount = new VFMessage("共通の友達{0}人");
	public static readonly IVFMessage StorySnsWallProfile = new VFMessage("基本データ");

	public static readonly IVFMessage StoryChatReadMark = new VFMessage("既読");
	/// <summary>
	/// Wraps the {0} unread count in parentheses and nothing else.
	/// </summary>
	public static readonly IVFMessage StoryChatUnreadCount = new VFMessage("({0})");
	public static readonly IVFMessage StoryChatTalkCount = new VFMessage("友達{0}人");
	public static readonly IVFMessage StoryChatCloseLabel = new VFMessage("TalkTimeを中断しますか？");
	public static readonly IVFMessage StoryChatTalk = new VFMessage("トーク");
	#endregion
	#region ショップ
	/// <summary>
	/// ShopCoinFormat and ShopCoinNumberFormat are bare words with no slot, so amounts are joined
	/// to them outside the message.
	/// </summary>
	public static readonly IVFMessage ShopCoinFormat = new VFMessage("コイン");
	public static readonly IVFMessage ShopCoinNumberFormat = new VFMessage("枚");
	//コイン購入
	public static readonly IVFMessage AgeSelectinTitle = new VFMessage("年齢を選択してください");
	/// <summary>
	/// The age choice decides how much can be bought, which this text tells the player before the
	/// purchase.
	/// </summary>
	public static readonly IVFMessage AgeSelectionBody = new VFMessage("あなたの年齢によって\n購入できる金額が決まっています\n必ず正しい年齢を選んでください");
	public static readonly IVFMessage ConfirmAttensionTitle = new VFMessage("未成年の方へ");
	public static readonly IVFMessage ConfirmAttension= new VFMessage("未成年の方は必ず\n保護者の方の同意を得てから\n購入してください");
	public static readonly IVFMessage ConfirmError = new VFMessage("保護者の方の\n同意がないと購入出来ません");
	//共通
	public static readonly IVFMessage CoinShortage = new VFMessage("コインが足りません");
	/// <summary>
	/// Used when tickets run short; the text directs the player to buy coins first and then
	/// exchange them.
	/// </summary>
	public static readonly IVFMessage TicketAndCoinShortage =new VFMessage("チケットが不足しています\nコインを購入し、チケットに交換してください");
	/// <summary>
	/// {0} is the required coin count and {1} the current count. MotedoExchangeConfirmBody and
	/// StoryExchangeConfirmBody hold the same text as separate instances.
	/// </summary>
	public static readonly IVFMessage RequireAndNowCoin = new VFMessage("必要なコイン：{0}\n現在のコイン：{1}");
	public static readonly IVFMessage NowCoin = new VFMessage("現在のコイン：{0}");
	/// <summary>
	/// Starts with two newlines like ChangeCompletion, so it sits below whatever precedes it in the
	/// dialog.
	/// </summary>
	public static readonly IVFMessage PurchaseUserCancel = new VFMessage("\n\n購入をキャンセルしました");
	public static readonly IVFMessage PurchasePaymentInvalid = new VFMessage("この商品は現在購入できません");
	public static readonly IVFMessage PurchaseComplete = new VFMessage("アイテムの購入が\n完了しました");
	public static readonly IVFMessage PurchaseClientInvalid = new VFMessage("お使いの端末では\nご購入いただけません");
	/// <summary>
	/// Takes one {0}, the coin total after purchase, and then tells the player to exchange for
	/// tickets.
	/// </summary>
	public static readonly IVFMessage CompletePurchaseTicketShortage = new VFMessage("コインを購入しました\n所持コイン:{0}コイン\n\nストーリーをプレイするには、\nチケットに交換してください");
	//コイン
	public static readonly IVFMessage PurchaseCoinLimitOver = new VFMessage("コインの所持上限数を超えるため\n購入できません");
	/// <summary>
	/// The coin failure messages mirror the ticket ones below, with only the item word changed;
	/// edits to one set usually need matching edits to the other.
	/// </summary>
	public static readonly IVFMessage PurchaseCoinPaymentNotAllowed =new VFMessage("コインの購入に失敗しました\nお使いの端末の設定で\n購入が許可されていません");
	public static readonly IVFMessage PurchaseCoinUnresponseWeb = new VFMessage("コインの購入に失敗しました\n時間を空けて\n再度お試しください");
	public static readonly IVFMessage PurchaseCoinNetworkError = new VFMessage("コインの購入に失敗しました\n通信環境の良いところで\n再度お試しください");
	/// <summary>
	/// The leading newline is part of the text, unlike the other coin failure messages.
	/// </summary>
	public static readonly IVFMessage PurchaseCoinFailed = new VFMessage("\nコインの購入に失敗しました\n予期せぬエラーが発生しました");
	//チケット
	public static readonly IVFMessage TicketExchangeMaxOver = new VFMessage("チケットの所持上限数を超えるため\n購入できません");
	public static readonly IVFMessage PurchaseTicketPaymentNotAllowed =new VFMessage("チケットの購入に失敗しました\nお使いの端末の設定で\n購入が許可されていません");
	public static readonly IVFMessage PurchaseTicketUnresponseWeb = new VFMessage("チケットの購入に失敗しました\n時間を空けて\n再度お試しください");
	public static readonly IVFMessage PurchaseTicketNetworkError = new VFMessage("チケットの購入に失敗しました\n通信環境の良いところで\n再度お試しください");
	public static readonly IVFMessage PurchaseTicketFailed = new VFMessage("\nチケットの購入に失敗しました\n予期せぬエラーが発生しました");
	#endregion
	
	#region モテド交換
	//モテド
	public static readonly IVFMessage MotedoExchangeConfirmTitle = new VFMessage("コインをモテドに\n交換しますか？\n{0}モテド");
	public static readonly IVFMessage MotedoExchangeConfirmBody = new VFMessage("必要なコイン：{0}\n現在のコイン：{1}");
	
	public static readonly IVFMessage MotedoExchangeCompleteTitle = new VFMessage("交換が完了しました");
	/// <summary>
	/// {0} is the current Motedo and {1} the current coin count; the event version below uses the
	/// same order.
	/// </summary>
	public static readonly IVFMessage MotedoExchangeCompleteBody = new VFMessage("現在のモテド：{0}\n現在のコイン：{1}");

	public static readonly IVFMessage MotedoExchangeMaxOver = new VFMessage("モテドの所持上限を超えるため\n交換できません");
	public static readonly IVFMessage MotedoExchangeCoinShortage = new VFMessage("コインが不足しています\nコインを購入し、モテドに交換してください");
	public static readonly IVFMessage MotedoExchangeFailed = new VFMessage("モテドの交換に\n失敗しました\n通信環境の良いところで\n再度お試しください");
	//イベモテド
	public static readonly IVFMessage EventMotedoExchangeConfirmTitle = new VFMessage("コインをイベモテドに\n交換しますか？\n{0}イベモテド");
	/// <summary>
	/// Same slot order as MotedoExchangeCompleteBody: event Motedo in {0}, coins in {1}.
	/// </summary>
	public static readonly IVFMessage EventMotedoExchangeCompleteBody = new VFMessage("現在のイベモテド：{0}\n現在のコイン：{1}");
	
	public static readonly IVFMessage EventMotedoExchangeMaxOver = new VFMessage("イベモテドの所持上限を超えるため\n交換できません");
	public static readonly IVFMessage EventMotedoExchangeCoinShortage = new VFMessage("コインが不足しています\nコインを購入し、イベモテドに交換してください");
	public static readonly IVFMessage EventMotedoExchangeFailed = new VFMessage("イベモテドの交換に\n失敗しました\n通信環境の良いところで\n再度お試しください");
	/// <summary>
	/// The only event exchange failure tied to the event period rather than to coins, limits or
	/// network.
	/// </summary>
	public static readonly IVFMessage EventMotedoExchangeTermOver = new VFMessage("イベントが終了したため\nイベモテドの交換に失敗しました");
	#endregion
	
	#region ストーリー交換
	/// <summary>
	/// Unlike the Motedo titles this has no slot; it ends with a newline instead of an amount.
	/// </summary>
	public static readonly IVFMessage StoryExchangeConfirmTitle = new VFMessage("コインをストーリーに\n交換しますか？\n");
	public static readonly IVFMessage StoryExchangeConfirmBody = new VFMessage("必要なコイン：{0}\n現在のコイン：{1}");
	public static readonly IVFMessage StoryExchangeCompleteTitle = new VFMessage("交換が完了しました");
	public static readonly IVFMessage StoryExchangeCoinShortage = new VFMessage("コインが不足しています\nコインを購入し、ストーリーに交換してください");
	public static readonly IVFMessage StoryExchangePurchased = new VFMessage("このストーリーは\n既に購入済みです");
	public static readonly IVFMessage StoryExchangeFailed = new VFMessage("ストーリーの交換に\n失敗しました\n通信環境の良いところで\n再度お試しください");
	/// <summary>
	/// The three episode messages differ only in the screen named, so the caller picks one by
	/// episode.
	/// </summary>
	public static readonly IVFMessage StoryExchangeCompleteEpisode1 = new VFMessage("ストーリーはストーリーマップから\n読むことができます");
	public static readonly IVFMessage StoryExchangeCompleteEpisode2 = new VFMessage("ストーリーは恋愛編チャプター画面から\n読むことができます");
	public static readonly IVFMessage StoryExchangeCompleteEpisode3 = new VFMessage("ストーリーはイベント編チャプター画面から\n読むことができます");
	#endregion
	
	#region ギミック
	public static readonly IVFMessage ConfirmStillSave = new VFMessage("イラストを保存しますか？");
	public static readonly IVFMessage StillSaveSuccess = new VFMessage("保存が完了しました");
	public static readonly IVFMessage StillSaveFailed = new VFMessage("保存に失敗しました");
	#endregion
	
	#region ギフト画面
	public static readonly IVFMessage BargainAppLaunchConfirm = new VFMessage("アプリを起動しますか？");
	/// <summary>
	/// Builds its tag from SiteSettings.SiteColor the same way as NameSettingConfirmUserName; each
	/// of these fields calls Replace separately, in declaration order, during the same type
	/// initialization.
	/// </summary>
	public static readonly IVFMessage BargainMoviePlayEnd = new VFMessage("[" + SiteSettings.SiteColor.Replace("#", string.Empty) + "]ムービーの再生が\n完了しました[-]");
	public static readonly IVFMessage BargainGetCoin = new VFMessage("獲得コイン：{0}");
	/// <summary>
	/// Colors only the present-box name with the site tag; the rest of both notes is untagged.
	/// </summary>
	public static readonly IVFMessage BargainGetCoinComment = new VFMessage("※プレゼントはマイページの\n[" + SiteSettings.SiteColor.Replace("#", string.Empty) + "]プレゼントBOX[-]からお受け取りください\n※プレゼントBOXに表示されるまで、\n5分ほどお時間かかる場合がございます");
	public static readonly IVFMessage ShowWebSite = new VFMessage("WEBサイトを表示しますか？");
	#endregion
	
	#region SNSフォロー
	public static readonly IVFMessage FacebookShareComplete = new VFMessage("シェアが完了しました");
	public static readonly IVFMessage FacebookShareFailed = new VFMessage("シェアに失敗しました");
	public static readonly IVFMessage FollowComplete = new VFMessage("フォローが完了しました");
	public static readonly IVFMessage FollowFailed = new VFMessage("フォローに失敗しました");
	/// <summary>
	/// Starts with two newlines, as does NoGranted below.
	/// </summary>
	public static readonly IVFMessage NoTwitterAccount = new VFMessage("\n\nTwitterのアカウントがありません");
	/// <summary>
	/// Three newlines put the tagged reason well below the failure line.
	/// </summary>
	public static readonly IVFMessage NoTwitterAppli = new VFMessage("フォローに失敗しました\n\n\n[000000]Twitter公式アプリが必要です");
	public static readonly IVFMessage NoGranted = new VFMessage("\n\nアクセスが拒否されました");
	#endregion
	
	#region フリーコイン消滅
	/// <summary>
	/// Begins with a particle and has no slot, so the date has to be placed in front of this text.
	/// </summary>
	public static readonly IVFMessage FreeCoinLostDateNotice = new VFMessage("に下記枚数が消滅します");
	#endregion
	
	#region Mission
	/// <summary>
	/// Has no slot; the Motedo amount reached is not part of the text.
	/// </summary>
	public static readonly IVFMessage MotedoMissionClear = new VFMessage("モテドMissionに必要な\nモテドが貯まりました");
	#endregion
	
	#region EventMission
	public static readonly IVFMessage EventMotedoMissionClear = new VFMessage("イベモテドMissionに必要な\nイベモテドが貯まりました");
	#endregion
	
	#region ゲームを終了する確認ポップアップ
	/// <summary>
	/// Same text as AskFinishingStory in the end-of-story region, held as a separate instance.
	/// </summary>
	public static readonly IVFMessage GameClose = new VFMessage("ゲームを終了しますか？");
	#endregion
	
	#region ストーリー終了時メニュー
	/// <summary>
	/// Same words as EvidenceBoxTitleLabel but split over two lines.
	/// </summary>
	public static readonly IVFMessage GainEvidenceLabel = new VFMessage("獲得した\n証拠");
	public static readonly IVFMessage EvidenceBoxTitleLabel = new VFMessage("獲得した証拠");
	public static readonly IVFMessage BackToStory = new VFMessage("ストーリーへ戻る");
	public static readonly IVFMessage AskFinishingStory = new VFMessage("ゲームを終了しますか？");
	public static readonly IVFMessage UseTicketFailed = new VFMessage("チケット消費に失敗しました\nTOPページに戻ります");
	public static readonly IVFMessage NextStory = new VFMessage("次のストーリー");
	public static readonly IVFMessage ReceivedBonusMilume = new VFMessage("おすすめアプリボーナスの\nミルメを獲得しました♥");
	public static readonly IVFMessage LoveSeason = new VFMessage("恋愛編");
	/// <summary>
	/// Has no subject of its own, so it reads as a suffix after a name such as the one in
	/// LoveSeason.
	/// </summary>
	public static readonly IVFMessage Release = new VFMessage("が解放されました♥");
	#endregion

	#region 通信
	/// <summary>
	/// The network messages share the same first line and differ in the follow-up: retry, back to
	/// the top page, or restart.
	/// </summary>
	public static readonly IVFMessage NetworkMissed = new VFMessage("通信に失敗しました\nネットワークに接続できません");
	public static readonly IVFMessage ConnectionFailed = new VFMessage("通信に失敗しました\n再接続しますか？");
	public static readonly IVFMessage ConnectErrorAndBackToTop = new VFMessage("通信に失敗しました\nTOPページに戻ります");
	public static readonly IVFMessage ApplicationRestart = new VFMessage("通信に失敗しました\nアプリを再起動します");
	public static readonly IVFMessage WebViewDisplayFailed = new VFMessage("ポップアップの表示に\n失敗しました\ncloseボタンを押して\nポップアップを閉じてください");
	/// <summary>
	/// Used for errors that are not network failures; it also returns to the top page.
	/// </summary>
	public static readonly IVFMessage UnexpectedErrorAndGoToTop = new VFMessage("予期せぬエラーが発生しました\nTOPページに戻ります");
	#endregion
	//強制更新
	public static readonly IVFMessage ForceUpdate = new VFMessage("[000000]アプリが更新されています\n" +
	"重要な更新なので必ず\nアップデートをお願いいたします");
	
	#region メンテナンス
	public static readonly IVFMessage MaintenanceTitle = new VFMessage("[b]メンテナンスのお知らせ");
	/// <summary>
	/// The [000000] tag has no closing [-], so the whole text after it is inside the tag.
	/// </summary>
	public static readonly IVFMessage MaintenanceTop = new VFMessage("[000000]いつも「ダウト」を\nお楽しみいただき\nありがとうございます\n\n\n現在メンテナンスを\n行っております");
	public static readonly IVFMessage MaintenanceBottom = new VFMessage("[000000]ご迷惑をおかけしますが、\n復旧まで今しばらくお待ち下さい\n今後とも「ダウト」を\nよろしくお願いいたします");
	/// <summary>
	/// Uses a different hex tag from the other maintenance text.
	/// </summary>
	public static readonly IVFMessage MaintenanceAttention = new VFMessage("[336666]※終了日時は予告なく変更することがございます");
	#endregion
	
	#region キャンペーン関連
	public static readonly IVFMessage TermStartTitle = new VFMessage("開催期間:");
	public static readonly IVFMessage TermToTitle = new VFMessage("まで！");
	public static readonly IVFMessage TotalTicketUseTitle = new VFMessage("期間中のチケット消費 ");
	/// <summary>
	/// NeedTicketCount describes a repeating reward ("each time" {0} tickets are used);
	/// NeedTicketCountOneTime describes a one-off reward at {0} tickets.
	/// </summary>
	public static readonly IVFMessage NeedTicketCount = new VFMessage("チケットを{0}枚使うたびに…");
	public static readonly IVFMessage NeedTicketCountOneTime = new VFMessage("チケットを{0}枚使うと…");
	public static readonly IVFMessage Get = new VFMessage("GET!");
	public static readonly IVFMessage FinishCampaign = new VFMessage("キャンペーンの期間が終了しました");
	#endregion
	
	#region 体力回復関連
	public static readonly IVFMessage StaminaShortageTitle = new VFMessage("体力が足りません");
	public static readonly IVFMessage StaminaShortageBody = new VFMessage("コインで体力を回復できます");
	/// <summary>
	/// The recovery price is written into the text, not passed as a slot, so a price change needs
	/// this string edited too.
	/// </summary>
	public static readonly IVFMessage StaminaAndCoinShortageBody = new VFMessage("体力は100コインで全回復することができます");
	public static readonly IVFMessage StaminaRecoveredTitle = new VFMessage("体力を全回復しました");
	/// <summary>
	/// {0} is the stamina value and {1} the current coins.
	/// </summary>
	public static readonly IVFMessage StaminaRecoveredBody = new VFMessage("体力：{0}\n現在のコイン：{1}");
	public static readonly IVFMessage AppealInfoLackBody = new VFMessage("アピール情報の取得に失敗しました\nTOPページに戻ります");
	public static readonly IVFMessage StaminaRecoverUnnecessary = new VFMessage("既に体力が回復しています");
	#endregion
	
	#region プッシュ通知
	public static readonly IVFMessage PushStaminaRecover = new VFMessage("体力が全回復したよ☆\nアピールタイムでモテドをGETしよう！");
	/// <summary>
	/// The scheduled notification texts carry no markup tags, unlike most dialog text in this
	/// class.
	/// </summary>
	public static readonly IVFMessage PushInstallAfterDayThree = new VFMessage("10人のうち、9人が嘘つきオトコ！？ \n9人のダメ男を全員ダウトしよう！");
	public static readonly IVFMessage PushInstallAfterDaySeven = new VFMessage("アナタはもう「マザコン男」をダウトした？ \nダメ男をダウトすると衝撃の結末が…！");
	public static readonly IVFMessage PushInstallAfterDayTen = new VFMessage("静雄「他の男を見て、オレの良さに気付いた？」");
	#endregion
	
	#region AppFinish
	public static readonly IVFMessage ApplicationFinish = new VFMessage("アプリを終了します\nよろしいですか？");
	#endregion
	
	#region イベント終了時
	public static readonly IVFMessage FilePoint = new VFMessage("ファイルpt：");
	/// <summary>
	/// {0} comes first and the tag around the word for "ended" is a literal hex value, not one
	/// built from SiteSettings.SiteColor.
	/// </summary>
	public static readonly IVFMessage EventFinish = new VFMessage("{0}をもって\n本イベントを[E3007D]終了[-]いたしました");
	public static readonly IVFMessage EventMotedo = new VFMessage("イベモテド：");
	public static readonly IVFMessage MissCountTitle = new VFMessage("ミスの回数");
	/// <summary>
	/// NoRank is the placeholder shown in place of a rank, while RankUnit and Within are suffixes
	/// joined to a number.
	/// </summary>
	public static readonly IVFMessage NoRank = new VFMessage("--");
	public static readonly IVFMessage RankUnit = new VFMessage("位");
	public static readonly IVFMessage Within = new VFMessage("以内");
	/// <summary>
	/// Opens the tag before {0} and never closes it, so the whole question is inside it.
	/// </summary>
	public static readonly IVFMessage NotClearCharaSelectedBody = new VFMessage("[E3007D]{0}に進みます\nよろしいですか？");
	public static readonly IVFMessage VoteCountAmount = new VFMessage("総投票数：");
	#endregion
	#region 第2作「オフィス編」
	/// <summary>
	/// [E3007D] and [-] color the bracketed words [Status] and [StoryMap], which are part of the
	/// sentence.
	/// </summary>
	public static readonly IVFMessage DoubtTwoMypageTutorial = new VFMessage("「嘘つきオトコ編」と\n「オフィス男女編」は\n[E3007D][Status][-]または[E3007D][StoryMap][-]で\n切り替えできるよ☆");
	public static readonly IVFMessage ShortageCoinAndJudgeCard1 = new VFMessage("[E3007D]コイン・ジャッジカード\nが足りません");
	/// <summary>
	/// {0} is the judge card count and {1} the coin price, in that order.
	/// </summary>
	public static readonly IVFMessage ShortageCoinAndJudgeCard2 = new VFMessage("投票にはジャッジカード{0}枚\nまたは{1}コインが必要です");
	public static readonly IVFMessage HappyHourTimeOut = new VFMessage("ハッピーアワーが終了しました");
	public static readonly IVFMessage VoteFailed = new VFMessage("投票に失敗しました");
	public static readonly IVFMessage NoForecast = new VFMessage("キャラを予想\nしていません");
	public static readonly IVFMessage NoComment = new VFMessage("送信したコメントが\nありません");
	public static readonly IVFMessage JudgeMapSelect = new VFMessage("イケメンジャッジを選択してください");
	public static readonly IVFMessage GradeListGuide = new VFMessage("各キャラの称号一覧はアイコンをTAP♡");
	public static readonly IVFMessage ForecastResult = new VFMessage("予想結果");
	//コメント
	public static readonly IVFMessage CommentRightAsking = new VFMessage("このコメントでよろしいですか？");
	/// <summary>
	/// Same text as CommentUpdateConfirm, held as a separate instance.
	/// </summary>
	public static readonly IVFMessage CommentSendAsking = new VFMessage("コメントを送りますか？");
	/// <summary>
	/// CommentUpdateNotice carries almost the same warning but with a hex tag, so changes may need
	/// to touch both.
	/// </summary>
	public static readonly IVFMessage CommentOverrideWarning = new VFMessage("※前回のコメントは上書きされます");
	public static readonly IVFMessage CommentSendFinish = new VFMessage("コメントの送信が\n完了しました");
	public static readonly IVFMessage CommentSendFinishNotice = new VFMessage("送信したコメントは確認する画面で\n見ることができます");
	//プロフ設定関連
	public static readonly IVFMessage NotDefineProfile = new VFMessage("プロフィールが設定されていません");
	public static readonly IVFMessage ProfileFirstSetting = new VFMessage("[E3007D]コメントで使用する\nあなたのプロフィールです");
	public static readonly IVFMessage ProfileNotFirtstSetting = new VFMessage("[E3007D]プロフィールを変更される場合は\n入力してください");
	public static readonly IVFMessage UserBirthday = new VFMessage("[E3007D]生[-]年月日");
	public static readonly IVFMessage UserBirthdayArea = new VFMessage("生年月日を選択してください");
	public static readonly IVFMessage UserJobArea = new VFMessage("[E3007D]職[-]業");
	public static readonly IVFMessage SelectUserJob = new VFMessage("職業を選択してください");
	public static readonly IVFMessage UserJobInfo = new VFMessage("職業詳細");
	public static readonly IVFMessage FinishEditProfile = new VFMessage("[E3007D]プロフィールの設定が\n完了しましたのラベル");
	public static readonly IVFMessage UserAge = new VFMessage("[E3007D]年[-]齢");
	/// <summary>
	/// Takes three slots in order: year {0}, month {1}, day {2}.
	/// </summary>
	public static readonly IVFMessage DefineBirthday = new VFMessage("{0}年{1}月{2}日");
	/// <summary>
	/// Same text as CommentRightAsking, held as a separate instance.
	/// </summary>
	public static readonly IVFMessage CommentSendConfirm = new VFMessage("このコメントでよろしいですか？");
	public static readonly IVFMessage CommentUpdateNotice = new VFMessage("[E3007D]※前回のコメントが上書きされます");
	public static readonly IVFMessage CommentUpdateConfirm = new VFMessage("コメントを送りますか？");
	#endregion
}
