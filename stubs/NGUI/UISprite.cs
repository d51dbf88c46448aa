// Stand-in for NGUI's UISprite (NGUI UI library, not rebuilt): an atlas sprite; atlases and sprite names
// are not modelled.
public class UISprite : UIBasicSprite
{
}
