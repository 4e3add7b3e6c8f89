// Stand-in for NGUI's widgets, panel, input, button, button message, scroll bar, grid, UIEventListener and NGUITools (outside code, not in this project): they keep what the scripts set.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public string text = "";
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public int lineWidth;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

// A text input: what is typed shows in its label, and on submit the function is sent with the text to
// the receiver (its own object when none is set).
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	public void Submit(string text)
	{
		label.text = text;
		(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, text, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButton : MonoBehaviour
{
}

public class UIScrollBar : MonoBehaviour
{
	float mValue;

	public float scrollValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

// Lays its active children out in child order, in rows of maxPerLine (0: one row), when asked.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		Reposition();
	}

	void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		for (int i = 0; i < list.Count; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			list[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, list[i].localPosition.z);
		}
	}
}

// Hands the OnClick message that reaches its object on to the delegate, with that object.
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// A button wired by name in the scene: on click it sends its function, with its own object, to the
// target (its own object when none is set).
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	// Both ends included.
	public static int RandomRange(int min, int max)
	{
		if (min >= max) return min;
		return Random.Range(min, max + 1);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
