/*
 * Defines right-triangle collision shapes for slopes and ceilings. A Triangle keeps three
 * vertices, the axis-aligned box around them, and the slope of its sloped edge. IntersectsWith
 * tests a rectangle against that shape, and intersectionAction is how a subclass reacts to an
 * object touching it. TriangleBL and TriangleBR hold a player's feet on the sloped edge and settle
 * its walk or idle state. TriangleTL, TriangleTR and the base class only stop the object.
 */
using System.Xml.Serialization;
using System.Drawing;

namespace Tortadex.Logic.Physics
{
    #region Triangle Classes

    /// <summary>
    /// XmlInclude lets XmlSerializer write and read the four subclasses wherever a Triangle is
    /// declared.
    /// </summary>
    [XmlInclude(typeof(TriangleTR)), XmlInclude(typeof(TriangleBL)), XmlInclude(typeof(TriangleBR)), XmlInclude(typeof(TriangleTL))]
    public class Triangle
    {
        /// <summary>
        /// Kept in step with the vertices by calculateTriangleBounds. IntersectsWith uses it as a
        /// quick rejection test before anything finer.
        /// </summary>
        private PhysicsRectangle rectTriangleBounds;
        private Point p1;
        private Point p2;
        private Point p3;
        /// <summary>
        /// The slope of the edge picked by calculateSlope. The floor subclasses use it to place a
        /// player on the ramp.
        /// </summary>
        private float fSlope;

        public PhysicsRectangle TriangleBounds
        {
            get { return this.rectTriangleBounds; }
            set { this.rectTriangleBounds = value; }
        }

        public Point P1
        {
            get { return this.p1; }
            // Assigning any vertex recomputes both slope and bounds. Changing x or y on a Point
            // that is already held does not, because Point has no way to report changes, so
            // vertices must be replaced rather than edited.
            set
            {
                this.p1 = value;
                this.Slope = calculateSlope();
                this.calculateTriangleBounds();
            }
        }

        public Point P2
        {
            get { return this.p2; }
            set
            {
                this.p2 = value;
                this.Slope = calculateSlope();
                this.calculateTriangleBounds();
            }
        }

        public Point P3
        {
            get { return this.p3; }
            set
            {
                this.p3 = value;
                this.Slope = calculateSlope();
                this.calculateTriangleBounds();
            }
        }

        public float Slope
        {
            get { return this.fSlope; }
            set { this.fSlope = value; }
        }

        private string strDescription = "";
        public string Description
        {
            get { return this.strDescription; }
            set { this.strDescription = value; }
        }

        /// <summary>
        /// With all vertices at the origin, the bounds are a zero-size box at (0,0), and
        /// calculateSlope falls through to its last branch and returns 0.
        /// </summary>
        public Triangle()
        {
            this.rectTriangleBounds = new PhysicsRectangle();
            this.p1 = new Point();
            this.p2 = new Point();
            this.p3 = new Point();

            this.calculateTriangleBounds();
            this.Slope = this.calculateSlope();
            this.Description = "Triangle";
        }

        /// <summary>
        /// The points are stored directly, bypassing the property setters, and bounds and slope are
        /// computed once here.
        /// </summary>
        public Triangle(Point p1, Point p2, Point p3)
        {
            this.rectTriangleBounds = new PhysicsRectangle();
            this.p1 = p1;
            this.p2 = p2;
            this.p3 = p3;

            this.calculateTriangleBounds();
            this.Slope = this.calculateSlope();
            this.Description = "Triangle";
        }

