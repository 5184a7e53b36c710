namespace Bars;
/// <summary>
/// A border drawn around a symbol of width by height (pixels), in color.
/// </summary>
internal class BorderBase
{
    public int width;
    public int height;
    public System.Drawing.Color color;


    public BorderBase(System.Drawing.Color color)
    {
        this.color = color;
        width = 0;
        height = 0;
    }
}
