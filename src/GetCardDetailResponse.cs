/// <summary>
/// Response holder pairing an integer status with data kept as a plain string.
/// </summary>
public class GetCardDetailResponse
{
	public int status;

	public string data;
}