        /// <summary>
        /// Works in three stages. It rejects when the bounding boxes miss. It accepts when the
        /// rectangle covers at least half the bounding box, or when it reaches the line of a leg.
        /// Otherwise it accepts only if a corner of the rectangle lies inside the triangle.
        /// </summary>
        public bool IntersectsWith(PhysicsRectangle rect)
        {
            if (this.TriangleBounds.IntersectsWith(rect))
            {
                int ix1, ix2, ix3, ix4, iy1, iy2, iy3, iy4;
                // A fresh copy of the bounds is intersected in place, so TriangleBounds itself
                // keeps its size. Example: bounds of 100 by 40 have area 4000, so an overlap of 50
                // by 40 (2000) already counts as a hit.
                PhysicsRectangle overlap = new PhysicsRectangle(this.TriangleBounds.X, 
                                                    this.TriangleBounds.Y, 
                                                    this.TriangleBounds.Width, 
                                                    this.TriangleBounds.Height);

                // Find out how much the rectangle covers the triangle
                overlap.Intersect(rect);

                // If the area of the intersection is greater than half of the triangle's area,
                // then a rectangle intersects with it.
                if (overlap.Height * overlap.Width >= 
                    (this.TriangleBounds.Height * this.TriangleBounds.Width) / 2f)
                    return true;
                else
                {
                    /****** If the object only intercepts with a small portion of the
                      * triangle, try splitting up the collisions into the respective
                      * axes' individually.  Once an intersection is found, return true.
                      *******/

                    // Find out the slope of the triangle to determine the setup
                    // of the collision checks
                    int hypX = 0;
                    // hypX becomes the x of the vertical leg and hypY the y of the horizontal leg,
                    // each found as the coordinate two vertices share after truncation to int. If
                    // no two vertices share one, that value stays 0.
                    int hypY = 0;


                    if ((int)this.P1.x == (int)this.P2.x)
                        hypX = (int)this.P1.x;
                    else if ((int)this.P1.x == (int)this.P3.x)
                        hypX = (int)this.P1.x;
                    else if ((int)this.P2.x == (int)this.P3.x)
                        hypX = (int)this.P2.x;


                    if ((int)this.P1.y == (int)this.P2.y)
                        hypY = (int)this.P1.y;
                    else if ((int)this.P1.y == (int)this.P3.y)
                        hypY = (int)this.P1.y;
                    else if ((int)this.P2.y == (int)this.P3.y)
                        hypY = (int)this.P2.y;

                    // Corners of the overlap. Because the overlap is clipped to the bounds, a
                    // rectangle that extends past the vertical leg gets an overlap edge exactly at
                    // hypX, and likewise for hypY; the checks below look for that.
                    ix1 = overlap.X;
                    iy1 = overlap.Y;
                    ix2 = overlap.X + overlap.Width;
                    iy2 = overlap.Y;
                    ix3 = overlap.X + overlap.Width;
                    iy3 = overlap.Y + overlap.Height;

                    ix4 = overlap.X;
                    iy4 = overlap.Y + overlap.Height;

                    /****** Check the perpendicular sides of the right triangle
                     * against each corner of the intersection rectangle.
                     *****/

                    if (hypX == ix1)
                        return true;
                    else if (hypX == ix2)
                        return true;
                    else if (hypX == ix3)
                        return true;
                    else if (hypX == ix4)
                        return true;
                    else if (hypY == iy1)
                        return true;
                    else if (hypY == iy2)
                        return true;
                    else if (hypY == iy3)
                        return true;
                    else if (hypY == iy4)
                        return true;
                }


                // Find out which point on the rectangle is closest to each vertice on the triangle
                // and check from there
                ix1 = rect.X;
                // The fallback point-in-triangle test uses the corners of the rectangle itself,
                // not those of the overlap.
                iy1 = rect.Y;
                ix2 = rect.X + rect.Width;
                iy2 = rect.Y;
                ix3 = rect.X + rect.Width;
                iy3 = rect.Y + rect.Height;

                ix4 = rect.X;
                iy4 = rect.Y + rect.Height;

                Vector vecTri1 = new Vector();
                Vector vecTri2 = new Vector();
                Vector vecTri3 = new Vector();
                Vector vecCross1 = new Vector();
                Vector vecCross2 = new Vector();
                Vector vecCross3 = new Vector();

                float[] rectX = { ix1, ix2, ix3, ix4 };
                float[] rectY = { iy1, iy2, iy3, iy4 };

                // Loop through the points in the rectangle
                for (int i = 0; i < 4; i++)
                {
                    // Vectors run from each vertex to the corner and lie flat (k = 0), so each
                    // cross product below has only a k component worth comparing.
                    vecTri1.i = rectX[i] - this.P1.x;
                    vecTri1.j = rectY[i] - this.P1.y;
                    vecTri1.k = 0;

                    vecTri2.i = rectX[i] - this.P2.x;
                    vecTri2.j = rectY[i] - this.P2.y;
                    vecTri2.k = 0;

                    vecTri3.i = rectX[i] - this.P3.x;
                    vecTri3.j = rectY[i] - this.P3.y;
                    vecTri3.k = 0;

                    // The k of vecTri1×vecTri2 is the signed, doubled area of the corner with edge
                    // P1–P2; the other two products do the same for the remaining edges.
                    Vector.CrossMultVector(vecTri1, vecTri2, vecCross1);
                    Vector.CrossMultVector(vecTri2, vecTri3, vecCross2);
                    Vector.CrossMultVector(vecTri3, vecTri1, vecCross3);

                    // Matching signs on all three mean the corner is inside the triangle or on an
                    // edge, whichever way the vertices wind. Example: vertices (0,0), (10,0),
                    // (0,10) with corner (2,2) give k values 20, 60, 20, which is a hit; corner
                    // (8,8) gives 80, −60, 80, which is a miss.
                    if ((vecCross1.k >= 0 && vecCross2.k >= 0 && vecCross3.k >= 0) ||
                        (vecCross1.k <= 0 && vecCross2.k <= 0 && vecCross3.k <= 0))
                    {
                        return true;
                    }
                }

                // No rectangle corner fell inside, so the result is false even though the boxes
                // overlap.
                return false;
            }

            return false;
        }

