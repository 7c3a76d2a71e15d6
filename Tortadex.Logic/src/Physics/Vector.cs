/*
 * A three-component float vector for velocities and geometry. Arithmetic comes in two forms:
 * static methods that write into a destination the caller supplies, and operators that return a
 * new Vector. The comparison operators follow different rules: >= compares lengths, while <=, <
 * and > test only the i and j components.
 */
using System;

namespace Tortadex.Logic.Physics
{
    public class Vector
    {
        private float ival, jval, kval;

        public float i
        {
            get { return this.ival; }
            set { this.ival = value; }
        }

        public float j
        {
            get { return this.jval; }
            set { this.jval = value; }
        }

        public float k
        {
            get { return this.kval; }
            set { this.kval = value; }
        }

        public float magnitude
        {
            get { return this.getMagnitude(); }
        }

        public void PrintVector()
        {
            Console.WriteLine(this.ToString());
        }

        override public string ToString()
        {
            return "Vector:\n"
                    + "  i = " + this.i
                    + "  j = " + this.j
                    + "  k = " + this.k;
        }
        
        private float getMagnitude()
        {
            return (float)Math.Sqrt(Math.Pow(this.i, 2) +
                                    Math.Pow(this.j, 2) +
                                    Math.Pow(this.k, 2));
        }

        public static Vector operator -(Vector v)
        {
            Vector negative = new Vector();

            negative.i = -v.i;
            negative.j = -v.j;
            negative.k = -v.k;

            return negative;
        }
        
        // Returns whether v1's magnitude is greater than or equal to v2's magnitude
        public static bool operator >=(Vector v1, Vector v2)
        {
            // Declared alongside <= because C# requires comparison operators in pairs; the two do
            // not test the same thing.
            return v1.magnitude >= v2.magnitude;
        }

        // Returns whether at least one dimension in v1 is less than or equal to v2's corresponding
        // dimension
        public static bool operator <=(Vector v1, Vector v2)
        {
            // k is ignored, and because of the OR, opposite tests can both be true: for (1,5) and
            // (2,3), v1 < v2 holds through i and v1 > v2 holds through j.
            return v1.i <= v2.i || v1.j <= v2.j;
        }

        // Returns whether at least one dimension in v1 is less than v2's corresponding
        // dimension
        public static bool operator <(Vector v1, Vector v2)
        {
            return v1.i < v2.i || v1.j < v2.j;
        }

        // Returns whether at least one dimension in v1 is greater than v2's corresponding
        // dimension
        public static bool operator >(Vector v1, Vector v2)
        {
            return v1.i > v2.i || v1.j > v2.j;
        }

        /// <summary>
        /// Writes the cross product into cross. cross must be a different object from vec1 and
        /// vec2, because its components are overwritten before the later lines read them. Triangle
        /// reads only k.
        /// </summary>
        public static void CrossMultVector(Vector vec1, Vector vec2, Vector cross)
        {
            cross.i = vec1.j * vec2.k - vec1.k * vec2.j;
            cross.j = vec1.k * vec2.i - vec1.i * vec2.k;
            cross.k = vec1.i * vec2.j - vec1.j * vec2.i;
        }

        /// <summary>
        /// dest may be the same object as src, because each component is read before it is written;
        /// the same holds for AddVectors and SubVectors.
        /// </summary>
        public static void ScalarMultVector(Vector dest, Vector src, float scalar)
        {
            dest.i = src.i * scalar;
            dest.j = src.j * scalar;
            dest.k = src.k * scalar;
        }

        public static Vector operator +(Vector src1, Vector src2)
        {
            Vector newDest = new Vector();
            Vector.AddVectors(newDest, src1, src2);
            return newDest;
        }

        public static Vector operator -(Vector src1, Vector src2)
        {
            Vector newDest = new Vector();
            Vector.SubVectors(newDest, src1, src2);
            return newDest;
        }

        public static void AddVectors(Vector dest, Vector src1, Vector src2)
        {
            dest.i = src1.i + src2.i;
            dest.j = src1.j + src2.j;
            dest.k = src1.k + src2.k;
        }

        public static void SubVectors(Vector dest, Vector src1, Vector src2)
        {
            dest.i = src1.i - src2.i;
            dest.j = src1.j - src2.j;
            dest.k = src1.k - src2.k;
        }

        /// <summary>
        /// Divides each component by the length: (3,4,0) has length 5 and becomes (0.6,0.8,0). A
        /// zero vector gives NaN components.
        /// </summary>
        public static Vector Normalize(Vector src)
        {
            Vector newSrc = new Vector();
            float iSqrt = src.magnitude;

            newSrc.i = src.i / iSqrt;
            newSrc.j = src.j / iSqrt;
            newSrc.k = src.k / iSqrt;

            return newSrc;
        }
    }
}
