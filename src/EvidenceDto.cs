using LANNEZO.Core;

/// <summary>
/// One evidence of the story (m_story_evidence), as the evidence box and the evidence bar show it.
/// </summary>
public class EvidenceDto
{
	public int EvidenceId { get; set; }
	public string Name { get; set; }
	public string Caption { get; set; }
	/// <summary>
	/// 1-based place in the evidence box; the box expects 1..N without gaps.
	/// </summary>
	public int SortNumber { get; set; }
	/// <summary>
	/// False when the evidence can not be viewed or chosen; the box then shows DefaultSmallIcon greyed.
	/// </summary>
	public bool Select { get; set; }
	public IVFTexture SmallIcon { get; set; }
	public IVFTexture DefaultSmallIcon { get; set; }
	public IVFTexture LargeIcon { get; set; }
	/// <summary>
	/// Enlarged picture; null when the evidence has none.
	/// </summary>
	public IVFTexture ExpandImage { get; set; }
	public IVFTexture EvidenceBarIcon { get; set; }
	/// <summary>
	/// Hint the evidence bar shows while the evidence is not found yet.
	/// </summary>
	public IVFMessage Hint { get; set; }
}
