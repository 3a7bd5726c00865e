/// <summary>
/// Four availability states; FullServer is zero, so an unset value reads as FullServer.
/// </summary>
public enum ServerAvailability
{
	FullServer,
	UpdateRequired,
	Unavailable,
	Join
}
