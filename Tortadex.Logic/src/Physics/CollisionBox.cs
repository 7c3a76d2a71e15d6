/*
 * Defines the base collision shape: a bounding box plus optional inner rectangles and triangles,
 * with virtual hooks that subclasses override to react to contact. checkAndCollide is the entry
 * point; it tests the other object's box against this bounding box, picks at most one shape and
 * hands it to handleRectCollision or handleTriCollision, returning that handler's int. Subclasses
 * fill slot 0 of the arrays in their constructors and use setSpecial to fit those shapes to
 * BoundingBox after it is positioned.
 */
using System;
using System.Windows.Forms;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using GraphicsLib = Tortadex.Graphics; 
using GraphicsAni = Tortadex.Graphics.Animation; 
using Tortadex.Logic.Physics;
using System.Xml.Serialization;

namespace Tortadex.Logic.Physics
{
	[XmlInclude(typeof(CollisionBoxWhip))]
	[XmlInclude(typeof(CollisionBoxZoom))]
	[XmlInclude(typeof(CollisionBoxFloor))]
	[XmlInclude(typeof(CollisionBoxSlopeTL))]
	[XmlInclude(typeof(CollisionBoxSlopeTR))]
	[XmlInclude(typeof(CollisionBoxSlopeBR))]
	[XmlInclude(typeof(CollisionBoxSlopeBL))]
	[XmlInclude(typeof(CollisionBoxTransition))]
	[XmlInclude(typeof(CollisionBoxMobile))]
	[XmlInclude(typeof(CollisionBoxRobotTuxHand))]
	[XmlInclude(typeof(CollisionBoxEnemyDefault))]
	[XmlInclude(typeof(CollisionBoxWall))]
	public class CollisionBox
	{
		private int iDamage;
		private PhysicsRectangle rectBoundingBox;
		/// <summary>
		/// A null entry ends the shape list in checkAndCollide, so shapes must be packed from index
		/// 0.
		/// </summary>
		private PhysicsRectangle[] rectArray = null;
		private Triangle[] triArray = null;
		/// <summary>
		/// Base size; PhysicsObject.CollisionBox adds velocity to this to rebuild BoundingBox on
		/// every read.
		/// </summary>
		private int iBoundingBoxWidth;
		private int iBoundingBoxHeight;
		private string strDescription = "";
		
		public CollisionBox()
		{
            rectBoundingBox = new PhysicsRectangle();
            RectArray = new PhysicsRectangle[GameSettings.Instance.sv_maxInternalRects];
            TriArray = new Triangle[GameSettings.Instance.sv_maxInternalTris];
            strDescription = "Collision Box";
		}
        
        public int Damage
        {
            get { return iDamage; }
            set { iDamage = value; }
        }

        public PhysicsRectangle BoundingBox
        {
            get { return rectBoundingBox; }
            set { rectBoundingBox = value; }
        }

        public PhysicsRectangle[] RectArray
        {
            get { return rectArray; }
            set { rectArray = value; }
        }

        public Triangle[] TriArray
        {
            get { return triArray; }
            set { triArray = value; }
        }
        
        

        public int BoundingBoxHeight
        {
            get { return iBoundingBoxHeight; }
            set { iBoundingBoxHeight = value; }
        }
		
        public int BoundingBoxWidth
        {
            get { return iBoundingBoxWidth; }
            set { iBoundingBoxWidth = value; }
        }

        public String Description
        {
            get { return strDescription; }
            set { strDescription = value; }
        }
	
		public int checkAndCollide(PhysicsObject po)
		{
			if (po.CollisionBox.BoundingBox.IntersectsWith(this.BoundingBox))
			{
				// Index 0 is read unconditionally, so both arrays must be non-null and non-empty;
				// with no inner shapes the whole bounding box acts as one rectangle.
				if (RectArray[0] == null &&
					TriArray[0] == null)
				{
					return handleRectCollision(this.BoundingBox, po);
				}

				// Rectangles are checked before triangles and the first hit returns, so
				// overlapping several shapes still triggers only one handler.
				foreach (PhysicsRectangle rect in RectArray)
				{
					if (rect == null)
						break;

					if (rect.IntersectsWith(po.CollisionBox.BoundingBox))
					{
						return handleRectCollision(rect, po);
					}
				}

				foreach (Triangle tri in TriArray)
				{
					if (tri == null)
						break;

					if (tri.IntersectsWith(po.CollisionBox.BoundingBox))
					{
						return handleTriCollision(tri, po);
					}
				}
			}
			// 0 also covers a bounding-box hit that touches none of the inner shapes.
			return 0;
		}
		
		public virtual int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
		{		
			return rect.intersectionAction(po);
		}
		
		public virtual int handleTriCollision(Triangle tri, PhysicsObject po)
		{
			return tri.intersectionAction(po);
		}

        public virtual void setSpecial()
        {

        }
	}
}
