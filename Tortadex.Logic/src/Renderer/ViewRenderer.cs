using System.Drawing;
using System.Drawing.Drawing2D;

using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;
using Tortadex.Logic;

namespace Tortadex.Renderer
{
	/// <summary>
	/// Draws a level's current stage with GDI: the stage's ViewCenter sits at the centre of the
	/// surface, and everything is scaled by the stage's ZoomFactor around it.
	/// </summary>
	public class ViewRenderer
	{
		public void Render(Level level, IRenderParameters parameters)
		{
			Stage stage = level.CurrStage;
			System.Drawing.Graphics g = ((GDIRenderParameters)parameters).getGraphics();
			GraphicsState saved = g.Save();
			RectangleF surface = g.VisibleClipBounds;
			g.TranslateTransform(surface.X + surface.Width / 2, surface.Y + surface.Height / 2);
			g.ScaleTransform(stage.ZoomFactor, stage.ZoomFactor);

			Logic.Physics.Point view = stage.ViewCenter;
			// Sorted by ParallaxFactor. A factor of 1 moves a background with the stage, its top-left
			// corner at the stage's origin; 0 keeps it centred on the view.
			foreach (LevelBackground background in stage.Backgrounds)
			{
				Logic.Physics.Point center = background.BackgroundCenter;
				float factor = (float)background.ParallaxFactor;
				Point position = new Point(
					(int)(-center.x - factor * (view.x - center.x)),
					(int)(-center.y - factor * (view.y - center.y)));
				background.BackgroundRenderable.Render(position, parameters);
				background.UpdateAnimation(1);
			}

			foreach (WorldObject actor in stage.actorList)
			{
				if (actor == null)
					break;
				RenderObject(actor, view, parameters);
			}

			g.Restore(saved);
		}

		/// <summary>
		/// Draws the object's current frame with its anchor on the object's Location, then its
		/// children; each animation moves on one step.
		/// </summary>
		private void RenderObject(WorldObject obj, Logic.Physics.Point view, IRenderParameters parameters)
		{
			FramesetAnimation animation = obj.Animation;
			if (animation != null)
			{
				Logic.Physics.Point location = obj.Location;
				animation.CurrentFrame.Render(new Point((int)(location.x - view.x), (int)(location.y - view.y)), parameters);
				animation.update(1);
			}
			foreach (ChildObject child in obj.Children)
			{
				RenderObject(child, view, parameters);
			}
		}
	}
}
