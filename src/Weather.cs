/// <summary>
/// Weather values held in GameManager.Status; scene colour pairs list ineligible ones.
/// </summary>
public enum Weather
{
	Clear,
	Rain
}
