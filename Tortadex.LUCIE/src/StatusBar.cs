/*
 * Draws a horizontal fill bar from an optional left end image, a row of repeated filler tiles and
 * an optional right end image. The end images are child components, while the tiled bar is drawn
 * directly by RenderSelf. Setting CurrentValue or MaximumValue resizes the tile row in proportion
 * to the value, then moves the right end so it follows the bar.
 */
using System;
using System.Drawing;

using Tortadex.Graphics.Animation;

namespace Tortadex.LUCIE
{
	public class StatusBar : AbstractComponent
	{
		int mMaximumValue;
		int mCurrentValue;

		int mLeftOffset;
		AbstractComponent mRightEnd;
		TiledFrame mBar;

		/// <summary>
		/// The height becomes the tallest of the two end images and one filler tile. The width
		/// stays at its current value, so Size should be set before values for the bar to get any
		/// room.
		/// </summary>
		public StatusBar(Bitmap leftEnd, Bitmap barFiller, Bitmap rightEnd)
		{
			int height = 0;
			if (leftEnd == null)
				mLeftOffset = 0;
			else
			{
				mLeftOffset = leftEnd.Width;

				ImageComponent leftEndImageComponent = new ImageComponent(leftEnd);
				leftEndImageComponent.Location = new Point(0, 0);
				leftEndImageComponent.IsVisible = true;
				this.AddChild(leftEndImageComponent);
				height = Math.Max(height, leftEndImageComponent.Size.Height);
			}

			if (rightEnd == null)
				mRightEnd = null;
			else
			{
				mRightEnd = new ImageComponent(rightEnd);
				// The right end starts against the left end until ProcessValueUpdate moves it past
				// the bar.
				mRightEnd.Location = new Point(mLeftOffset, 0);
				mRightEnd.IsVisible = true;
				this.AddChild(mRightEnd);
				height = Math.Max(height, mRightEnd.Size.Height);
			}

			mBar = new TiledFrame();
			IFrame blankBarFrame = AnimationFactory.getInstance().makeBlankFrame();
			blankBarFrame.initialize(new Point(0, 0), barFiller);
			mBar.ChildRenderable = blankBarFrame;
			// The grid width counts tiles, so the bar starts with none.
			mBar.GridSize = new Size(0, 1);

			height = Math.Max(height, mBar.GetSize().Height);

			Size s = this.Size;
			s.Height = height;
			this.Size = s;
		}

		public int MaximumValue { get { return mMaximumValue; } set { mMaximumValue = value; mCurrentValue = Math.Min(mCurrentValue, value); ProcessValueUpdate(); } }
		public int CurrentValue { get { return mCurrentValue; } 
			// Values are only capped above by MaximumValue.
			set { if (mCurrentValue == value) return; mCurrentValue = Math.Min(value, MaximumValue); ProcessValueUpdate(); } }


		void ProcessValueUpdate()
		{
			double barspace = (this.Size.Width - mLeftOffset - (mRightEnd == null ? 0 : mRightEnd.Size.Width));
			double percent = (double)CurrentValue / MaximumValue;

			// At or below 0.1% full, or with no maximum, the whole bar, end images included, is
			// hidden and the tile count is left unchanged.
			if (MaximumValue == 0 || percent <= 0.001)
			{
				IsVisible = false;
				return;
			}
			IsVisible = true;

			barspace *= percent;

			// For example, width 100 with 10-pixel end images leaves 80; at 50 of 100 that gives
			// 40, which with 8-pixel tiles makes 5 tiles.
			int tiles = (int)Math.Floor(barspace / mBar.ChildRenderable.GetSize().Width);

			Size s = mBar.GridSize;
			s.Width = tiles;
			mBar.GridSize = s;

			if (mRightEnd != null)
			{
				Point p = mRightEnd.Location;
				p.X = mLeftOffset + mBar.GetSize().Width;
				mRightEnd.Location = p;
			}
		}

		protected override void RenderSelf(Rectangle coordinates, IRenderParameters parameters)
		{
			// Only the bar is drawn here; the end images are children drawn by the base Render.
			coordinates.X += mLeftOffset;
			mBar.Render(coordinates, parameters);
			coordinates.X -= mLeftOffset;
		}
	}
}
