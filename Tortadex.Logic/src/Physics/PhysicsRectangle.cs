/*
 * An integer axis-aligned rectangle with a text description, used as a collision bounding box,
 * that can test for overlap, shrink itself to the overlap with another rectangle, and report an
 * action for an object it meets, which by default is to do nothing.
 */
using System;
using Tortadex.Graphics.Animation;

namespace Tortadex.Logic.Physics
{
	/// <summary>
	/// These attributes let XmlSerializer write and read RectangleWall and RectangleFloor wherever
	/// a PhysicsRectangle is expected.
	/// </summary>
	[System.Xml.Serialization.XmlInclude(typeof(RectangleWall))]
	[System.Xml.Serialization.XmlInclude(typeof(RectangleFloor))]
	public class PhysicsRectangle
	{
		int iX;
		int iY;
		int iHeight;
		int iWidth;
		private string strDescription = "";

		public int X
		{
			get
			{
				return this.iX;
			}
			set
			{
				this.iX = value;
			}
		}
		
		public int Y
		{
			get
			{
				return this.iY;
			}
			set
			{
				this.iY = value;
			}
		}

		public int Width
		{
			get
			{
				return this.iWidth;
			}
			set
			{
				this.iWidth = value;
			}
		}

		public int Height
		{
			get
			{
				return this.iHeight;
			}
			set
			{
				this.iHeight = value;
			}
		}

		public string Description
		{
			get
			{
				return this.strDescription;
			}
			set
			{
				this.strDescription = value;
			}
		}

		public PhysicsRectangle()
		{
		}

		public PhysicsRectangle(int x, int y, int width, int height)
		{
			this.iX = x;
			this.iY = y;
			this.iWidth = width;
			this.iHeight = height;
		}

		/// <summary>
		/// Uses the width and height of whichever rectangle starts first on each axis (this one on
		/// ties); touching edges do not count, so this at X 0 with width 10 and rect at X 10 gives
		/// a distance of 10, which is not below 10, and returns false.
		/// </summary>
		public bool IntersectsWith(PhysicsRectangle rect)
		{
			int width, height;

			if (this.iX > rect.iX)
			{
				width = rect.Width;
			}
			else
			{
				width = this.Width;
			}

			if (this.iY > rect.iY)
			{
				height = rect.Height;
			}
			else
			{
				height = this.Height;
			}

			if (Math.Abs(this.iX - rect.iX) < width && Math.Abs(this.iY - rect.iY) < height)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces this rectangle with the overlap and leaves it unchanged if there is none; this
		/// (0,0,10,10) with rect (5,3,10,10) becomes (5,3,5,7). The right and bottom variables
		/// first hold the test width and height, then the overlap size.
		/// </summary>
		public void Intersect(PhysicsRectangle rect)
		{
			int left, right, top, bottom;
			//
			// Get the width of the shaded intersect area
			//
			if (this.iX > rect.iX)
			{
				right = rect.Width;
			}
			else
			{
				right = this.Width;
			}

			if (this.iY > rect.iY)
			{
				bottom = rect.Height;
			}
			else
			{
				bottom = this.Height;
			}
			//
			// If there is some intersection
			//
			if (Math.Abs(this.iX - rect.iX) < right && Math.Abs(this.iY - rect.iY) < bottom)
			{
				//
				// our X is bigger, we are more to the right
				//
				if (this.X > rect.X)
				{
					left = this.X;
				}
				else
				{
					left = rect.X;
				}

				if (this.X + this.Width > rect.X + rect.Width)
				{
					right = rect.X + rect.Width - left;
				}
				else
				{
					right = this.X + this.Width - left;
				}

				// top takes the larger Y, the overlap's upper edge.
				if (this.Y > rect.Y)
				{
					top = this.Y;
				}
				else
				{
					top = rect.Y;
				}

				if (this.Y + this.Height > rect.Y + rect.Height)
				{
					bottom = rect.Y + rect.Height - top;
				}
				else
				{
					bottom = this.Y + this.Height - top;
				}

				this.iX = left;
				this.iY = top;
				this.iWidth = right;
				this.iHeight = bottom;
			}
		}

		/// <summary>
		/// Subclasses override this to react to an object inside them; the base rectangle returns
		/// DoNothing.
		/// </summary>
		public virtual int intersectionAction(PhysicsObject po)
		{
			return (int)PhysicsSettings.enumActions.DoNothing;
		}
	}
}
