/*
 * Draws one child renderable repeated across a grid of GridSize columns by rows, with each tile
 * offset by the child's size. ChildRenderable must be set before GetSize or Render is called.
 */
using System;
using System.Drawing;
 
using com.ms.vjsharp;
 
namespace Tortadex.Graphics.Animation 
{
	public class TiledFrame : AbstractRenderable
	{
		private Size mGridSize;
		private IRenderable mChildRenderable;
		public virtual Size GridSize
		{
			get
			{
				return mGridSize;
			}
			
			set
			{
				mGridSize = value;
			}
		}
		public virtual IRenderable ChildRenderable
		{
			get
			{
				return mChildRenderable;
			}
			
			set
			{
				mChildRenderable = value;
			}
		}
		
		public override Size GetSize()
		{
			Size childSize = ChildRenderable.GetSize();
			childSize.Width *= GridSize.Width;
			childSize.Height *= GridSize.Height;
			return childSize;
		}
		
		public override void Render(Rectangle destination, IRenderParameters parameters)
		{
			System.Int32 row = 0;
			while (row < GridSize.Height)
			{
				System.Int32 currentY = ChildRenderable.GetSize().Height * row;
				// Each pass adds its offset and then removes it, so destination keeps its origin.
				// Example: a 16×8 child on a 3×2 grid from (10, 20) is drawn at x 10, 26 and 42
				// and at y 20 and 28.
				destination.Y = destination.Y + currentY;
				System.Int32 column = 0;
				while (column < GridSize.Width)
				{
					System.Int32 currentX = ChildRenderable.GetSize().Width * column;
					destination.X += currentX;
					// Every tile receives the destination's width and height unchanged, so a
					// GDIFrame clips to them, or draws unscaled when they are empty.
					ChildRenderable.Render(destination, parameters);
					destination.X -= currentX;
					column++;
				}
				destination.Y -= currentY;
				row++;
			}
		}
	}
}