        /// <summary>
        /// Default reaction for any triangle: all velocity components are zeroed, the position is
        /// left alone, and 0 is returned.
        /// </summary>
        public virtual int intersectionAction(PhysicsObject po)
        {
            po.Velocity.i = 0;

            po.Velocity.j = 0;
            po.Velocity.k = 0;

            return 0;
        }

        // Finds out the rectangle that the triangle should be encased in
        public void calculateTriangleBounds()
        {
            // Find X and width
            if (P1.x < P2.x)
            {
                // X is always the smallest of the three x values. In this branch and in the
                // P2-left-most branch the width is measured to P3, so it reaches the right-most
                // vertex when P3 is at least as far right as the remaining vertex. Example: (0,0),
                // (5,5), (10,0) gives X 0 and width 10.
                if (P1.x < P3.x)
                {
                    // The int casts truncate toward zero, so fractional coordinates are cut down;
                    // for example, 3.7 becomes 3.
                    rectTriangleBounds.X = (int)(P1.x);
                    rectTriangleBounds.Width = (int)(P3.x - P1.x);
                }
                else
                {
                    rectTriangleBounds.X = (int)(P3.x);
                    rectTriangleBounds.Width = (int)(P2.x - P3.x);
                }
            }
            else
            {
                if (P2.x < P3.x)
                {
                    rectTriangleBounds.X = (int)(P2.x);
                    rectTriangleBounds.Width = (int)(P3.x - P2.x);
                }
                else
                {
                    rectTriangleBounds.X = (int)(p3.x);
                    rectTriangleBounds.Width = (int)(P1.x - P3.x);
                }
            }

            // Find Y and Height
            if (P1.y < P2.y)
            {
                // Y and Height follow the same pattern as X and Width, with P3 taking the far edge
                // in the same two branches.
                if (P1.y < P3.y)
                {
                    rectTriangleBounds.Y = (int)(P1.y);
                    rectTriangleBounds.Height = (int)(P3.y - P1.y);
                }
                else
                {
                    rectTriangleBounds.Y = (int)(P3.y);
                    rectTriangleBounds.Height = (int)(P2.y - P3.y);
                }
            }
            else
            {
                if (P2.y < P3.y)
                {
                    rectTriangleBounds.Y = (int)(P2.y);
                    rectTriangleBounds.Height = (int)(P3.y - P2.y);
                }
                else
                {
                    rectTriangleBounds.Y = (int)(P3.y);
                    rectTriangleBounds.Height = (int)(P1.y - P3.y);
                }
            }
        }

        /// <summary>
        /// Uses the first vertex pair that differs in both x and y, which for a triangle with
        /// axis-aligned legs is the sloped edge. Example: (0,0), (10,0), (0,10) skips P1–P2 and
        /// P1–P3, then returns (0−10)/(10−0) = −1.
        /// </summary>
        public float calculateSlope()
        {
            if (P1.x != P2.x && P1.y != P2.y)
                return (P1.y - P2.y) / (P1.x - P2.x);
            else if (P1.x != P3.x && P1.y != P3.y)
                return (P1.y - P3.y) / (P1.x - P3.x);
            else
            {
                // Reached when neither pair with P1 qualifies. Equal x values would divide by
                // zero, so 0 is returned; a horizontal P2–P3 edge also gives 0 through the
                // division.
                if ((P2.x - P3.x) == 0)
                    return 0;
                else
                    return (P2.y - P3.y) / (P2.x - P3.x);
            }
        }
    }

    /// <summary>
    /// Floor ramp for a PhysicsPlayer; other objects are ignored.
    /// </summary>
    public class TriangleBL : Triangle
    {
        public TriangleBL()
            : base()
        {
            this.Description = "Tri-Floor-NegSlope";
        }

