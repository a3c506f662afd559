// Stands in for NGUI's widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIPanel, BetterList): state only, no rendering.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint { public int absolute; }
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    protected float mAlpha = 1f;
    public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols);

    public OnPostFillCallback onPostFill;
    public Pivot pivot = Pivot.Center;
    public int depth;
    protected Color mColor = Color.white;
    protected int mWidth = 100, mHeight = 100;
    protected bool mChanged = true;
    AspectRatioSource mKeep = AspectRatioSource.Free;
    float mAspect = 1f;

    public Color color { get { return mColor; } set { mColor = value; MarkAsChanged(); } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; MarkAsChanged(); } }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = Mathf.Max(2, value);
            if (mKeep == AspectRatioSource.BasedOnWidth) mHeight = Mathf.Max(2, Mathf.RoundToInt(mWidth / mAspect));
            MarkAsChanged();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = Mathf.Max(2, value);
            if (mKeep == AspectRatioSource.BasedOnHeight) mWidth = Mathf.Max(2, Mathf.RoundToInt(mHeight * mAspect));
            MarkAsChanged();
        }
    }

    // Locking the aspect keeps the current width:height ratio for later size changes.
    public AspectRatioSource keepAspectRatio
    {
        get { return mKeep; }
        set { mKeep = value; if (value != AspectRatioSource.Free) mAspect = (float)mWidth / mHeight; }
    }

    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(pivot); } }

    public void MarkAsChanged() { mChanged = true; }

    // Without atlas or font metrics the size stays; position is snapped to whole pixels.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 ls = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
    }

    // Stands for the geometry refill NGUI does after a change: onPostFill hears about it.
    protected virtual void Update()
    {
        if (mChanged && onPostFill != null)
        {
            mChanged = false;
            onPostFill(this, 0, new BetterList<Vector3>(), new BetterList<Vector2>(), new BetterList<Color32>());
        }
    }
}

public class UILabel : UIWidget
{
    string mText = "";
    public int fontSize = 16;
    public Color effectColor = Color.black;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text
    {
        get { return mText; }
        set { string v = value ?? ""; if (v != mText) { mText = v; MarkAsChanged(); } }
    }

    /// <summary>A label of the missing art is blank: it shows 0, the number such labels hold before the code writes them.</summary>
    void Awake() { if (gameObject.placeholder && mText == "") mText = "0"; }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    string mSpriteName;
    float mFill = 1f;

    public string spriteName { get { return mSpriteName; } set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } } }
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); MarkAsChanged(); } }
}

public class UITexture : UIWidget
{
    Texture mTexture;
    public Shader shader;

    public Texture mainTexture { get { return mTexture; } set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } } }

    // Takes the texture's own size.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture == null) return;
        AspectRatioSource keep = keepAspectRatio;
        keepAspectRatio = AspectRatioSource.Free;
        width = mTexture.width;
        height = mTexture.height;
        keepAspectRatio = keep;
    }
}

// A sprite atlas; the art is not here, so it only stands as the reference UISprite.atlas holds.
public class UIAtlas : MonoBehaviour { }

public class UIPanel : UIRect
{
    public int depth;
    public int sortingOrder;
    public Vector2 clipOffset;
}

public class BetterList<T>
{
}
