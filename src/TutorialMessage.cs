/*
 * Holds tutorial popup texts as static readonly IVFMessage fields, each a VFMessage built from a
 * single Japanese string whose \n breaks and bracketed six-digit hex tags are stored as written.
 * The texts walk through gathering evidence, the doubt part, ranks, tickets, presents and event
 * appeal-time items. The class also extends AbstractVFMessage with its own pair of stored strings,
 * returned unchanged by the overridden Japanese and English properties. Its public constructor
 * copies one string into both, so a TutorialMessage never carries a separate English text. The
 * static messages are VFMessage objects, not TutorialMessage ones, so these constructors and
 * properties play no part in building them.
 */
using LANNEZO.Core;

/**
 * チュートリアルPopupで使うメッセージ一覧
 */
public class TutorialMessage : AbstractVFMessage
{
	/// <summary>
	/// Backing value for the Japanese override; the private constructor is its only writer in this
	/// class, so it keeps whatever that call received.
	/// </summary>
	private string _Japanese;
	/// <summary>
	/// Backing value for the English override; when built through the public constructor, it holds
	/// the same reference as _Japanese.
	/// </summary>
	private string _English;

	/// <summary>
	/// Chains to the private constructor with the argument twice: new TutorialMessage("ok") yields
	/// Japanese "ok" and English "ok". Nothing is checked, so null or an empty string is stored as
	/// is in both fields.
	/// </summary>
	public TutorialMessage (string japanese) : this (japanese, japanese)
	{
	}

	/// <summary>
	/// Private, so outside code cannot give the two languages different text; the public overload
	/// is the only way in.
	/// </summary>
	private TutorialMessage (string japanese, string english)
	{
		// Plain assignments with no validation or trimming; the two lines are independent, and
		// their order does not matter.
		_Japanese = japanese;
		_English = english;
	}

	/* TD00Popup1_1 Japanese Message */
	public static readonly IVFMessage TD00Popup1_1 = new VFMessage ("[e3007e]FindFriend[ffffff]で\nカレや友達の投稿を\nチェックできます");

	/* TD00Popup3 Japanese Message */
	public static readonly IVFMessage TD00Popup3 = new VFMessage ("[ffffff]怪しい[5acdc8]投稿[ffffff]や[5acdc8]写真[ffffff]は\n重要な[e3007e]「証拠」[ffffff]となります\n\n【写真】をTapしてください");

	/* TD00Popup4 Japanese Message */
	public static readonly IVFMessage TD00Popup4 = new VFMessage ("[e3007e]証拠[ffffff]を獲得しました！\n\n[e3007e]コメント[ffffff]や[e3007e]プロフィール[ffffff]など、\n証拠は色んな所に隠れています\nこの調子で他の証拠も\n探してみよう♪");

	/* TD01Popup1 Japanese Message */
	public static readonly IVFMessage TD01Popup1 = new VFMessage ("[ffffff]獲得した証拠は[e3007e]証拠BOX[ffffff]から\nいつでも確認できます");

	/* TD02Popup1 Japanese Message */
	public static readonly IVFMessage TD02Popup1 = new VFMessage ("[e3007e]TalkTime[ffffff]に送られてきた\n怪しい写真や\nスタンプも[e3007e]証拠[ffffff]になります\n\n【写真】をTapしてください");

	/* TD03Popup1 Japanese Message */
	public static readonly IVFMessage TD03Popup1 = new VFMessage ("[ffffff]部屋の中に[e3007e]怪しいもの[ffffff]があります\n\nTapして調べてみよう！");

	/* TD03Popup2 Japanese Message */
	public static readonly IVFMessage TD03Popup2 = new VFMessage ("[ffffff]さらに[e3007e]怪しいと思うもの[ffffff]を\nTapしてください");

	/* TD04Popup1_1 Japanese Message */
	public static readonly IVFMessage TD04Popup1_1 = new VFMessage ("[ffffff]ここから[e3007e]ダウトパート[ffffff]です\n\n集めた証拠や情報を使って、\nカレの嘘を暴きましょう！");

