/*
 * GDI+ factory that makes GDIFrame frames and GDIText text.
 */
using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.Graphics.Animation.GDI
{
	public class GDIAnimationFactory : AnimationFactory
	{
		public override IFrame makeBlankFrame ()
		{
			return new GDIFrame();
		}
		
		public override AbstractText makeText (string text, Color c, Font f)
		{
			return new GDIText(text, c, f);
		}
	}
}
