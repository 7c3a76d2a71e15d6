/*
 * Latches Zoom to true when a PhysicsMerc or subclass touches it; only callers set it back to
 * false.
 */
namespace Tortadex.Logic.Physics
{
	public class CollisionBoxZoom : CollisionBox
	{
		private bool bZoom;
		
		public CollisionBoxZoom() 
		{
			bZoom = false;
		}				
		
		public bool Zoom
		{
			get {return bZoom;}
			set {bZoom = value;}
		}
		
		public override int handleRectCollision(PhysicsRectangle rect, PhysicsObject po)
		{
			if (po is PhysicsMerc)
			{
				bZoom = true;
			}
			
			return 0;
		}	
	}
}
