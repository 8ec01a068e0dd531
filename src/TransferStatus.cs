/// <summary>
/// Result of a transfer; the value is transfer_status.
/// </summary>
public enum TransferStatus
{
	OK = 1,
	NG = 2,
}
