/*
 * Reads frames from a source bitmap into a frameset, and writes a frameset to a file.
 */
using System;

using Tortadex.Graphics.Animation;

namespace Tortadex.Graphics.Animation
{
	public interface IFramesetProvider 
	{
		void fillFrameset(Frameset frameSet, System.Drawing.Bitmap source);
		void exportFrameset(Frameset frameset, System.String filename);
	}
}
