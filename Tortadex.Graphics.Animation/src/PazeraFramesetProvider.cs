/*
 * Reads and writes sprite sheets laid out as a grid of cells marked with four control colours.
 * fillFrameset reads the colours from the rightmost column and splits the sheet into cells at
 * bound-coloured pixels on row 0 and column 0. Within each cell it reads the frame's extent and
 * anchor from markers on the cell's top row and left column, then copies the frame out with
 * bound-coloured pixels made transparent. exportFrameset writes this layout as a single row of
 * cells.
 */
using System;
using System.Collections;
using System.Drawing;

using com.ms.vjsharp;
using Tortadex.Graphics.Animation;

namespace Tortadex.Graphics.Animation
{
	public class PazeraFramesetProvider : IFramesetProvider
	{
		public virtual void fillFrameset(Frameset frameSet, Bitmap source)
		{
			ControlColors controlColors = new ControlColors(source);
			System.Collections.IList vertical = findVerticalBounds(source, controlColors);
			System.Collections.IList horizontal = findHorizontalBounds(source, controlColors);
			System.Collections.IList rectangles = boundsToRectangles(horizontal, vertical);

			System.Collections.IEnumerator it = rectangles.GetEnumerator();
			while (it.MoveNext())
			{
				System.Drawing.Rectangle rect = (System.Drawing.Rectangle)it.Current;

				// A cell with no inside marker comes back with zero width or height and is
				// skipped.
				System.Drawing.Rectangle realRect = findRealBounds(source, controlColors, rect);
				if (realRect.Width < 1 || realRect.Height < 1)
					continue;

				System.Drawing.Point anchor = findAnchor(source, controlColors, rect);
				// The anchor is found in sheet coordinates and made relative to the frame: an
				// anchor marker at x 2 with the frame starting at x 1 gives anchor.X 1.
				anchor.X -= realRect.X;
				anchor.Y -= realRect.Y;

				System.Drawing.Bitmap frameMap = extractFrame(source, controlColors, realRect);
				// Only the copied bitmap changes; the sheet itself is left as it was.
				frameMap.MakeTransparent(controlColors.bound);
				
				frameSet.addFrame(frameMap, anchor);
			}
		}
		
