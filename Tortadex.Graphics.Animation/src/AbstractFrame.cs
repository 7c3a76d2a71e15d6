/*
 * Base class for a single animation frame. initialize records the anchor and the bitmap's size,
 * then passes the bitmap to the subclass's initializeFromBitmap and returns its result. GetSize
 * reports the recorded size, and subclasses do the drawing.
 */
using System.Drawing;

using com.ms.vjsharp;
using Tortadex.Graphics.Animation;
 
namespace Tortadex.Graphics.Animation
{
	public abstract class AbstractFrame : AbstractRenderable, IFrame
	{
		private Point m_AnchorPoint;
		private Size m_FrameSize;

		public AbstractFrame()
		{
			m_AnchorPoint = new Point(0, 0);
			m_FrameSize = new Size(0, 0);
		}
		
		public abstract bool initializeFromBitmap(System.Drawing.Bitmap image);
		
		public abstract override void Render(Rectangle destination, IRenderParameters parameters);
		
		public abstract Bitmap getFrameImage();
		
		public virtual Point getAnchorPoint()
		{
			return m_AnchorPoint;
		}
		
		public virtual void  setAnchorPoint(Point p)
		{
			m_AnchorPoint = p;
		}
		
		public virtual bool initialize(Point anchor, System.Drawing.Bitmap image)
		{
			setAnchorPoint(anchor);
			// The size is recorded before the subclass sees the bitmap, so GetSize is set even
			// when initializeFromBitmap returns false.
			m_FrameSize.Width = image.Width;
			m_FrameSize.Height = image.Height;
			return initializeFromBitmap(image);
		}
		
		public override Size GetSize()
		{
			return m_FrameSize;
		}
	}
}
