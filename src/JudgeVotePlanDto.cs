/*
 * Turns one vote plan element of a JSON dictionary into a JudgeVotePlanDto, passing the members of
 * the private JsonKey enum as the keys to GetString and GetInt.
 */
using LANNEZO.Core;
using Map = System.Collections.Generic.Dictionary<string,System.Object>;

/// <summary>
/// ジャッジ投票プラン
/// </summary>
public class JudgeVotePlanDto
{
    /// <summary>
    /// キャラクターコメント
    /// </summary>
    public string CharaComment{ get; set; }

    /// <summary>
    /// アプローチ見出し画像
    /// </summary>
    public IVFTexture ApproachHeaderPlate{ get; set; }

    /// <summary>
    /// キャラクターID
    /// </summary>
    public int CharaId{ get; set; }

    /// <summary>
    /// ジャッジID
    /// </summary>
    public int JudgeId{ get; set; }

    /// <summary>
    /// ジャッジプランID
    /// </summary>
    public int PlanId{ get; set; }

    /// <summary>
    /// プラン名
    /// </summary>
    public string PlanName{ get; set; }
    
    /// <summary>
    /// アプローチボタン画像
    /// </summary>
    public IVFTexture ApproachNamePlate{ get; set; }

    /// <summary>
    /// 要素のキー
    /// </summary>
    private enum JsonKey{
        chara_comment,
        image_file_name,
        m_chara_id,
        m_judge_id,
        m_judge_plan_id,
        name,
        plan_nameplate_file_name
    }
    
    /// <summary>
    /// JSON要素のをDtoにしたものを返す。
    /// </summary>
    /// <returns>JudgeVotePlanDto</returns>
    public static JudgeVotePlanDto CreateJudgeVotePlanDto(VFJsonDictionary votePlan)
    {
        // Missing strings become empty and missing ids become 0.
        var approachBox = new JudgeVotePlanDto();
        approachBox.CharaComment = votePlan.GetString(JsonKey.chara_comment, string.Empty);
        // Both image names get .png appended unless the name already contains .png anywhere, so
        // plan_a becomes plan_a.png while plan_a.png stays as it is, and each resulting name is
        // wrapped in a DlTexture.
        approachBox.ApproachHeaderPlate = new DlTexture(votePlan.GetString(JsonKey.image_file_name, string.Empty).Contains(".png") ? votePlan.GetString(JsonKey.image_file_name, string.Empty) : votePlan.GetString(JsonKey.image_file_name, string.Empty) + ".png");
        approachBox.CharaId = votePlan.GetInt(JsonKey.m_chara_id, 0);
        approachBox.JudgeId = votePlan.GetInt(JsonKey.m_judge_id, 0);
        // PlanId carries m_judge_plan_id, while the vote popup picks a plan from the list by
        // approach number rather than by this id.
        approachBox.PlanId = votePlan.GetInt(JsonKey.m_judge_plan_id, 0);
        approachBox.PlanName = votePlan.GetString(JsonKey.name, string.Empty);
        approachBox.ApproachNamePlate = new DlTexture(votePlan.GetString(JsonKey.plan_nameplate_file_name, string.Empty).Contains(".png") ? votePlan.GetString(JsonKey.plan_nameplate_file_name, string.Empty) : votePlan.GetString(JsonKey.plan_nameplate_file_name, string.Empty) + ".png");
        return approachBox;
    }
}
