/*
 * Abstract base that holds position, motion vectors, an animation, a controller, action states and
 * lifetime limits, and builds the collision box that CollisionBox.checkAndCollide tests. Reading
 * CollisionBox recomputes its BoundingBox from Location, the CB offsets and Velocity, so it
 * reflects the latest state on every read. Gravity and terminal velocity fall back to
 * PhysicsSettings values while unset, and checkAge compares BirthDate plus TimeToLive with the
 * clock.
 */
using System;
using System.Windows.Forms;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic.Controllers;
using Tortadex.Logic.Physics;

using GraphicsLib = Tortadex.Graphics; 
using GraphicsAni = Tortadex.Graphics.Animation; 
using System.Xml.Serialization;

namespace Tortadex.Logic
{
	public abstract class PhysicsObject: IViewable
	{
      #region Attributes

        /// <summary>
        /// Set to DateTime.Now in the constructor; checkAge measures TimeToLive from it.
        /// </summary>
        protected DateTime dtBirthDate;

        //values locating the actual bitmap/image
        private GraphicsAni.FramesetAnimation mAnimation = null;

        public GraphicsAni.FramesetAnimation Animation
        {
            get { return mAnimation; }
            set { mAnimation = value; }
        }

        /// <summary>
        /// Requires Animation to be set, e.g. by SetAnimation, or this read throws.
        /// </summary>
        [XmlIgnoreAttribute]
        public GraphicsAni.IFrame CurrentFrame
        {
            get { return Animation.CurrentFrame; }
        }

        #endregion Attributes

        #region Controller Attributes

		/// <summary>
		/// Starts as the factory's default; ControllerType replaces it.
		/// </summary>
		private Tortadex.Logic.Controllers.IController mController = Tortadex.Logic.Controllers.ControllerFactory.Instance.DefaultController;

        #endregion Controller Attributes


        #region Physics Attributes

        private Point pntLocation = new Point();
        private Vector vecAngle = new Vector();
        private Vector vecVelocity = new Vector();
        private Vector vecAngularVelocity = new Vector();
        private Vector vecAcceleration = new Vector();
        private Vector vecAngularAcceleration = new Vector();
        /// <summary>
        /// Replaced by null in the constructor, so po_gravity returns the PhysicsSettings default
        /// until a vector is assigned.
        /// </summary>
        private Vector vecGravity = new Vector();
        /// <summary>
        /// Also nulled in the constructor; po_terminalVelocity then returns
        /// PhysicsSettings.sv_terminalVelocity.
        /// </summary>
        private Vector vecTerminalVelocity = new Vector();
        /// <summary>
        /// Holds the box whose BoundingBox the CollisionBox getter rewrites on each read.
        /// </summary>
        private CollisionBox collisionBox;

        //CollisionBox offset properties
        private int iCBXoffset;
        /// <summary>
        /// Offsets subtracted from Location to place the collision box; collision handlers add them
        /// back when snapping positions.
        /// </summary>
        public int CBXoffset
        {
            get { return iCBXoffset; }
            set { iCBXoffset = value; }
        }
        private int iCBYoffset;
        public int CBYoffset
        {
            get { return iCBYoffset; }
            set { iCBYoffset = value; }
        }

        //Computed value representing the collisionBox of this physicsObject
        public virtual CollisionBox CollisionBox
        {
            get
            {
                // Builds a box stretched along this step's motion: the base size grows by the
                // velocity and a negative velocity shifts the origin back. E.g. Location (100,
                // 50), offsets (4, 2), size 20x30 and Velocity (-5, 3) give X 96 - 5 = 91, Y 48,
                // width 20 + |-4| = 24, height 30 + |4| = 34.
                PhysicsRectangle temp = collisionBox.BoundingBox;

                temp.X = (int)Location.x - iCBXoffset;
                temp.Y = (int)Location.y - iCBYoffset;
                temp.Width = collisionBox.BoundingBoxWidth + Math.Abs((int)Velocity.i + 1);

                // the +1 keeps small velocities from having an empty collision box
                temp.Height = collisionBox.BoundingBoxHeight + Math.Abs((int)Velocity.j + 1);

                if (Velocity.i < 0)
                    temp.X += (int)Velocity.i;

                if (Velocity.j < 0)
                    temp.Y += (int)Velocity.j;

                // Writing back stores the result, so reading BoundingBox directly from the box
                // afterwards sees this computed rectangle.
                collisionBox.BoundingBox = temp;

                return collisionBox;
            }
            set { collisionBox = value; }
        }

        private float fInertia = 0;

        protected float fBounceCoeffecient = 1;

        /// <summary>
        /// ActionStates value; collision handlers copy the old value into LastActionState before
        /// changing it.
        /// </summary>
        private int iActionState;
        public int ActionState
        {
            get { return iActionState; }
            set { iActionState = value; }
        }
        private int iLastActionState;
        public int LastActionState
        {
            get { return iLastActionState; }
            set { iLastActionState = value; }
        }

        public DateTime BirthDate
        {
            get { return dtBirthDate; }
            set { dtBirthDate = value; }
        }

        /// <summary>
        /// the number of CollisionBox intersection iterations this object has until its physics is destroyed
        /// </summary>
        protected int iCollisionsToLive = 0;
        public int CollisionsToLive
        {
            get { return iCollisionsToLive; }
            set { iCollisionsToLive = value; }
        }

        /// <summary>
        /// the relative amount of time this object has until its physics is destroyed
        /// </summary>
        protected int iTimeToLive = 0;
        public int TimeToLive
        {
            get { return iTimeToLive; }
            set { iTimeToLive = value; }
        }
        
