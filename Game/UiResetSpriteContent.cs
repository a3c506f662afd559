/*
 * On Start, sets this object's UISprite atlas from the shared static atlas or, for loading fonts,
 * from a language-specific Resources prefab.
 */
using UnityEngine;

public class UiResetSpriteContent : MonoBehaviour {

	public bool isLoadingFont;
	/// <summary>
	/// Shared by all instances; if null at Start, the sprite keeps its current atlas.
	/// </summary>
	public static UIAtlas atlas;
	public bool isMakePixelPerfect =true;
	// Use this for initialization
	void Start () {
		if( !isLoadingFont )
		{
			if(atlas != null )
			{
				UISprite sprite = gameObject.GetComponent<UISprite>();
				sprite.atlas = atlas;
				if( isMakePixelPerfect )
				{
					sprite.MakePixelPerfect();
				}
			}
		}else
		{
			string path = string.Empty;
			UISprite nameSprite = gameObject.GetComponent<UISprite>();
			// Only CHINESE picks the Jianti atlas; every other language gets Fanti.
			if( MonoTool.languageType == MonoTool.langType.CHINESE )
			{
				path = "Atlas/FontStyle/LoadingJianti";
			}else
			{
				path = "Atlas/FontStyle/LoadingFanti";
			}
			
			nameSprite.atlas =(Resources.Load(path) as GameObject).GetComponent<UIAtlas>();
		}
	}
}
