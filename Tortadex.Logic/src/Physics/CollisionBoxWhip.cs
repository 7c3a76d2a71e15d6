/*
 * Deals 10 damage to a vulnerable Tux robot through its head or to a vulnerable player, clears its
 * Vulnerable flag and raises ShowSpark for others to read; nothing here clears ShowSpark. Every
 * contact returns 0.
 */
using System.Windows.Forms;
using Tortadex.Logic;

using System.Xml.Serialization;

namespace Tortadex.Logic.Physics
{
	public class CollisionBoxWhip : CollisionBox
	{
		private bool bShowSpark;
		private WorldObject wo;
		[XmlIgnoreAttribute]
		public WorldObject WO
		{
			set {wo = value;}
		}
		
		public bool ShowSpark
		{
			get {return bShowSpark;}
			set {bShowSpark = value;}
		}
		
		public CollisionBoxWhip() 
		{
			this.Damage = 10;
			bShowSpark = false;
		}
		
		public override int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
		{
			 // if the whip is colliding with Tux's head...
            if (po is PhysicsTuxHead)
            {
                // Parent must be a PhysicsTuxRobot or the cast throws; the head case returns
                // early, so the player check is skipped.
                PhysicsTuxRobot tuxRobot = (PhysicsTuxRobot)((ChildObject)po).Parent;

                if (tuxRobot.Vulnerable)
                {
                    tuxRobot.GameStats.Health -= this.Damage;
                    tuxRobot.Vulnerable = false;
					this.ShowSpark = true;
                }
                return 0;
            }

            // if the whip is colliding with a player...
            if (po is PhysicsPlayer &&
                ((PhysicsPlayer)po).Vulnerable)
            {
                ((WorldObject)po).GameStats.Health -= this.Damage;
                ((PhysicsPlayer)po).Vulnerable = false;
				this.ShowSpark = true;
            }
			
			return 0;
		}
	}
}
