/// <summary>
/// Session area of the evidence box; the box keeps its state in EvidenceBoxBuildHelper, so it holds nothing.
/// </summary>
public class EvidenceBoxSession
{
}
