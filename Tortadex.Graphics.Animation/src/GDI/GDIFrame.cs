/*
 * Frame that keeps its bitmap and draws it with the Graphics held in GDIRenderParameters, shifted
 * so the anchor pixel lands on the given coordinates.
 */
using System;
using System.Drawing;

using com.ms.vjsharp;
using Tortadex.Graphics.Animation;
 
namespace Tortadex.Graphics.Animation.GDI 
{
	public class GDIFrame : AbstractFrame 
	{
		private Bitmap m_FrameImage;
		
		public override bool initializeFromBitmap(System.Drawing.Bitmap image)
		{
			// The bitmap is stored, not copied, so it must stay alive as long as the frame does.
			m_FrameImage = image;
			return m_FrameImage != null;
		}
		
		public override Bitmap getFrameImage()
		{
			return m_FrameImage;
		}
		
		public override Size GetSize()
		{
			return m_FrameImage.Size;
		}

		public virtual int getImageWidth()
		{
			return m_FrameImage.Width;
		}
		
		public virtual int getImageHeight()
		{
			return m_FrameImage.Height;
		}
		
		public override void Render(Rectangle coordinates, IRenderParameters
			 @params)
		{
			GDIRenderParameters p = (GDIRenderParameters)@params;
			// Example: a frame with anchor (8, 16) drawn at (100, 100) puts the image's top-left
			// corner at (92, 84).
			System.Int32 xRender = coordinates.X - getAnchorPoint().X;
			System.Int32 yRender = coordinates.Y - getAnchorPoint().Y;
			if (coordinates.Size.Equals(System.Drawing.Size.Empty))
			{
				p.getGraphics().DrawImageUnscaled(m_FrameImage, xRender, yRender);
			}
			else
			{
				// A non-empty destination clips instead of scaling: a 40×30 image drawn into a
				// 20×50 rectangle shows its top-left 20×30 pixels at natural size.
				System.Int32 width = System.Math.Min(m_FrameImage.Width, coordinates.
					Width);
				System.Int32 height = System.Math.Min(m_FrameImage.Height, coordinates.
					Height);
				System.Drawing.Rectangle drawArea = new System.Drawing.Rectangle(0, 0, width
					, height);
				p.getGraphics().DrawImage(m_FrameImage, xRender, yRender, drawArea, System.Drawing.GraphicsUnit
					.Pixel);
			}
		}
	}
}
