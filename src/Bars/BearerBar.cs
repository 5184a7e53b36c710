/*
 * A black border with four side widths that start at zero, can be scaled by separate horizontal
 * and vertical factors and are listed in a text description.
 */
namespace Bars;
internal class BearerBar : BorderBase
{
    public int leftWidth;
    public int rightWidth;
    public int topWidth;
    public int bottomWidth;


    public BearerBar() : base(System.Drawing.Color.Black)
    {
        leftWidth = 0;
        rightWidth = 0;
        topWidth = 0;
        bottomWidth = 0;
    }


    /// <summary>
    /// For example, a left width of 2 with multiplierX 3 becomes 6, while top and bottom use
    /// multiplierY.
    /// </summary>
    public void expand(int multiplierX, int multiplierY)
    {
        leftWidth *= multiplierX;
        rightWidth *= multiplierX;
        topWidth *= multiplierY;
        bottomWidth *= multiplierY;
    }


    protected string BuildDescription()
    {
        return "[Bearer Bar]: W=" + width + "; H=" + height + "; Color=" + color.ToString()
            + "; L=" + leftWidth + "; R=" + rightWidth + "; T=" + topWidth + "; B=" + bottomWidth;
    }
}
