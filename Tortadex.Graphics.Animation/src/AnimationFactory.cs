/*
 * Global abstract factory for frames and text. An implementation is installed with setInstance and
 * read back with getInstance, which returns null until then. Frameset.addFrame(Bitmap, Point)
 * depends on a factory being installed.
 */
using System;
using System.Drawing;

using com.ms.vjsharp;

namespace Tortadex.Graphics.Animation
{
	public abstract class AnimationFactory 
	{
		private static AnimationFactory mg_Instance;
		
		public AnimationFactory() 
		{

		}
		
		
		public static AnimationFactory getInstance()
		{
			return mg_Instance;
		}

		public static void setInstance(AnimationFactory factory)
		{
			mg_Instance = factory;
		}
		
		public abstract IFrame makeBlankFrame();
		public abstract AbstractText makeText(System.String text, 
			Color c, Font f);
	}
}