		/// <summary>
		/// Writes the frames side by side in one row of cells, in the layout fillFrameset reads:
		/// the control colours in the top four pixels of the rightmost column, a bound-coloured
		/// pixel on row 0 at the left edge of every cell and on column 0 at the top, and each
		/// frame's start (inside), end (outside) and anchor marked on its cell's top row and left
		/// column. Transparent pixels are written in the bound colour, which reads back as
		/// transparent. An anchor on the frame's first row or column, or just past its last one,
		/// falls on the inside or outside marker and cannot be marked: it reads back as the far
		/// edge of the cell.
		/// </summary>
		public virtual void exportFrameset(Frameset frameset, System.String filename)
		{
			System.Drawing.Color bound = System.Drawing.Color.FromArgb(255, 0, 255);
			System.Drawing.Color inside = System.Drawing.Color.FromArgb(0, 255, 0);
			System.Drawing.Color anchor = System.Drawing.Color.FromArgb(255, 0, 0);
			System.Drawing.Color outside = System.Drawing.Color.FromArgb(0, 0, 255);
			System.Drawing.Color background = System.Drawing.Color.FromArgb(255, 255, 255);

			System.Int32 count = frameset.getFrameCount();
			System.Drawing.Rectangle[] frameRects = new System.Drawing.Rectangle[count];
			System.Int32[] cellLefts = new System.Int32[count];
			// Starting the width at 1 places the first cell at column 0 and leaves the final
			// column, after all cells, for the control colours. Starting the height at 4 makes
			// room for all four control pixels.
			System.Int32 width = 1;
			System.Int32 height = 4;
			for (System.Int32 i = 0; i < count; i++)
			{
				IFrame frame = frameset.getFrameAt(i);
				Bitmap image = frame.getFrameImage();
				System.Drawing.Point a = frame.getAnchorPoint();
				// Room before the frame so that a negative anchor lands inside the cell, but never
				// on its first column or row, which hold the markers.
				System.Int32 left = System.Math.Max(1, 1 - a.X);
				System.Int32 top = System.Math.Max(1, 1 - a.Y);
				cellLefts[i] = width - 1;
				frameRects[i] = new System.Drawing.Rectangle(cellLefts[i] + left, top, image.Width, image.Height);
				// Each cell spans left + max(width, anchor x) + 1 columns, and the last of these
				// holds the outside marker. Example: a 3×2 frame anchored at (1, 1) gets left 1,
				// top 1 and frame rectangle (1, 1, 3, 2), in a sheet 6 wide and 4 tall whose
				// column 5 holds the control colours.
				width += left + System.Math.Max(image.Width, a.X) + 1;
				height = System.Math.Max(height, top + System.Math.Max(image.Height, a.Y) + 1);
			}

			Bitmap sheet = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(sheet);
			graph.Clear(background);
			graph.Dispose();
			// This top-right control pixel is itself bound-coloured, so the reader's scan of row 0
			// ends the last cell here.
			sheet.SetPixel(width - 1, 0, bound);
			sheet.SetPixel(width - 1, 1, inside);
			sheet.SetPixel(width - 1, 2, anchor);
			sheet.SetPixel(width - 1, 3, outside);
			sheet.SetPixel(0, 0, bound);

			for (System.Int32 i = 0; i < count; i++)
			{
				IFrame frame = frameset.getFrameAt(i);
				Bitmap image = frame.getFrameImage();
				System.Drawing.Point a = frame.getAnchorPoint();
				System.Drawing.Rectangle r = frameRects[i];
				System.Int32 cellLeft = cellLefts[i];

				sheet.SetPixel(cellLeft, 0, bound);
				sheet.SetPixel(r.Left, 0, inside);
				sheet.SetPixel(r.Right, 0, outside);
				sheet.SetPixel(cellLeft, r.Top, inside);
				sheet.SetPixel(cellLeft, r.Bottom, outside);
				if (a.X != 0 && a.X != r.Width)
					sheet.SetPixel(r.Left + a.X, 0, anchor);
				if (a.Y != 0 && a.Y != r.Height)
					sheet.SetPixel(cellLeft, r.Top + a.Y, anchor);

				for (System.Int32 y = 0; y < r.Height; y++)
				{
					for (System.Int32 x = 0; x < r.Width; x++)
					{
						System.Drawing.Color c = image.GetPixel(x, y);
						sheet.SetPixel(r.Left + x, r.Top + y, c.A == 0 ? bound : c);
					}
				}
			}

			sheet.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
			sheet.Dispose();
		}

		/// <summary>
		/// Collects the x of every bound-coloured pixel on row 0. The last entry is always width -
		/// 1, because the control pixel there has the bound colour, so that column belongs to no
		/// cell. Example: bound pixels at 0, 4 and 9 in a sheet 10 wide give [0, 4, 9].
		/// </summary>
		private System.Collections.IList findVerticalBounds (Bitmap source, ControlColors colors)
		{
			System.Collections.IList result = new System.Collections.ArrayList();
			System.Int32 width = source.Width;

			for (int it = 0; it < width; it ++)
			{
				it = firstHorizontalInstance(source, colors.bound, it, width, 0);
				result.Add(it);
			}
			
			return result;
		}
		
		/// <summary>
		/// Same scan down column 0, but the bottom pixel is not fixed. When no bound pixel lies
		/// below the last one found, the image height is added as the closing edge: in a sheet 20
		/// tall with a bound pixel only at (0, 0), the result is [0, 20].
		/// </summary>
		private System.Collections.IList findHorizontalBounds (Bitmap source, ControlColors colors)
		{
			System.Collections.IList result = new System.Collections.ArrayList();
			System.Int32 height = source.Height;
			
			for (int it = 0; it < height; it ++)
			{
				it = firstVerticalInstance(source, colors.bound, it, height, 0);
				result.Add(it);
			}
			
			return result;
		}
		
		/// <summary>
		/// Returns the x of the first pixel of colour c on row y within [start, stop), or stop when
		/// there is none, and callers treat stop as "not found".
		/// </summary>
		private System.Int32 firstHorizontalInstance(Bitmap source, System.Drawing.Color c, System.Int32 start, System.Int32 stop, System.Int32 y)
		{
			System.Int32 x = 0;
			for (x=start; x<stop; x++)
			{
				if (source.GetPixel(x, y).Equals(c))
					break;
			}
			return x;
		}
		
