// Stand-in for NGUI's event wiring and interactive parts (EventDelegate, UIButton, UIEventTrigger, UIInput,
// UIScrollView, UICenterOnChild, UITable). A handler is a component and a method name, with a GameObject
// argument where the method takes one; a button runs its handlers on OnClick while it is enabled.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public GameObject parameter;

	public EventDelegate() { }
	public EventDelegate(MonoBehaviour target, string methodName, GameObject parameter = null)
	{
		this.target = target;
		this.methodName = methodName;
		this.parameter = parameter;
	}

	public void Execute()
	{
		if (target) Host.Call(target, methodName, parameter, parameter != null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}

public class UIButton : MonoBehaviour
{
	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] string mNormalSprite;
	public Color hover = Color.white;
	public Color pressed = Color.white;
	public Color disabledColor = Color.gray;
	public float duration = 0.2f;
	public string pressedSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>Enabled, and its collider (where it has one) too.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider2D col = GetComponent<Collider2D>();
			return col == null || col.enabled;
		}
		set { enabled = value; }
	}

	// The colour and sprite of its normal state show on the widget it sits on.
	public Color defaultColor
	{
		get { return mDefaultColor; }
		set { mDefaultColor = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite spr = GetComponent<UISprite>();
			if (spr != null) spr.spriteName = value;
		}
	}

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();

	void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease); }
	void OnDragOver() { EventDelegate.Execute(onDragOver); }
	void OnDragOut() { EventDelegate.Execute(onDragOut); }
}

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = string.Empty;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public string text
	{
		get { return mValue; }
		set
		{
			value = value ?? string.Empty;
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}
}

// The scroll view moves itself (its content, the children, moves with it) over a fixed view
// centred where the scroll view first stood.
public class UIScrollView : MonoBehaviour
{
	public UICenterOnChild centerOnChild;
	bool mOriginSet;
	Vector3 mOrigin;

	internal Vector3 Origin
	{
		get
		{
			if (!mOriginSet) { mOrigin = transform.localPosition; mOriginSet = true; }
			return mOrigin;
		}
	}

	public void MoveRelative(Vector3 relative)
	{
		Vector3 o = Origin;	// the view stays where the scroll view first stood
		transform.localPosition = new Vector3(transform.localPosition.x + relative.x, transform.localPosition.y + relative.y, o.z);
	}

	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	/// <summary>0..1 over the children's extent: x from the first to the last, y from the top to the bottom.</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (transform.childCount == 0) return;
		float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
		foreach (Transform child in transform)
		{
			Vector3 p = child.localPosition;
			minX = Math.Min(minX, p.x); maxX = Math.Max(maxX, p.x);
			minY = Math.Min(minY, p.y); maxY = Math.Max(maxY, p.y);
		}
		Vector3 o = Origin;
		transform.localPosition = new Vector3(o.x - (minX + x * (maxX - minX)), o.y - (maxY - y * (maxY - minY)), o.z);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public OnCenterCallback onCenter;

	void OnEnable()
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv != null) sv.centerOnChild = this;
	}

	void Start() { Recenter(); }

	/// <summary>Centres the active child nearest the view's centre and reports it.</summary>
	public void Recenter()
	{
		UIScrollView sv = GetComponentInParent<UIScrollView>();
		if (sv == null) return;
		Transform view = sv.transform;
		Vector3 o = sv.Origin;
		Transform best = null;
		float fBest = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			Vector3 p = view.localPosition + child.localPosition - o;
			float d = Math.Abs(p.x) + Math.Abs(p.y);
			if (d < fBest) { fBest = d; best = child; }
		}
		if (best == null) return;
		view.localPosition = new Vector3(o.x - best.localPosition.x, view.localPosition.y, o.z);
		if (onCenter != null) onCenter(best.gameObject);
	}
}

public class UITable : MonoBehaviour
{
	/// <summary>Lays the active children out top to bottom, in order, each as tall as its widget.</summary>
	public void Reposition()
	{
		float y = 0f;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(child.localPosition.x, y, child.localPosition.z);
			UIWidget w = child.GetComponent<UIWidget>();
			float h = w != null ? w.height : 100f;
			foreach (Transform grand in child)
			{
				UIWidget gw = grand.GetComponent<UIWidget>();
				if (grand.gameObject.activeSelf && gw != null && gw.height > h) h = gw.height;
			}
			y -= h;
		}
	}
}
