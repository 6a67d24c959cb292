// Stand-in for NGUI's UI2DSprite: a widget showing a Unity sprite.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}
