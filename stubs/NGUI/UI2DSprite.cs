// Stand-in for NGUI's UI2DSprite (NGUI UI library, not rebuilt): shows a Unity Sprite; the sprite is a
// stored reference that the game reads back, nothing is drawn.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}
