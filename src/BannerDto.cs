/// <summary>
/// Plain data holder for one banner's URL, path, file name and type.
/// </summary>
public class BannerDto
{
    public BannerDto()
    {

    }

	public string BannerUrl { get; set; }
	public string BannerPath { get; set; }
	public string FileName { get; set; }
	public BannerType BannerIdType { get; set; }
}
