/*
 * Adds game-level data to PhysicsObject: a list of child objects, game stats and a faction.
 * Children are owned through AddChildObject, which sets each child's Parent, so collision code can
 * reach the parent from a child such as the Tux head. The XmlInclude list lets the serializer
 * write and read these subclasses where a WorldObject is expected.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;

using GraphicsLib = Tortadex.Graphics; 
using GraphicsAni = Tortadex.Graphics.Animation; 
using System.Xml.Serialization;

namespace Tortadex.Logic
{
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.PhysicsGeek))]
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.PhysicsGNURobot))]		
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.ZoomTrigger))]
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.PhysicsMerc))]
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.PhysicsTuxRobot))]
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.MovingPlatformVertical))]
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.MovingPlatformHorizontal))]	
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.MovingPlatform))]
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.PhysicsTuxHead))]	
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.PhysicsTuxHand))]
	[XmlIncludeAttribute(typeof(Tortadex.Logic.Physics.PhysicsParticle))]
	public class WorldObject : PhysicsObject
	{

        #region Attributes

        #region Children Attributes

        private ArrayList mChildren = new ArrayList();
        /// <summary>
        /// The getter returns a new array each time, so changing it does not change the children;
        /// the setter clears and re-adds through AddChildObject so deserialized children get their
        /// Parent.
        /// </summary>
        public ChildObject[] Children
        {
            get { return (ChildObject[])(mChildren.ToArray(typeof(ChildObject))); }
            set
            {
                mChildren.Clear();
                foreach (ChildObject obj in value)
                {
                    this.AddChildObject(obj);
                }
            }
        }

        #endregion Children Attributes

        #region GameProperties Attributes

        private GameProperties gpGameStats = null;
        private GameFaction facFaction = null;

        public GameProperties GameStats
        {
            get { return gpGameStats; }
            set { gpGameStats = value; }
        }

        public GameFaction Faction
		{
			get { return facFaction; }
			set { facFaction = value; }
		}
        #endregion GameProperties Attributes

        #endregion Attributes


        /// <summary>
        /// GameStats and Faction start non-null, so collision handlers can adjust Health without
        /// checks.
        /// </summary>
        public WorldObject()
        {
            gpGameStats = new GameProperties();
            this.Faction = new GameFaction();
            this.GameStats = new GameProperties();
        }
		
        public void destroy()
        {
		}

		public void PrintWorldObject()
		{
			Console.WriteLine(this.ToString());
		}
		
		//computes a object string that we can display anywhere
        public override string ToString()
        {
            return "WorldObject:\n GameStats: " + this.gpGameStats +
                "\n Location:     " + this.Location + "\n Velocity:     " +
                this.Velocity + "\n Acceleration: " + this.Acceleration + "\n AngularAccel: " +
                this.AngularAcceleration + "\n AngularVel:   " + this.AngularVelocity +
                "\n Inertia:      " + this.Inertia + "\n";
        }
		
		public void AddChildObject(ChildObject obj)
		{
			// Parent is set before adding; adding the same child twice stores it twice.
			obj.Parent = this;
			mChildren.Add(obj);
		}
		
		public void RemoveChildObject(ChildObject obj)
		{
			// Only removes the first matching entry; the child's Parent is left pointing here.
			mChildren.Remove(obj);
		}
		
		public int GetChildCount()
		{
			return mChildren.Count;
		}
		
		public ChildObject GetChildAt(int index)
		{
			// Index must be within 0 to GetChildCount() - 1, otherwise ArrayList throws.
			return mChildren[index] as ChildObject;
		}

    }//End WorldObject Class  
}//End Namespace
