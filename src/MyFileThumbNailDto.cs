/// <summary>
/// One file's id, title and thumbnail name; the title and name may be null.
/// </summary>
public class MyFileThumbNailDto
{
    public int OtokoFileId{ get; set; }

    public string FileTitle{ get; set; }

    public string ThumbNailFileName{ get; set; }
}
