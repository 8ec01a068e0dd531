/// <summary>
/// Data holder pairing a thumbnail image name and a new flag with file data.
/// </summary>
public class OtokoZukanGainedFileThumbNailDto
{
    public bool isNew { get; set; }
    public string ThumbNailImageName { get; set; }
    public OtokoFileDto OtokoFileDto { get; set; }
}
