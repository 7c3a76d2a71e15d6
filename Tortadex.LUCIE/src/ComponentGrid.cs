using System;
using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.LUCIE
{
	/// <summary>
	/// A Grid which lines up items either in a Row or Column.
	/// </summary>
	public class ComponentGrid : AbstractComponent
	{
		private Layout mLayout;

		/// <summary>
		/// Instantiates a grid with a particular layout.
		/// </summary>
		/// <param name="l">The layout for the Grid (either <see cref="Layout.Column"/> or 
		/// <see cref="Layout.Row"/>)</param>
		public ComponentGrid(Layout l)
		{
			// Runs before the ChildrenChanged handler is attached; with no children yet, this only
			// sets the Size.
			this.Layout = l;

			// Re-laying out on every add or remove keeps child positions and the grid Size
			// consistent with Children.
			ChildrenChanged += new ChildCallback(ComponentGrid_ChildrenChanged);
		}

		private void ComponentGrid_ChildrenChanged(AbstractComponent sender, AbstractComponent child)
		{
			LayOutComponents();
		}

		/// <summary>
		/// Gets and sets the layout of the Grid (either <see cref="Layout.Column"/> or 
		/// <see cref="Layout.Row"/>)
		/// </summary>
		public Layout Layout
		{
			get { return mLayout; }
			// Changing the layout immediately repositions all children.
			set { mLayout = value; LayOutComponents(); }
		}

		/// <summary>
		/// Arranges the children according to the current layout.
		/// </summary>
		private void LayOutComponents()
		{
			// Children are packed from the grid's origin in list order, with no spacing between
			// them.
			Point nextLocation = new Point(0, 0);
			int maxSize = 0;

			foreach (AbstractComponent c in Children)
			{
				// Later changes to a child's Size do not re-run this, so the children only move on
				// the next add, remove or Layout change.
				c.Location = nextLocation;

				switch (Layout)
				{
					case Layout.Column:
						maxSize = Math.Max(maxSize, c.Size.Width);
						nextLocation.Y += c.Size.Height;
						break;
					case Layout.Row:
						maxSize = Math.Max(maxSize, c.Size.Height);
						nextLocation.X += c.Size.Width;
						break;
				}
			}

			// The grid's size is the sum along the layout axis and the maximum across it. For
			// example, a column holding 30x10 and 50x20 children becomes 50x30.
			switch (Layout)
			{
				case Layout.Column:
					this.Size = new Size(maxSize, nextLocation.Y); break;
				case Layout.Row:
					this.Size = new Size(nextLocation.X, maxSize); break;
			}
		}

		protected override void RenderSelf(Rectangle coordinates, IRenderParameters parameters)
		{
		}
	}
}
