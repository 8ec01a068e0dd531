using LANNEZO.Core;

/// <summary>
/// 証拠箱のスプライト設定
/// </summary>
public class EvidenceBoxAtlas : AbstractVFResourceAtlas
{
	#region Private

	/// <summary>
	/// アトラス名
	/// </summary>
	private const string AtlasName = "EvidenceBoxAtlas";

	#endregion

	#region AbstractVFResourceAtlas

	/// <summary>
	/// スプライトシート名
	/// </summary>
	/// <value>The name.</value>
	protected override string Name {
		// Every instance returns the same constant name, so all instances refer to one sprite
		// sheet.
		get {
			return AtlasName;
		}
	}

	/// <summary>
	/// ローカルディレクトリ
	/// </summary>
	/// <value>The local dir.</value>
	protected override IVFLocalDirectory LocalDir {
		get {
			return ResourceDirectory.EvidenceBoxAtlas;
		}
	}

	#endregion

	#region Private
	
	/// <summary>
	/// Static fields initialise in textual order. This field must stay above the sprite fields, or
	/// each sprite's base call would receive null.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new EvidenceBoxAtlas();

	/// <summary>
	/// Each sprite is bound to this atlas here, so a declaration below only needs the sprite's
	/// name.
	/// </summary>
	private class EvidenceBoxSprite : VFSprite{
		public EvidenceBoxSprite(string name) : base(ResourceAtlas, name){}
	}

	#endregion

	#region Public

	/// <summary>
	/// 証拠箱の背景スプライト
	/// </summary>
	public static readonly IVFSprite BgEvidenceBox = new EvidenceBoxSprite ("bg_evidence_common");

	/// <summary>
	/// 証拠詳細の背景スプライト
	/// </summary>
	public static readonly IVFSprite BgEvidenceDetail = new EvidenceBoxSprite ("bg_evidence_detail_slice");

	/// <summary>
	/// 証拠リストの背景スプライト
	/// </summary>
	public static readonly IVFSprite BgEvidenceList = new EvidenceBoxSprite ("object_evidence_box_base_slice");

	/// <summary>
	/// 証拠詳細のフレームスプライト
	/// </summary>
	public static readonly IVFSprite EvidenceInfoFrame = new EvidenceBoxSprite ("object_evidence_frame");

	/// <summary>
	/// 証拠リストの選択不可アイコンスプライト
	/// </summary>
	public static readonly IVFSprite DisableSelect = new EvidenceBoxSprite ("object_evidence_disable_select");

	/// <summary>
	/// 選択画面の左矢印ボタンスプライト
	/// </summary>
	public static readonly IVFSprite LeftButton = new EvidenceBoxSprite ("button_evidence_box_left");

	/// <summary>
	/// 選択画面の右矢印ボタンスプライト
	/// </summary>
	public static readonly IVFSprite RightButton = new EvidenceBoxSprite ("button_evidence_box_right");

	/// <summary>
	/// タイトルバーの背景スプライト
	/// </summary>
	public static readonly IVFSprite BgTitleBar = new EvidenceBoxSprite ("bar_evidence_slice");

	/// <summary>
	/// 選択したら戻るボタンスプライト
	/// </summary>
	public static readonly IVFSprite StoryBackButton = new EvidenceBoxSprite("button_evidence_storyback");

	/// <summary>
	/// 選択ボタンスプライト
	/// </summary>
	public static readonly IVFSprite SelectButton = new EvidenceBoxSprite ("button_evidence_select");

	/// <summary>
	/// 詳細ボタンスプライト
	/// </summary>
	public static readonly IVFSprite DetailButton = new EvidenceBoxSprite ("button_evidence_detail");

	/// <summary>
	/// 詳細画面の閉じるボタンスプライト
	/// </summary>
	public static readonly IVFSprite CloseButton = new EvidenceBoxSprite ("button_popup_close");

	/// <summary>
	/// 指で掴むアイコンの証拠ボード上での表示スプライト
	/// </summary>
	public static readonly IVFSprite GuidePinch = new EvidenceBoxSprite ("object_evidence_guide_pinch");

	/// <summary>
	/// 証拠の選択枠スプライト
	/// </summary>
	public static readonly IVFSprite EvidenceSelectFrame = new EvidenceBoxSprite ("object_evidence_selectframe");
	#endregion
}
