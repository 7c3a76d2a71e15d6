/*
 * Frameset provider for multi-frame images such as animated GIFs. Each frame becomes its own
 * bitmap anchored at (0, 0), and export always throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Tortadex.Graphics.Animation;

namespace Tortadex.Graphics.Animation
{
	public class SimpleFramesetProvider : IFramesetProvider
	{
		public virtual void fillFrameset(Frameset frameSet, Bitmap source)
		{
			FrameDimension frameDimension = new 
				FrameDimension(source.FrameDimensionsList[0]);

			System.Int32 count = source.GetFrameCount(FrameDimension.Time);
			
			for (System.Int32 i=0; i<count; i++)
			{
				// Each frame is saved to its own stream and reloaded, which gives a bitmap
				// independent of the source that FramesetManager disposes. The stream is left
				// open, as Image.FromStream requires for the bitmap's lifetime.
				MemoryStream ms = new MemoryStream();
				source.SelectActiveFrame(frameDimension, i);
				source.Save(ms, ImageFormat.Bmp);
				ms.Position = 0;
				frameSet.addFrame(
					(Bitmap) Bitmap.FromStream(ms), 
					new Point(0,0));
			}
		}
		
		public virtual void exportFrameset(Frameset frameset, System.String filename)
		{
			throw new System.NotImplementedException (
				"Sorry, but at this point, .NET cannot " +
				"generate animated GIFs. Please try one " +
				"of the other Frameset Providers.");
		}
	}
 
}