	/* TD04Popup1_2 Japanese Message */
	public static readonly IVFMessage TD04Popup1_2 = new VFMessage ("[ffffff]もし、過去の情報を\n忘れてしまった時は、\n[e3007e]「メモ」[ffffff]を見返してみよう\n\n【Menu】をTapしてください");

	/* TD04Popup2_1 Japanese Message */
	public static readonly IVFMessage TD04Popup2_1 = new VFMessage ("[ffffff]ここには調べてきた情報が\n[e3007e]メモ[ffffff]されています\n\nキャラを選択すると\nカレの情報を確認できます");

	/* TD04Popup2_2 Japanese Message */
	public static readonly IVFMessage TD04Popup2_2 = new VFMessage ("[ffffff]メモはシナリオを読んでいるときに\n[e3007e]いつでも確認[ffffff]することが出来ます");

	/* TD07Popup1_1 Japanese Message */
	public static readonly IVFMessage TD07Popup1_1 = new VFMessage ("[e3007e]最後の選択[ffffff]はダウトパートの\n重要な選択肢です\n\nこの選択を間違えると、\n[5acdc8]BADEND[ffffff]に向かいます…");

	/* TD07Popup1_2 Japanese Message */
	public static readonly IVFMessage TD07Popup1_2 = new VFMessage ("[e3007e]今回、ためしに一度BADENDを\n読んでみたい場合は「A」[ffffff]を、\n[5acdc8]このままCLEARしたい場合は\n「B」[ffffff]を選択して下さい\n\nさぁアナタの選択肢は？");

	/* TD11Popup1 Japanese Message */
	public static readonly IVFMessage TD11Popup1 = new VFMessage ("[ffffff]投稿された[e3007e]文章[ffffff]や\n[e3007e]投稿時間[ffffff]などを証拠にする場合、\nスクリーンショットを撮ることができます\n\n【カメラアイコン】をTapしてください");

	/* TD12Popup1 Japanese Message */
	public static readonly IVFMessage TD12Popup1 = new VFMessage ("[e3007e]モテドMission[ffffff]が発生しました！\nMissionに必要なモテドは\n[e3007e]アピールタイム[ffffff]でGETできます[e3007e]♥[ffffff]");

	/* TD13Popup1 Japanese Message */
	public static readonly IVFMessage TD13Popup1 = new VFMessage ("[ffffff]ダウトパートCLEAR後に\n[e3007e]結果発表[ffffff]があります\n\nミスの回数で結果が変わるので、\n好成績を目指そう☆");

	/* TD14Popup1_1 Japanese Message */
	public static readonly IVFMessage TD14Popup1_1 = new VFMessage ("[ffffff]このダウトパート内で獲得した\n[e3007e]「ミルメ」[ffffff]と現在の[e3007e]「モテド」[ffffff]で\nランクが決定！\n\n好成績は「S」ランク！\n他にはA、B、Cのランクがあります");

	/* TD14Popup1_2 Japanese Message */
	public static readonly IVFMessage TD14Popup1_2 = new VFMessage ("[ffffff]ダウトパートCLEAR後には\n特別に[e3007e]ENDストーリー[ffffff]が読めます☆\n[5acdc8]Sランク[ffffff]獲得で、\n[e3007e]すべてのENDをプレゼント♥[ffffff]\n\n【END選択へ】をTapしてください");

	/* TD15Popup1 Japanese Message */
	public static readonly IVFMessage TD15Popup1 = new VFMessage ("[ffffff]ここは[5acdc8]ストーリーマップ[ffffff]です\n\n[e3007e]【ENDを読む】[ffffff]から\n[5acdc8]他のEND[ffffff]を読むことができます！\n\n今は次のダウトへ進もう");

	/* TD16Popup1_1 Japanese Message */
	public static readonly IVFMessage TD16Popup1_1 = new VFMessage ("[ffffff]各ランクに必要な[e3007e]ミルメ[ffffff]と[e3007e]モテド[ffffff]は\nこの画面で確認することができます");

	/* TD16Popup1_2 Japanese Message */
	public static readonly IVFMessage TD16Popup1_2 = new VFMessage ("[e3007e]ミルメ[ffffff]を獲得するには、\n[5acdc8]①ダウトパート成績\n②早期クリアBONUS\n[ffffff]の2つの方法があります！\n\n[e3007e]Sランクを目指して、\nミルメをためよう♥");