        /// <summary>
        /// Works in order: handles players only, lands them from a fall, honours a stop request,
        /// snaps them to the sloped edge, clamps them to the ramp's top, then sets the walk state
        /// from the horizontal speed held on entry.
        /// </summary>
        public override int intersectionAction(PhysicsObject po)
        {
            if (!(po is PhysicsPlayer))
                return 0;

            float iVel;
            float newY;
            bool bOldStop;

            // The stop flag and the horizontal speed are both captured before the landing code
            // below can clear or zero them, so later decisions use the values from entry.
            bOldStop = ((PhysicsPlayer)po).StopWalking;
            
            iVel = po.Velocity.i;

            
            // Landing from a fall: a pending stop request is consumed and the player idles;
            // otherwise the player walks in the direction of the fall.
            if (po.ActionState == PhysicsAction.fallLeft) {
                if (((PhysicsPlayer)po).StopWalking == true) {
                    ((PhysicsPlayer)po).StopWalking = false;
                    po.LastActionState = po.ActionState;
                    po.ActionState = PhysicsAction.idleLeft;
                    po.Velocity.i = 0;
                } else {
                    po.LastActionState = po.ActionState;
                    po.ActionState = PhysicsAction.walkLeft;
                }
            } else if (po.ActionState == PhysicsAction.fallRight) {
                if (((PhysicsPlayer)po).StopWalking == true) {
                    ((PhysicsPlayer)po).StopWalking = false;
                     po.LastActionState = po.ActionState;
                     po.ActionState = PhysicsAction.idleRight;
                     po.Velocity.i = 0;
                } else {
                    po.LastActionState = po.ActionState;
                    po.ActionState = PhysicsAction.walkRight;
                }
            }

            // Detect if the character is trying to stop
            if (((PhysicsPlayer)po).StopWalking == true)
            {
                po.Velocity.i = 0;
            }

            // Uses the line through the top-left corner of the bounds with the stored slope. newY
            // first holds the intercept Y − Slope·X, then the line's y at the left edge of the
            // player's box. Example: bounds X 100, Y 200, slope 0.5 and box X 140 give 200 − 50 =
            // 150, then 0.5·140 + 150 = 220.
            newY = this.TriangleBounds.Y - this.Slope * this.TriangleBounds.X;
            newY = this.Slope * po.CollisionBox.BoundingBox.X + newY;
            // Moves Location.y so that Location.y − CBYoffset + box height equals newY.
            po.Location.y = newY - po.CollisionBox.BoundingBoxHeight + po.CBYoffset;

            // Running states stop here. They get the snap to the line, but not the top clamp or
            // the velocity and state changes below.
            if (po.ActionState == PhysicsAction.runLeft || po.ActionState == PhysicsAction.runRight) {
              return 0;
            }
            
            // Keeps the object from being lifted above the top of the triangle's bounds: past the
            // ramp's top its feet stay on the top.
            if (newY < this.TriangleBounds.Y)
            {
                po.Location.y = this.TriangleBounds.Y - po.CollisionBox.BoundingBoxHeight + po.CBYoffset;
            }

            // Zero the outcoming velocity (if hitting from a standstill, this would mess up any walking animations)
            if (iVel == 0)
            {
                po.Velocity.i = 0;
                po.Velocity.j = 0;
                return 0;
            }

            // Uses the flag as it was on entry, so a landing that just consumed a stop request
            // does not switch back to walking. Otherwise vertical speed is zeroed and the walk
            // direction follows the sign of the entry speed.
            if (bOldStop == false)
            {
                if (iVel < 0)
                {
                    po.Velocity.j = 0;
                    if (po.ActionState != PhysicsAction.walkLeft) {
                           po.LastActionState = po.ActionState;
                           po.ActionState = PhysicsAction.walkLeft;
                    }
                }
                else
                {
                    po.Velocity.j = 0;
                    if (po.ActionState != PhysicsAction.walkRight) {
                           po.LastActionState = po.ActionState;
                           po.ActionState = PhysicsAction.walkRight;
                    }                   
                }

            }

            return 0;
        }
    }

    /// <summary>
    /// A floor ramp like TriangleBL, which also ignores anything that is not a player. Its line
    /// passes through the bottom-left corner of the bounds and is sampled at the right edge of the
    /// player's box.
    /// </summary>
    public class TriangleBR : Triangle
    {
        public TriangleBR()
            : base()
        {
            this.Description = "Tri-Floor-PosSlope";
        }

