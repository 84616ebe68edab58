// Stand-in for the NGUI UI library's widgets, button, input field, grid and helpers. Nothing is
// drawn: each widget keeps the values the scripts set (text, colour, alpha, sprite, depth, size).
// A tap reaches a UIButton as the OnClick message that Engine sends, and runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] Color mcolor = Color.white;
	[SerializeField] int mdepth;
	[SerializeField] int mwidth = 100;
	[SerializeField] int mheight = 100;

	public Color color { get { return mcolor; } set { mcolor = value; } }
	public override float alpha { get { return mcolor.a; } set { mcolor.a = value; } }
	public int depth { get { return mdepth; } set { mdepth = value; } }
	public int width { get { return mwidth; } set { mwidth = value; } }
	public int height { get { return mheight; } set { mheight = value; } }
	public Vector2 localSize { get { return new Vector2(mwidth, mheight); } }

	public virtual void MakePixelPerfect() { }

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top) { }
}

public class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
	[SerializeField] string mspritename = "";
	public string spriteName { get { return mspritename; } set { mspritename = value; } }
}

public class UI2DSprite : UIBasicSprite
{
	[SerializeField] Sprite msprite;
	public Sprite sprite2D { get { return msprite; } set { msprite = value; } }

	/// <summary>Takes the size of its sprite.</summary>
	public override void MakePixelPerfect()
	{
		if (msprite != null) { width = (int)msprite.rect.width; height = (int)msprite.rect.height; }
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mtexture;
	public Texture mainTexture { get { return mtexture; } set { mtexture = value; } }

	public override void MakePixelPerfect()
	{
		if (mtexture != null) { width = mtexture.width; height = mtexture.height; }
	}
}

public class UIFont : MonoBehaviour { }

public class UILabel : UIWidget
{
	[SerializeField] string mtext = "";
	public string text { get { return mtext; } set { mtext = value ?? ""; } }
	public UIFont bitmapFont { get; set; }
}

public class UIInput : MonoBehaviour
{
	[SerializeField] string mvalue = "";
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	public string value { get { return mvalue; } set { mvalue = value ?? ""; } }
	public string text { get { return mvalue; } }

	/// <summary>The player confirms what was typed: the onSubmit list runs.</summary>
	public void Submit() { EventDelegate.Execute(onSubmit); }
}

public class UIButton : MonoBehaviour
{
	public Color hover = Color.white;
	public Color pressed = Color.gray;
	public Color defaultColor { get; set; } = Color.white;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>Lays its children out in rows of maxPerLine, cellWidth apart, in name order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public void Reposition()
	{
		var list = new List<Transform>();
		foreach (Transform t in transform) list.Add(t);
		list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for (int i = 0; i < list.Count; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			list[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, list[i].localPosition.z);
		}
	}
}

/// <summary>Keeps the alpha of the widget on its object at the value set.</summary>
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void Update()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = alpha;
	}
}

public static class NGUITools
{
	/// <summary>A copy of the prefab, placed under the parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}

/// <summary>A call to make: a callback, or a method of a script by name (a copy of the script's object calls its own copy).</summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;

	EventDelegate() { }

	public EventDelegate(Callback call) { mCallback = call; }

	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public void Execute()
	{
		if (mCallback != null) mCallback();
		else if (mTarget != null) mTarget.GetType().GetMethod(mMethodName).Invoke(mTarget, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	/// <summary>Empties the list and puts the callback in.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}
}
