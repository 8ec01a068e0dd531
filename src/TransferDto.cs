/// <summary>
/// Holds a transfer result: new IDs and an integer status.
/// </summary>
public class TransferDto
{
	public TransferDto()
	{
	}
	
	public string NewDlapUid {
		get;
		set;
	}

	public string NewTransferId {
		get;
		set;
	}
	
	public int TransferStatus {
		get;
		set;
	}
}
