using System;

namespace Tortadex.Logic.Physics
{
    /// <summary>
    /// Mutable 3D point; z is carried through but most physics code ignores it.
    /// </summary>
    public class Point
    {
        private float xval, yval, zval;

        public Point()
        {
        }

        public Point(float fX, float fY, float fZ)
        {
            this.x = fX;
            this.y = fY;
            this.z = fZ;
        }

        public float x
        {
            get { return this.xval; }
            set { this.xval = value; }
        }

        public float y
        {
            get { return this.yval; }
            set { this.yval = value; }
        }

        public float z
        {
            get { return this.zval; }
            set { this.zval = value; }
        }

        public void PrintPoint()
        {
            Console.WriteLine(this.ToString());
        }

        /// <summary>
        /// Adds one point to another, mostly used for vector additions
        /// </summary>
        /// <param name="otherPoint">The point you want to add to the current point</param>
        /// <returns>A new point representing the results of the addition</returns>
        public Point Add(Point otherPoint)
        {
            // Returns a new Point and leaves both operands unchanged.
            return new Point(this.x + otherPoint.x, this.y + otherPoint.y, this.z + otherPoint.z);
        }

        override public string ToString()
        {
            return "Point:\n"
                    + "  x = " + this.x
                    + "  y = " + this.y
                    + "  z = " + this.z;
        }

    }
}
