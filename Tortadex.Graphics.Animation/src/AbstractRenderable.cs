/*
 * Base class for anything drawable. Subclasses supply a size and a Render that takes a rectangle,
 * and the Render that takes a point is built on that one.
 */
using System.Drawing;
 
using com.ms.vjsharp;
using Tortadex.Graphics.Animation;
 
namespace Tortadex.Graphics.Animation
{
    public abstract class AbstractRenderable : IRenderable
    {
        public abstract Size GetSize();
        public abstract void Render(Rectangle destination, IRenderParameters parameters);

        public virtual void Render(Point coordinates, IRenderParameters parameters)
        {
            // The point becomes a rectangle of empty size, and GDIFrame treats an empty size as
            // "draw unscaled".
            Render(new Rectangle(coordinates, System.Drawing.Size.Empty), parameters);
        }
    }
}