		private System.Int32 firstVerticalInstance(Bitmap source, System.Drawing.Color c, System.Int32 start, System.Int32 stop, System.Int32 x)
		{
			System.Int32 y = 0;
			for (y=start; y<stop; y++)
			{
				if (source.GetPixel(x, y).Equals(c))
					break;
			}
			return y;
		}
		
		/// <summary>
		/// Each pair of neighbouring edges makes one cell, row by row: vertical [0, 4, 9] and
		/// horizontal [0, 20] give (0, 0, 4, 20) and (4, 0, 5, 20). A cell includes its bound
		/// column and bound row, where its markers sit.
		/// </summary>
		private System.Collections.IList boundsToRectangles (System.Collections.IList 
			horizontal, System.Collections.IList vertical)
		{
			System.Collections.IList ret = new System.Collections.ArrayList();
			
			for (int a = 0; a < horizontal.Count - 1; a ++)
			{
				for (int b = 0; b < vertical.Count - 1; b ++)
				{
					System.Int32 left = (System.Int32)vertical[b];
					System.Int32 right = (System.Int32)vertical[b+1];
					System.Int32 top = (System.Int32)horizontal[a];
					System.Int32 bottom = (System.Int32)horizontal[a+1];
					ret.Add(new System.Drawing.Rectangle(left, top, right - left, 
						bottom - top));
				}
			}
			
			return ret;
		}
		
		private System.Drawing.Point findAnchor (Bitmap source, ControlColors
			colors, System.Drawing.Rectangle reference)
		{
			// If a marker is missing, the cell's right or bottom edge is used for that coordinate.
			System.Int32 x = firstHorizontalInstance(source, colors.anchor, 
				reference.Left, 
				reference.Right, 
				reference.Top);
			System.Int32 y = firstVerticalInstance(source, colors.anchor,
				reference.Top, 
				reference.Bottom, 
				reference.Left);
			return new System.Drawing.Point(x, y);
		}
		
		private System.Drawing.Bitmap extractFrame(Bitmap source, ControlColors 
			colors, System.Drawing.Rectangle reference)
		{
			// Copies the frame region at 1:1 into a new bitmap, so the frame outlives the sheet.
			Bitmap ret = new Bitmap(reference.Width, reference.Height);
			System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(ret);
			graph.DrawImage(source, new System.Drawing.Rectangle(0, 0, reference.Width, 
				reference.Height), reference, System.Drawing.GraphicsUnit.Pixel);
			graph.Dispose();
			return ret;
		}
		
		private System.Drawing.Rectangle findRealBounds (Bitmap source, ControlColors colors, 
			System.Drawing.Rectangle reference)
		{
			// Left and top come from the first inside markers on the cell's top row and left
			// column. Right and bottom come from the first outside markers after them, so the
			// rectangle excludes the outside column and row: inside at x 1 and outside at x 4 give
			// left 1 and width 3.
			System.Int32 left = firstHorizontalInstance(source, colors.inside, 
				reference.Left, 
				reference.Right, 
				reference.Top);
			System.Int32 top = firstVerticalInstance(source, colors.inside,
				reference.Top, 
				reference.Bottom, 
				reference.Left);
			System.Int32 right = firstHorizontalInstance(source, colors.outside, 
				left, 
				reference.Right, 
				reference.Top);
			System.Int32 bottom = firstVerticalInstance(source, 
				colors.outside,
				top,
				reference.Bottom, 
				reference.Left);
			return new System.Drawing.Rectangle(left, top, right - left, bottom - top);
		}

		
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
		private class ControlColors
		{
			public System.Drawing.Color bound;
			public System.Drawing.Color inside;
			public System.Drawing.Color anchor;
			public System.Drawing.Color outside;
			
			/// <summary>
			/// In order, the top four pixels of the rightmost column give bound, inside, anchor and
			/// outside.
			/// </summary>
			public ControlColors(Bitmap img)
			{
				System.Int32 width = img.Width;
				this.bound = img.GetPixel(width - 1, 0);
				this.inside = img.GetPixel(width - 1, 1);
				this.anchor = img.GetPixel(width - 1, 2);
				this.outside = img.GetPixel(width - 1, 3);
			}
		}
	}
}
