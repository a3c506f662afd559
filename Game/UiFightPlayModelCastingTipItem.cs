/*
 * Label references on the tip prefab; both receive the same name text.
 */
using UnityEngine;

public class UiFightPlayModelCastingTipItem : MonoBehaviour 
{
    public UILabel txt1;
    public UILabel txt2;
}
