/// <summary>
/// Static store for control settings. Setting a sensitivity multiplier notifies listeners (MouseLook)
/// through its event, as QualityManager's setters do.
/// </summary>
public class ControlsManager
{
	//Delegates
	public delegate void EventHandlerFloat(float e);

	//Events
	public static event EventHandlerFloat UpdateLookSensitivityMultiplierEvent;
	public static event EventHandlerFloat UpdateZoomSensitivityMultiplierEvent;

	public static bool invertLook = false;

	private static float _lookSensitivityMultiplier = 1f;
	private static float _zoomSensitivityMultiplier = 1f;

	public static float lookSensitivityMultiplier
	{
		get { return _lookSensitivityMultiplier; }
		set
		{
			_lookSensitivityMultiplier = value;

			if (UpdateLookSensitivityMultiplierEvent != null)
				UpdateLookSensitivityMultiplierEvent(value);
		}
	}

	public static float zoomSensitivityMultiplier
	{
		get { return _zoomSensitivityMultiplier; }
		set
		{
			_zoomSensitivityMultiplier = value;

			if (UpdateZoomSensitivityMultiplierEvent != null)
				UpdateZoomSensitivityMultiplierEvent(value);
		}
	}
}
