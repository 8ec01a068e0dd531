/*
 * Carries one file entry's display data, such as textures, messages, rarity, numbers, story link,
 * gained flag and update time. The two write-only name properties do not store the name: setting
 * one appends ".png" and stores a new DlTexture in the matching base texture property.
 */
using LANNEZO.Core;

public class OtokoFileDto {

    public IVFTexture OtokoFileThumbnail { get; set; }
    public string OtokoFileImageName { get; set; }
    public int Rarity { get; set; }
    public IVFMessage FileTitle { get; set; }
    public int FileNumber { get; set; }
    public string StillFileName { get; set; }
    public IVFMessage CharacterComment { get; set; }
    public IVFMessage GetConditionTitle { get; set; }
    public IVFMessage GetConditionCaption { get; set; }
    public IVFMessage HeroineComment { get; set; }

    /// <summary>
    /// Write-only, with no getter: setting "abc" stores DlTexture("abc.png") in
    /// CharacterCommentBaseTexture.
    /// </summary>
    public string CharacterCommentImageName {
        set {
            this.CharacterCommentBaseTexture = new DlTexture(value + ".png");
        }
    }
    public IVFMessage CharacterCommentNameText { get; set; }
    /// <summary>
    /// Works the same way, but fills HeroineCommentBaseTexture.
    /// </summary>
    public string HeroineCommentTextureName {
        set {
            this.HeroineCommentBaseTexture = new DlTexture(value + ".png");
        }
    }
    public int StoryId { get; set; }
    public bool IsGained { get; set; }
    public long LastUpdate { get; set; }
    public int OtokoFileId { get; set; }

    public string VoiceFileName { get; set; }

    public IVFTexture CharacterCommentBaseTexture { get; set; }
    public IVFTexture CharacterCommentNameTexture { get; set; }
    public IVFTexture HeroineCommentBaseTexture { get; set; }
    public IVFTexture PopupBase { get; set; }
}
