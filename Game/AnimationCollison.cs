/*
 * An empty MonoBehaviour component that adds no fields or behaviour to its GameObject.
 */
using UnityEngine;

public class AnimationCollison : MonoBehaviour 
{
}
