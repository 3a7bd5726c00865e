/// <summary>
/// Static store for control settings; MouseLook listens to the sensitivity events.
/// </summary>
public class ControlsManager
{
	//Delegates
	public delegate void EventHandlerFloat(float e);

	//Events
	public static event EventHandlerFloat UpdateLookSensitivityMultiplierEvent;
	public static event EventHandlerFloat UpdateZoomSensitivityMultiplierEvent;

	public static bool invertLook = false;

	public static float lookSensitivityMultiplier = 1f;
	public static float zoomSensitivityMultiplier = 1f;
}
