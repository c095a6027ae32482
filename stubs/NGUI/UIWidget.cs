// Stand-in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIPanel, UIRoot, NGUIText.Alignment):
// they hold the values the game sets (text, sprite name, fill, colour, alpha, depth, size); nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mDepth;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }

	// NGUI snaps the widget to whole pixels; subclasses also take the size of their image.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	public int fontSize = 16;
	public Color effectColor = Color.black;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;
	[SerializeField, HideInInspector] UIAtlas mAtlas;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } }
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mTexture != null)
		{
			mWidth = mTexture.width;
			mHeight = mTexture.height;
		}
	}
}

// An atlas's art is not loaded here, so it has no texture unless one is given.
public class UIAtlas : MonoBehaviour
{
	public Texture texture;
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth;
	[SerializeField] Vector4 mClipRegion = new Vector4(0f, 0f, 300f, 200f);

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Vector4 baseClipRegion { get { return mClipRegion; } set { mClipRegion = value; } }

	// NGUI rebuilds its draw calls here; the stand-in draws nothing, so there is nothing to rebuild.
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour { }
