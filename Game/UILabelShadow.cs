/*
 * Whenever the label rebuilds its geometry, the hook copies its text to LabShadow so both labels
 * show the same text.
 */
using UnityEngine;

public class UILabelShadow : MonoBehaviour 
{
    public UILabel LabShadow;

	// Use this for initialization
	void Start ()
    {
        this.gameObject.GetComponent<UILabel>().onPostFill = _addShadow;
	}   

    void _addShadow(UIWidget widget, int bufferOffset, BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
        LabShadow.text = widget.GetComponent<UILabel>().text;
    }
}
