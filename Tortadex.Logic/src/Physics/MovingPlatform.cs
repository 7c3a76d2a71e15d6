using Tortadex.Logic.Physics;

namespace Tortadex.Logic.Physics
{
    /// <summary>
    /// A platform object that moves back and forth over a given distance.
    /// </summary>
    public class MovingPlatform : WorldObject
    {
       
        /// <summary>
        /// Distance is measured from InitialPoint along the platform's axis; the platform travels
        /// between InitialPoint and InitialPoint plus or minus Distance.
        /// </summary>
        private int iDistance;
        private double dSpeed;
        private int iDirection;       
        private Point pntInitial;
        private CollisionBox cb;

        // PROPERTIES
        public int Distance
        {
            get { return iDistance; }
            set { iDistance = value; }
        }

        public double Speed
        {
            get { return dSpeed; }
            set { dSpeed = value; }
        }

        public Point InitialPoint
        {
            get { return pntInitial; }
            set { pntInitial = value; }
        }

        public int Direction
        {
            get { return iDirection; }
            set { iDirection = value; }
        }

        /// <summary>
        /// The box is repositioned from the current Location on every read, so callers always see
        /// it at the platform's present position. With CBXoffset 11 and Location.x 100, the box's X
        /// is 89.
        /// </summary>
        public override CollisionBox CollisionBox
        {
            get
            {
                Physics.PhysicsRectangle pr;
                pr = cb.BoundingBox;

                pr.X = (int)Location.x - CBXoffset;
                pr.Y = (int)Location.y - CBYoffset;
                pr.Width = cb.BoundingBoxWidth;
                pr.Height = cb.BoundingBoxHeight;

                cb.BoundingBox = pr;
                ((CollisionBoxMobile)cb).WO = this;

                return cb;
            }
            set { cb = value; }
        }

        // CONSTRUCTORS
        public MovingPlatform()
        {
            // The box must be a CollisionBoxMobile because the CollisionBox getter casts it to
            // that type.
            cb = new CollisionBoxMobile();
            SetAnimation("explosions/explosion1.png", Tortadex.Graphics.Animation.AnimationType.LoopForever, 1);
            cb.BoundingBoxWidth = 30;
            cb.BoundingBoxHeight = 25;
            CBXoffset = 11;
            CBYoffset = 15; 
            // Zero vertical gravity keeps the platform from falling; its movement comes only from
            // the velocity set in specificUpdates.
            po_gravity.j = 0;
        }
    }

    
    /// <summary>
    /// Moving platform object that travels horizontally.
    /// </summary>
    public class MovingPlatformHorizontal : MovingPlatform 
    {
        public MovingPlatformHorizontal() : base() 
        {
            InitialPoint = new Point(0, 0, 0);
            Direction = (int)directions.right;
        }

        /// <summary>
        /// This function updates the logic of the moving platform.
        /// It allows the platform to move horizontally acording to a distance variable given.
        /// </summary>
        /// <returns>
        /// A value of 0 is returned to indicate to the physics engine that there are no destruction events that will occur here.
        /// </returns>
        public override int specificUpdates()
        {
            // A zero coordinate means the start has not been captured yet, so the first update
            // records the current position. A platform actually placed at x = 0 re-captures its
            // start on every update.
            if (InitialPoint.x == 0)
                InitialPoint.x = Location.x;

            #region How Moving Platform Moves

            // Past the far end the platform is clamped to exactly InitialPoint.x + Distance before
            // reversing, so overshooting by one step's speed doesn't drift the range. With start
            // 100, Distance 50 and x at 153, x becomes 150.
            if ((Location.x - InitialPoint.x) >= Distance)
            {
                Location.x = InitialPoint.x + Distance;

                // Any Direction other than right turns into right here.
                if (this.Direction == (int)directions.right)
                    Direction = (int)directions.left;
                else
                    Direction = (int)directions.right;
            }
            else if ((InitialPoint.x - Location.x) > 0)
            {
                Location.x = InitialPoint.x;

                if (this.Direction == (int)directions.right)
                    Direction = (int)directions.left;
                else
                    Direction = (int)directions.right;
            }

            // Only the velocity is set here; the position itself is changed by the physics
            // engine's position update.
            if (Direction == (int)directions.right)
                Velocity.i = (float)Speed;
            else
                Velocity.i = -1 * (float)Speed;

            #endregion

            return 0;
        }
    }    

    /// <summary>
    /// Moving platform object that travels vertically.
    /// </summary>
    public class MovingPlatformVertical : MovingPlatform
    {
        public MovingPlatformVertical()
            : base()
        {
            InitialPoint = new Point(0, 0, 0);
            Direction = 3;
        }

        /// <summary>
        /// This function updates the logic of the moving platform.
        /// It allows the platform to move vertically acording to a distance variable given.
        /// </summary>
        /// <returns>
        /// A value of 0 is returned to indicate to the physics engine that there are no destruction events that will occur here.
        /// </returns>
        public override int specificUpdates()
        {
            // As with the horizontal platform, a zero y means the start is not yet recorded, so
            // the current y is captured.
            if (InitialPoint.y == 0)
                InitialPoint.y = Location.y;

            #region How Moving Platform Moves

            // Screen y grows downward, so the far end lies Distance above the start. With start
            // 400 and Distance 100, y is clamped at 300 and the platform reverses.
            if ((InitialPoint.y - Location.y) >= Distance)
            {
                Location.y = InitialPoint.y - Distance;

                if (this.Direction == (int)directions.up)
                    Direction = (int)directions.down;
                else
                    Direction = (int)directions.up;
            }
            else if ((InitialPoint.y - Location.y) < 0)
            {
                Location.y = InitialPoint.y;

                if (this.Direction == (int)directions.up)
                    Direction = (int)directions.down;
                else
                    Direction = (int)directions.up;
            }

            // Up means negative j, because y grows downward.
            if (Direction == (int)directions.up)
                Velocity.j = -1 * (float)Speed;
            else
                Velocity.j = (float)Speed;

            #endregion

            return 0;
        }
    }

    
}