	/* TD16Popup2_1 Japanese Message */
	public static readonly IVFMessage TD16Popup2_1 = new VFMessage ("[ffffff]ここからストーリーを読むには、\n[e3007e]「チケット」[ffffff]が必要となります\n\nチケットは毎朝5時に「5枚」\nまで回復します");

	/* TD16Popup2_2 Japanese Message */
	public static readonly IVFMessage TD16Popup2_2 = new VFMessage ("[e3007e]おめでとうございます♥\n[ffffff]これで嘘つきオトコ編\nチュートリアル[e3007e]完了[ffffff]です！\n\nこの調子で次の[5acdc8]嘘つき男[ffffff]を\n[5acdc8]ダウト[ffffff]していきましょう！");

	/* TD16Popup2_3 Japanese Message */
	public static readonly IVFMessage TD16Popup2_3 = new VFMessage ("[ffffff]ボーナスとしてアピールタイムで使える\n[e3007e]体力を3つ[ffffff]プレゼントしました[e3007e]♥[ffffff]\n\nあとでプレゼントBOXから\n受け取ってね！");

	/* TA00Popup1 Japanese Message */
	public static readonly IVFMessage TA00Popup1 = new VFMessage ("[ffffff]マイページにようこそ！\n\n[e3007e]プレゼント[ffffff]が届いてますので、\nさっそく受け取りましょう[e3007e]♥");

	/* TA00Popup2_1 Japanese Message */
	public static readonly IVFMessage TA00Popup2_1 = new VFMessage ("[ffffff]ここでは、プレゼントされた\nチケットやコイン、体力を\n[e3007e]一括で受け取る[ffffff]ことができます！");

	/* TA00Popup2_2 Japanese Message */
	public static readonly IVFMessage TA00Popup2_2 = new VFMessage ("[ffffff]プレゼントには\n[e3007e]受け取り期限（3ヶ月）[ffffff]があるので\n早めに受け取ろう！\n\n【一括で受け取る】をTapしてください");

	/* EVAP_Popup1_1 Japanese Message */
	public static readonly IVFMessage EVAP_Popup1_1 = new VFMessage ("[ffffff]イベントアピールタイムの\nあそびかたを説明するよ！\n新機能は2つ☆");

	/* EVAP_Popup2_1 Japanese Message */
	public static readonly IVFMessage EVAP_Popup2_1 = new VFMessage ("[ffffff]新機能①\n[e3007e]【制限時間】が追加！\n[ffffff]タイムオーバーになると、\n[5acdc8]「A」の選択肢[ffffff]が自動的に\n選ばれるから気をつけて！");

	/* EVAP_Popup2_2 Japanese Message */
	public static readonly IVFMessage EVAP_Popup2_2 = new VFMessage ("[ffffff]新機能②\nイベモテドを獲得しやすくなる\n[e3007e]【アピールアイテム】[ffffff]が追加♥");

	/* EVAP_Popup2_3 Japanese Message */
	public static readonly IVFMessage EVAP_Popup2_3 = new VFMessage ("\n[ffffff]さっそく[e3007e]4択▶2択[ffffff]になるアイテム\nを使ってみよう★\n\nアイテムを使うと\n制限時間も[5acdc8]解除[ffffff]されるよ！");

	/* EVAP_Popup3 Japanese Message */
	public static readonly IVFMessage EVAP_Popup3 = new VFMessage ("[ffffff]アイテムは\nイベントアピールタイムのみ\n使用できるよ！\n今回は[e3007e]全アイテム[ffffff]を[e3007e]プレゼント♥[ffffff]\nたくさんイベモテドをためよう♪");

	/// <summary>
	/// Returns the stored string directly with no fallback; a null passed at construction comes
	/// back as null.
	/// </summary>
	protected override string Japanese {
		get {
			return _Japanese;
		}
	}

	/// <summary>
	/// Identical to Japanese for every instance made through the public constructor, since both
	/// fields receive the same argument.
	/// </summary>
	protected override string English {
		get {
			return _English;
		}
	}
}
