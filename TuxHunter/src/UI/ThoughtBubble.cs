/*
 * Builds a thought bubble from a black text label placed at (10, 10) over a generated bubble image
 * sized from that label, and gives the component the image's size. The static builder fills and
 * outlines the pointer path first and then the rounded rectangle, so the rectangle is drawn over
 * the pointer wherever they overlap.
 */
using Tortadex.LUCIE;
using System.Drawing;
using System.Drawing.Drawing2D;
using Tortadex.Utilities.Graphics;

namespace TuxHunter.UI
{
    public partial class ThoughtBubble : AbstractComponent
    {
        public ThoughtBubble(string thought)
        {
            Label lblThought = new Label(thought, Color.Black);
            // The label's measured size drives the image, so the text gets 10 pixels of padding
            // inside a rectangle that is 20 pixels larger.
            ImageComponent cmpBubble = new ImageComponent(MakeThoughtBubbleImage(lblThought.Size));
            lblThought.IsVisible = true;
            cmpBubble.IsVisible = true;
            lblThought.Location = new Point(10, 10);
            AddChild(cmpBubble);
            AddChild(lblThought);
            Size = cmpBubble.Size;
        }

        /// <summary>
        /// Creates a thought bubble image for content of the given size,
        /// including the pointer below the bubble.
        /// </summary>
        /// <param name="size">Size of thought bubble to create</param>
        /// <returns>Thought bubble image</returns>
        public static Bitmap MakeThoughtBubbleImage(Size size)
        {
            Color bgColor = Color.FromArgb(255, 255, 204);
            Color fgColor = Color.DarkBlue;
            Brush background = new SolidBrush(bgColor);
            Pen foreground = new Pen(fgColor);
            // The canvas is 25 wider and 50 taller than the content, leaving room for the pointer.
            // An 80x20 label gives a 105x70 bitmap holding a 100x40 rounded rectangle.
            Bitmap image = new Bitmap(size.Width + 25, size.Height + 50);
            Graphics g = Graphics.FromImage(image);
            ExtendedGraphics eg = new ExtendedGraphics(g);
            GraphicsPath pointer = MakePointer(size.Width + 25, size.Height + 50);
            g.FillPath(background, pointer);
            g.DrawPath(foreground, pointer);
            eg.FillRoundedRectangle(background, 0, 0, size.Width + 20, size.Height + 20, 10);
            eg.DrawRoundedRectangle(foreground, 0, 0, size.Width + 20, size.Height + 20, 10);
            // The drawing objects are disposed here, but the bitmap is returned undisposed and
            // belongs to the caller.
            pointer.Dispose();
            g.Dispose();
            foreground.Dispose();
            background.Dispose();
            return image;
        }

        protected override void RenderSelf(System.Drawing.Rectangle coordinates, Tortadex.Graphics.Animation.IRenderParameters parameters)
        {
        }
    }
}
