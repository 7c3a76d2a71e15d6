/*
 * Installs a GDI animation factory, then runs the frame viewer form until it closes.
 */
using System;
using System.Windows.Forms;
using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;

namespace FramesetViewer 
{
	public class Runner
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment for its UI thread.
		/// </summary>
		[STAThread]
		public static void Main(string[] args) 
		{
			AnimationFactory.setInstance(new GDIAnimationFactory());
			Application.Run(new FrameView());
		}
	}
}
