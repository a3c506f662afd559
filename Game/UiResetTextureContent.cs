/*
 * At start, swaps a texture for its language-specific version from the asset bundle, using the
 * UITexture when present and otherwise the Renderer's material.
 */
using UnityEngine;

public class UiResetTextureContent : MonoBehaviour {

    void Start() {
        UITexture texture = this.gameObject.GetComponent<UITexture>();
        if (texture != null) {
            // Keeps the name part before the first underscore and appends the language number, so
            // "title_0" with language 2 becomes "title_2".
            string[] tempString = texture.mainTexture.name.Split('_');
            texture.mainTexture = Main.netResource.GetImageFromAB(string.Format("{0}_{1}", tempString[0], (int)MonoTool.languageType));
            texture.MakePixelPerfect();
        }
        else {
            GameObject modelParentObj = this.gameObject;
            ParticleSystem ps = modelParentObj.GetComponent<ParticleSystem>();
            Renderer rend = this.GetComponent<Renderer>();

            string[] tempString = rend.material.mainTexture.name.Split('_');
            rend.material.mainTexture = Main.netResource.GetImageFromAB(string.Format("{0}_{1}", tempString[0], (int)MonoTool.languageType));
        }
    }
}