        public override int intersectionAction(PhysicsObject po)
        {
            if (!(po is PhysicsPlayer))
                return 0;

            float iVel;
            float newY;
            bool bOldStop;

            bOldStop = ((PhysicsPlayer)po).StopWalking;

            iVel = po.Velocity.i;

            
            if (po.ActionState == PhysicsAction.fallLeft) {
                if (((PhysicsPlayer)po).StopWalking == true) {
                    ((PhysicsPlayer)po).StopWalking = false;
                     po.LastActionState = po.ActionState;
                     po.ActionState = PhysicsAction.idleLeft;
                     po.Velocity.i = 0;
                } else {
                    po.LastActionState = po.ActionState;
                    po.ActionState = PhysicsAction.walkLeft;
                }
            } else if (po.ActionState == PhysicsAction.fallRight) {
                if (((PhysicsPlayer)po).StopWalking == true) {
                    ((PhysicsPlayer)po).StopWalking = false;
                     po.LastActionState = po.ActionState;
                     po.ActionState = PhysicsAction.idleRight;
                     po.Velocity.i = 0;
                } else {
                    po.LastActionState = po.ActionState;
                    po.ActionState = PhysicsAction.walkRight;
                }
            }
            
            // Detect if the character is trying to stop
            if (((PhysicsPlayer)po).StopWalking == true)
            {
                po.Velocity.i = 0;
            }

            // Takes the intercept from (X, Y + Height), then the y at the box's right edge.
            // Example: bounds X 100, Y 200, Height 50, slope −0.5, and a box from X 140 with width
            // 20 give 250 + 50 = 300, then −0.5·160 + 300 = 220.
            newY = this.TriangleBounds.Y + this.TriangleBounds.Height - this.Slope * this.TriangleBounds.X;
            newY = this.Slope * (po.CollisionBox.BoundingBox.X + po.CollisionBox.BoundingBoxWidth) + newY;
            po.Location.y = newY - (po.CollisionBox.BoundingBoxHeight - po.CBYoffset);

            if (po.ActionState == PhysicsAction.runLeft || po.ActionState == PhysicsAction.runRight) {
              return 0;
            }
            
            // Same clamp as TriangleBL: past the top of the bounds the feet stay at
            // TriangleBounds.Y.
            if (newY < this.TriangleBounds.Y)
            {
                po.Location.y = this.TriangleBounds.Y - (po.CollisionBox.BoundingBoxHeight - po.CBYoffset);
            }


            // Zero the outcoming velocity (if hitting from a standstill, this would mess up any walking animations)
            if (iVel == 0)
            {
                po.Velocity.i = 0;
                po.Velocity.j = 0;
                return 0;
            }

            if (bOldStop == false)
            {
                // An entry speed of zero has already returned above, so here positive means
                // walkRight and negative means walkLeft.
                if (iVel > 0)
                {
                    po.Velocity.j = 0;
                    
                    if (po.ActionState != PhysicsAction.walkRight) {
                           po.LastActionState = po.ActionState;
                           po.ActionState = PhysicsAction.walkRight;
                    }

                }
                else {
                    po.Velocity.j = 0;
                    
                    if (po.ActionState != PhysicsAction.walkLeft) {
                           po.LastActionState = po.ActionState;
                           po.ActionState = PhysicsAction.walkLeft;
                    }

                }

            }

            return 0;
        }
    }

    /// <summary>
    /// A ceiling triangle: it stops all motion, as the base class does, and moves nothing.
    /// </summary>
    public class TriangleTL : Triangle
    {
        public TriangleTL()
            : base()
        {
            this.Description = "Tri-Ceiling-PosSlope";
        }

        public override int intersectionAction(PhysicsObject po)
        {

            po.Velocity.i = 0;

            po.Velocity.j = 0;
            po.Velocity.k = 0;

            return 0;
        }
    }

    /// <summary>
    /// The other ceiling triangle, with the same reaction as TriangleTL.
    /// </summary>
    public class TriangleTR : Triangle
    {
        public TriangleTR()
            : base()
        {
            this.Description = "Tri-Ceiling-NegSlope";
        }

        public override int intersectionAction(PhysicsObject po)
        {
            po.Velocity.i = 0;

            po.Velocity.j = 0;
            po.Velocity.k = 0;

            return 0;
        }
    }

    #endregion Triangle Classes
}
