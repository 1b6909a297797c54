// Stand-in for the NGUI widgets the game uses (UIWidget, UILabel, UISprite, UI2DSprite, UIPanel):
// they keep the state the game sets and reads; nothing is drawn. OnUpdate runs each frame.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	/// <summary>
	/// Width takes any value here; NGUI's UIWidget raises a value below its minimum width.
	/// </summary>
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }

	protected virtual void OnUpdate() { }

	void Update() { OnUpdate(); }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	public string text { get { return mText; } set { mText = value ?? string.Empty; } }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = string.Empty;
	[SerializeField] float mFillAmount = 1f;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UI2DSprite : UIWidget
{
	[SerializeField] string mSpriteName = string.Empty;
	[SerializeField] float mFillAmount = 1f;
	/// <summary>The name of the sprite it shows (the art is a placeholder).</summary>
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] float mWidth = 800f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public float width { get { return mWidth; } set { mWidth = value; } }
}
