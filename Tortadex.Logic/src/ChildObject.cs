/*
 * A world object placed relative to a parent: its location is the parent's location offset by
 * AnchorPoint, and its velocity is always the parent's velocity.
 */
using System.Windows.Forms;
using System.Drawing;
using Tortadex.Graphics.Animation;
using System.Xml.Serialization;

namespace Tortadex.Logic
{
	public class ChildObject : WorldObject
	{
		private Tortadex.Logic.Physics.Point mAnchorPoint;
		
		public Tortadex.Logic.Physics.Point AnchorPoint 
		{
			get
			{
				return mAnchorPoint;
			}
			set
			{
				mAnchorPoint = value;
			}
		}

		private WorldObject mParent;
		/// <summary>
		/// Parent is left out of XML serialization, so it must be assigned again after loading
		/// before Location or Velocity is read, since both dereference it.
		/// </summary>
		[XmlIgnore]
		public WorldObject Parent
		{
			get
			{
				return mParent;
			}
			set
			{
				mParent = value;
			}
		}

		public override Tortadex.Logic.Physics.Point Location
		{
			get
			{
				return Parent.Location.Add(AnchorPoint);
			}
		}

		public override Tortadex.Logic.Physics.Vector Velocity
		{
			get
			{
				return Parent.Velocity;
			}
		}
	}
}
