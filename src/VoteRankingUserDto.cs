/*
 * Carries one ranking row: its rank, vote count and previous border as numbers, display texts as
 * IVFMessage, and an IVFTexture file image.
 */
using LANNEZO.Core;

public class VoteRankingUserDto
{
	public int              Rank          { get; set; }
	public IVFMessage       UserName      { get; set; }
	public IVFMessage       Grade         { get; set; }
	public int              VoteCount     { get; set; }
	public bool             IsMyRank      { get; set; }
	public IVFTexture       MyFile        { get; set; }
    public int              PrevBorder    { get; set; }
}
