// Stand-in for NGUI's UISprite: a sprite widget that keeps its sprite name.
public class UISprite : UIBasicSprite
{
    public string spriteName;
}
