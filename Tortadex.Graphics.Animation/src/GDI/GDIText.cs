using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.Graphics.Animation.GDI
{
	/// <summary>
	/// Text drawn on a GDI Graphics taken from GDIRenderParameters, in its colour and font, with its
	/// top-left corner at the destination.
	/// </summary>
	public class GDIText : AbstractText
	{
		public GDIText(System.String text, Color c, Font f) : base(text, c, f)
		{
		}

		/// <summary>
		/// Nothing is cached: Render reads the text, colour and font each time.
		/// </summary>
		public override void UpdateText()
		{
		}

		public override void Render(Rectangle destination, IRenderParameters parameters)
		{
			GDIRenderParameters p = (GDIRenderParameters)parameters;
			SolidBrush brush = new SolidBrush(GetColor());
			p.getGraphics().DrawString(GetText(), GetFont(), brush, destination.X, destination.Y);
			brush.Dispose();
		}
	}
}
