/*
 * Holds one ranked user's rank, name, file point amount, own-rank flag and a texture.
 */
using LANNEZO.Core;

public class OtokoZukanRankingUserDto
{
    public int Rank { get; set; }
    public IVFMessage UserName { get; set; }
    public int FilePointAmount { get; set; }
    public bool IsMyRank { get; set; }
    public IVFTexture MyFile { get; set; }
}
