// Stand-in for the NGUI-style UI kit's widgets: they hold what a screen would show (text, values, colours, sizes).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public virtual Texture mainTexture { get { return null; } set { } }
}

public class UILabel : UIWidget { public string text = ""; }
public class UISprite : UIWidget { public string spriteName = ""; }
public class UITexture : UIWidget
{
	Texture texture;
	public override Texture mainTexture { get { return texture; } set { texture = value; } }
}

public class UIButtonColor : MonoBehaviour { public Color defaultColor = Color.white; }
public class UIButton : UIButtonColor { }

// A toggle switched on switches off the other toggles of its group (group 0 is no group).
public class UIToggle : MonoBehaviour
{
	public int group;
	bool _value;

	public bool value
	{
		get { return _value; }
		set
		{
			_value = value;
			if (!value || group == 0) return;
			foreach (MonoBehaviour b in Engine.behaviours.ToArray())
				if (b is UIToggle t && t != this && t.group == group) t._value = false;
		}
	}
}

public class UIInput : MonoBehaviour { public string value = ""; }
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}

// Nothing scrolls without a pointer, so a scroll view always stands at its start.
public class UIScrollView : MonoBehaviour { public void ResetPosition() { } }
public class UIRoot : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch { public Vector2 pos; }

	// Whoever plays a click sets where it lands.
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	static Camera _currentCamera;

	// The camera of the last event; the camera of the first active UICamera until one is set.
	public static Camera currentCamera
	{
		get
		{
			if (_currentCamera) return _currentCamera;
			return Engine.behaviours.OfType<UICamera>().Where(u => u.running).Select(u => u.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		}
		set { _currentCamera = value; }
	}
}
