using System.Drawing;
using System.Drawing.Drawing2D;

namespace TuxHunter.UI
{
    public partial class ThoughtBubble
    {
        /// <summary>
        /// The pointer of a bubble image of the given size: a wedge from the bottom of the rounded
        /// rectangle (which leaves 30 pixels below it) down to the bottom-right corner, where
        /// Snappy sits.
        /// </summary>
        private static GraphicsPath MakePointer(int width, int height)
        {
            int rectangleBottom = height - 30;
            GraphicsPath pointer = new GraphicsPath();
            pointer.AddPolygon(new Point[] {
                new Point(width * 3 / 5, rectangleBottom - 5),
                new Point(width * 4 / 5, rectangleBottom - 5),
                new Point(width - 1, height - 1) });
            return pointer;
        }
    }
}
