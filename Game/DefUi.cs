/*
 * Two UI size constants: a title bar height and a reference screen height.
 */
using UnityEngine;
using VALBEZA;

public class DefUi
{
    public const int BG_TITLE_HEIGHT = 36;

    public const int IPHONE4_HEIGHT = 960;
}
