/*
 * A world object that, once its CollisionBoxZoom reports Zoom, steps the current stage's
 * ZoomFactor toward ZoomTo by 2% per update. It returns 1 once the target has been reached or
 * passed.
 */
namespace Tortadex.Logic.Physics
{
    public class ZoomTrigger : WorldObject
    {
        double dZoomTo;
        int iDirection;

        public double ZoomTo
        {
            get { return this.dZoomTo; }
            set { this.dZoomTo = value; }
        }

        public ZoomTrigger() 
        {
            this.CollisionBox = new CollisionBoxZoom();

            this.SetAnimation("\\null\\null_fset.png", Tortadex.Graphics.Animation.AnimationType.LoopOnce, 1);

            // 8 marks that no direction has been chosen yet. The first update with Zoom set
            // replaces it with 0 (grow) or 1 (shrink), and it is never reset.
            this.iDirection = 8;

        }

        public override int specificUpdates()
        {
            if (((CollisionBoxZoom)this.CollisionBox).Zoom == true)
            {
                if (this.iDirection == 8)
                {
                    // Zoom to something greater
                    if (PhysicsEngine.Instance.currentLevel.CurrStage.ZoomFactor < this.dZoomTo)
                        iDirection = 0;
                    else
                        iDirection = 1;
                }

                // The direction stays fixed, so the factor can overshoot a little. Example: from
                // 1.0 toward 1.1 it grows to 1.02, 1.0404, 1.0612, 1.0824 and 1.1041, and the call
                // after that returns 1.
                if (this.iDirection == 0)
                {
                    // Zoom out until the target is reached
                    if (PhysicsEngine.Instance.currentLevel.CurrStage.ZoomFactor < this.dZoomTo)
                        PhysicsEngine.Instance.currentLevel.CurrStage.ZoomFactor *= 1.02f;
                    else
                        return 1;
                }
                else
                {
                    // Zoom in until the target is reached
                    if (PhysicsEngine.Instance.currentLevel.CurrStage.ZoomFactor > this.dZoomTo)
                        PhysicsEngine.Instance.currentLevel.CurrStage.ZoomFactor *= 0.98f;
                    else
                        return 1;
                }
            }
            return 0;
        }
    }
}
