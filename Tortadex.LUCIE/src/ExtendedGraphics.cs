using System.Drawing;
using System.Drawing.Drawing2D;

namespace Tortadex.Utilities.Graphics
{
	/// <summary>
	/// Shapes that System.Drawing.Graphics lacks, drawn on the Graphics it is given.
	/// </summary>
	public class ExtendedGraphics
	{
		private System.Drawing.Graphics mGraphics;

		public ExtendedGraphics(System.Drawing.Graphics graphics)
		{
			mGraphics = graphics;
		}

		public void FillRoundedRectangle(Brush brush, float x, float y, float width, float height, float radius)
		{
			GraphicsPath path = RoundedRectangle(x, y, width, height, radius);
			mGraphics.FillPath(brush, path);
			path.Dispose();
		}

		public void DrawRoundedRectangle(Pen pen, float x, float y, float width, float height, float radius)
		{
			GraphicsPath path = RoundedRectangle(x, y, width, height, radius);
			mGraphics.DrawPath(pen, path);
			path.Dispose();
		}

		/// <summary>
		/// A rectangle whose corners are quarter circles of the given radius.
		/// </summary>
		private static GraphicsPath RoundedRectangle(float x, float y, float width, float height, float radius)
		{
			float d = radius * 2;
			GraphicsPath path = new GraphicsPath();
			path.AddArc(x, y, d, d, 180, 90);
			path.AddArc(x + width - d, y, d, d, 270, 90);
			path.AddArc(x + width - d, y + height - d, d, d, 0, 90);
			path.AddArc(x, y + height - d, d, d, 90, 90);
			path.CloseFigure();
			return path;
		}
	}
}
