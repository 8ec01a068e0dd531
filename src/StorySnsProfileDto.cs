using LANNEZO.Core;

/// <summary>
/// One profile entry of a story SNS timeline (m_story_sns_profile).
/// </summary>
public class StorySnsProfileDto
{
	public string CategoryName { get; set; }
	public IVFTexture Icon { get; set; }
	public string Body { get; set; }
	public int EffectSetId { get; set; }
}
