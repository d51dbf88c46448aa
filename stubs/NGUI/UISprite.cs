// Stand-in for NGUI's UISprite (NGUI UI library, not rebuilt): an atlas sprite whose name is a stored
// value; atlases are not modelled.
public class UISprite : UIBasicSprite
{
    public string spriteName = "";
}
