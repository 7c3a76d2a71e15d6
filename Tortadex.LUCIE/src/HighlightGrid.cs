using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.LUCIE
{
	/// <summary>
	/// A <see cref="ComponentGrid"/> which can "highlight" a particular 
	/// <see cref="AbstractComponent"/>.
	/// </summary>
	public class HighlightGrid : ComponentGrid
	{
		FramesetAnimation mHighlightAnimation;
		AbstractComponent mHighlightedComponent;

		Point mHighlightPosition;

		/// <summary>
		/// Instantiates a highlight grid with a particular layout.
		/// </summary>
		/// <param name="l">The layout for the Grid</param>
		public HighlightGrid(Layout l) : base(l) { }

		/// <summary>
		/// An animated Frameset which renders at the Highlighted component.
		/// </summary>
		public FramesetAnimation HighlightAnimation { get { return mHighlightAnimation; } set { mHighlightAnimation = value; } }
		/// <summary>
		/// Gets and sets the Component which is currently highlighted.  On being modified,
		/// this property will update the position at which the highlight is rendered.
		/// </summary>
		public AbstractComponent HighlightedComponent { get { return mHighlightedComponent; } set { mHighlightedComponent = value; UpdateHighlight(); } }


		/// <summary>
		/// The position is computed only when HighlightedComponent is assigned, from the child's
		/// Location and Size at that moment.
		/// </summary>
		private void UpdateHighlight()
		{
			if (HighlightedComponent != null)
			{
				// The marker is centred across the grid and on the child along the axis. For
				// example, in a column 80 wide, a child at Y 40 with height 20 gives (40, 50).
				switch (Layout)
				{
					case Layout.Column:
						mHighlightPosition.X = this.Size.Width / 2;
						mHighlightPosition.Y = HighlightedComponent.Location.Y + HighlightedComponent.Size.Height / 2;
						break;
					case Layout.Row:
						mHighlightPosition.X = HighlightedComponent.Location.X + HighlightedComponent.Size.Width / 2;
						mHighlightPosition.Y = this.Size.Height / 2;
						break;
				}
			}
		}

		protected override void RenderSelf(Rectangle coordinates, IRenderParameters parameters)
		{
			base.RenderSelf (coordinates, parameters);
			
			if (HighlightAnimation != null && HighlightedComponent != null)
			{
				// mHighlightPosition is relative to the grid, so offset this copy of coordinates
				// into the grid's own space.
				coordinates.Offset(mHighlightPosition);
				
				HighlightAnimation.CurrentFrame.Render(coordinates, parameters);
				// Advances the animation one step per render call, so its speed follows the frame
				// rate.
				HighlightAnimation.update(1);

				coordinates.Offset(-mHighlightPosition.X, -mHighlightPosition.Y);
			}
		}
	}
}