        //Computed values
        public Vector po_terminalVelocity
        {
            get
            {
                // A null vector means no per-object override, so the shared PhysicsSettings value
                // is returned.
                if (vecTerminalVelocity == null)
                {
                    return PhysicsSettings.Instance.sv_terminalVelocity;
                }
                else
                    return vecTerminalVelocity;
            }
            set
            {
                vecTerminalVelocity = value;
            }
        }
        public Vector po_gravity
        {
            get
            {
                if (vecGravity == null)
                {
                    return PhysicsSettings.Instance.sv_gravity;
                }
                else
                    return vecGravity;
            }
            set
            {
                vecGravity = value;
            }
        }

        //Spatial/Motion properties
        public virtual Point Location
        {
            get { return pntLocation; }
            set { pntLocation = value; }
        }
        public virtual Vector Velocity
        {
            get { return vecVelocity; }
            set { vecVelocity = value; }
        }
        public Vector AngularVelocity
        {
            get { return vecAngularVelocity; }
            set { vecAngularVelocity = value; }
        }
        public Vector Angle
        {
            get { return vecAngle; }
            set { vecAngle = value; }
        }
        public Vector Acceleration
        {
            get { return vecAcceleration; }
            set { vecAcceleration = value; }
        }
        public Vector AngularAcceleration
        {
            get { return vecAngularAcceleration; }
            set { vecAngularAcceleration = value; }
        }
        public float Inertia
        {
            get { return fInertia; }
            set { fInertia = value; }
        }
        public float BounceCoeffecient
        {
            get { return fBounceCoeffecient; }
            set { fBounceCoeffecient = value; }
        }
		
		[XmlIgnoreAttribute]
		public IController Controller
		{
			get { return mController; }
		}
		
		public string ControllerType
		{
			get { return mController.GetType().FullName; }
			// Rebuilds the controller from its type name, so the XML serializer can round-trip it
			// while Controller itself is ignored.
			set { mController = ControllerFactory.Instance.GetControllerForType(value); }
		}

        #endregion Physics Attributes

        /// <summary>
        /// Every new object starts with a plain CollisionBox, null gravity and terminal velocity
        /// (global defaults), inertia 1 and the current time as BirthDate.
        /// </summary>
        public PhysicsObject()
        {
            this.pntLocation = new Point();
            this.vecAngle = new Vector();
            this.vecVelocity = new Vector();
            this.vecAngularVelocity = new Vector();
            this.vecAngularAcceleration = new Vector();
            
            this.vecAcceleration = new Vector();
            this.CollisionBox = new CollisionBox();
            this.vecGravity = null;
            this.vecTerminalVelocity = null;

            this.dtBirthDate = DateTime.Now;
            this.fInertia = 1;
        }
		
		//Sets the animation to a new frameset.  ID is the path to the new frameset, t is the type of animation, delay is the delay between frames 
        public void SetAnimation(string id, GraphicsAni.AnimationType t, int delay)
        {
            //If the animation is null, create a new one
            if (this.mAnimation == null)
			{
				this.mAnimation = new GraphicsAni.FramesetAnimation();
			}
            // An existing animation object is reused and only its path, type and delay change,
            // which is how a reused object like the CD hit spark is re-armed.
            this.mAnimation.FramesetPath = id;
            this.mAnimation.AnimationType = t;
            this.mAnimation.AnimationDelay = delay;
        }
		
		public void PrintPhysicsObject()
		{
			Console.WriteLine(this.ToString());
		}
		
		//computes a object string that we can display anywhere
        public override string ToString()
        {
            return "PhysicsObject:\n\n Location:     " + this.pntLocation + "\n Velocity:     " +
                this.vecVelocity + "\n Acceleration: " + this.vecAcceleration + "\n AngularAccel: " +
                this.vecAngularAcceleration + "\n AngularVel:   " + this.vecAngularVelocity +
                "\n Inertia:      " + this.fInertia + "\n";
        }
		
		/// <summary>
		/// Maps velocity signs to a BorderListens direction, horizontal first; e.g. (-2, 0) gives
		/// CollideLeft, (3, -1) gives CollideUpRight, and a zero velocity falls through to
		/// CollideDown.
		/// </summary>
		protected int currentDirection()
		{
			// UL = 4, L = 2, DL = 6
            // U  = 0,        D  = 1
            // UR = 5, R = 3, DR = 7			
			if (this.vecVelocity.i < 0)
			{
				if (this.vecVelocity.j < 0)
					return BorderListens.CollideUpLeft;
				
				if (this.vecVelocity.j > 0)
					return BorderListens.CollideDownLeft;
				
				return BorderListens.CollideLeft;
				
			}
			if (this.vecVelocity.i > 0)
			{
				if (this.vecVelocity.j < 0)
					return BorderListens.CollideUpRight;
				
				if (this.vecVelocity.j > 0)
					return BorderListens.CollideDownRight;
				
				return BorderListens.CollideRight;
			}
			
			if (this.vecVelocity.j < 0)
				return BorderListens.CollideUp;
			
			return BorderListens.CollideDown;
		}

        /// <summary>
        /// Returns true once BirthDate plus TimeToLive milliseconds is no later than now; with the
        /// default TimeToLive of 0 it is true as soon as it is called.
        /// </summary>
        protected bool checkAge()
        {
            if (this.dtBirthDate.AddMilliseconds(TimeToLive).CompareTo(DateTime.Now) > 0)
                return false;
            else
                return true;
        }
		
		/// <summary>
		/// Hook for per-type work; the base does nothing and returns 0.
		/// </summary>
		public virtual int specificUpdates()
		{
			return 0;
		}
	}
}
