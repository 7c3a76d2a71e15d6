using System;
using System.Collections.Generic;
using Tortadex.Logic.GameEngine;
using System.Windows.Forms;
using System.Drawing;

namespace Tortadex.Logic.Physics
{
    public class PhysicsEngine
    {
        #region Attributes
        // the only instance of this singleton class
        private static PhysicsEngine instance = new PhysicsEngine();
        // The initial current level in which the physics will use every update, when the level is completed this variable is
        // updated with the next one in the list.
        private Level lCurrentLevel;
        #endregion Attributes

        #region Properties
        //Returns an instance of this Singleton PhysicsEngine
        public static PhysicsEngine Instance
        {
            get { return instance; }
        }

        // Holds the collision mask for the current level, of type System.Drawing.Bitmap
        Bitmap collisionMask = null;
        #endregion Properties

        #region Constructor
        private PhysicsEngine()
        {
        }
        #endregion Constructor

        #region Accessor/Mutator Methods
        public Bitmap CollisionMask
        {
            get { return collisionMask; }
            set { collisionMask = value; }
        }

        public Level currentLevel
        {
            get
            {
                return lCurrentLevel;
            }
            set
            {
                lCurrentLevel = value;
            }

        }
        #endregion Accessors.Mutators

        #region Methods

        /// <summary>
        /// This is the PhysicsEngine function that will check all the objects collision boxes with each other and to 
        /// deal with the consequences of the collision
        /// </summary>
        /// <param name="worldObjectList">PhysicsObject List to check collision rectangles between each other and with the background</param>
        public void updateWorld(PhysicsObject[] worldObjectList)
        {
            #region identify and handle collisions between PhysicsObjects and Levels
            int resultBackground;
            PhysicsObject p;
            // Walks the list only up to the first null, so live actors must stay packed at the
            // front with no gaps.
            for (int i = 0; i < GameSettings.Instance.sv_maxActors; i++)
            {
                p = worldObjectList[i];
                if (p == null)
                    break;

                // The controller runs before collisions so that input-driven velocity changes are
                // tested against the level in the same tick.
                p.Controller.UpdateObject(p);

                foreach (CollisionBox cb in lCurrentLevel.CurrStage.CollisionBoxes)
                {
                    // A null entry ends the stage's box list; any boxes after it are never tested.
                    if (cb == null) break;

                    resultBackground = cb.checkAndCollide(p);
                    if (resultBackground == (int)CollisionBoxDefaults.destroy)
                    {
                        // Removal here compacts the stage's actorList rather than the
                        // worldObjectList passed in. Each later entry shifts one slot left, and the
                        // last slot is cleared.
                        WorldObject[] cList = Instance.currentLevel.CurrStage.actorList;
                        for (int j = 0; j < GameSettings.Instance.sv_maxActors; j++)
                        {
                            if (cList[j] == null) break;
                            else if (cList[j].Equals(p))
                            {
                                for (int k = j + 1; k < GameSettings.Instance.sv_maxActors; k++)
                                {
                                    cList[k - 1] = cList[k];
                                }
                                cList[GameSettings.Instance.sv_maxActors - 1] = null;
                            }
                        }
                    }
                }
            }
            #endregion

            #region identify and handle collisions between PhysicsObjects and PhysicsObjects
            int result, s;
            foreach (PhysicsObject po1 in worldObjectList)
            {
                // The first null ends the whole update, so objects after a gap get no collision or
                // movement update this tick.
                if (po1 == null)
                    return;                    

                foreach ( PhysicsObject po2 in worldObjectList )
                {
                    if (po2 == null) break;

                    if (!po2.Equals(po1))
                    {                        
                        // Every ordered pair is tested, so each pair is checked twice per tick,
                        // once from each side.
                        result = po1.CollisionBox.checkAndCollide(po2);

                        //destroy condition
                        if (result == (int)CollisionBoxDefaults.destroy)
                        {                            
                            // On destroy po1 is shifted out of the array while the foreach is
                            // still running over the same array, so the entry that moves into
                            // po1's slot is skipped for the rest of this pass. The last slot is
                            // cleared, so a full array does not hold its last actor twice.
                            for (int j = 0; j < GameSettings.Instance.sv_maxActors; j++)
                            {
                                if (worldObjectList[j] == null) break;
                                else if (worldObjectList[j].Equals(po1))
                                {
                                    for (int k = j + 1; k < GameSettings.Instance.sv_maxActors; k++)
                                    {
                                        worldObjectList[k - 1] = worldObjectList[k];
                                    }
                                    worldObjectList[GameSettings.Instance.sv_maxActors - 1] = null;
                                }
                            }
                        }

                        // This cast throws if a PhysicsObject that is not a WorldObject is in the
                        // list.
                        WorldObject wo = (WorldObject)po1;

                        #region Children Checks
                        checkChildren(wo, po2);
                        #endregion
                    }
                }     
                
                #region PhysicsObject Specific Update and Updates
                // A destroyed object gets no position or velocity update on the tick it is
                // removed.
                if ((result = po1.specificUpdates()) == (int)CollisionBoxDefaults.destroy)
                {
                    for (int j = 0; j < GameSettings.Instance.sv_maxActors; j++)
                    {
                        if (worldObjectList[j] == null) break;
                        else if (worldObjectList[j].Equals(po1))
                        {
                            for (int k = j + 1; k < GameSettings.Instance.sv_maxActors; k++)
                            {
                                worldObjectList[k - 1] = worldObjectList[k];
                            }
                            worldObjectList[GameSettings.Instance.sv_maxActors - 1] = null;
                        }
                    }
                }
                else
                {
                    // Position moves using the current velocity before acceleration and gravity
                    // are added, so a velocity change shows up in position only on the following
                    // tick.
                    updatePosition(po1);
                    updateVectors(po1);
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Recursively tests every descendant of wo against po and against all of po's descendants,
        /// so attached child boxes such as flames can hit objects and their children.
        /// </summary>
        private void checkChildren(WorldObject wo, PhysicsObject po)
        {
            foreach (WorldObject woChild in wo.Children)
            {
                woChild.CollisionBox.checkAndCollide(po);
                checkChildren(woChild, po);
                checkOtherChildren(woChild, po);
            }
        }

        private void checkOtherChildren(WorldObject wo, PhysicsObject po)
        {
            // This cast throws if po is not a WorldObject.
            foreach (WorldObject poChild in ((WorldObject)po).Children)
            {
                wo.CollisionBox.checkAndCollide(poChild);
                checkOtherChildren(wo, poChild);
            }
        }

        #region Update Properties Method

        /// <summary>
        /// This function updates a physics objects vectors
        /// </summary>
        /// <param name="po">PhysicsObject to have the vectors updated</param>
        private void updateVectors(PhysicsObject po)
        {
            Physics.Vector.AddVectors(po.Velocity, po.Velocity, po.Acceleration);
            // Gravity is added every tick without limit; only the per-tick displacement is capped
            // by terminal velocity.
            Physics.Vector.AddVectors(po.Velocity, po.Velocity, po.po_gravity);
            Physics.Vector.AddVectors(po.AngularVelocity, po.AngularVelocity, po.AngularAcceleration);
        }

        /// <summary>
        /// This function updates a physics object location
        /// </summary>
        /// <param name="po">PhysicsObject to update location of</param>
        private void updatePosition(PhysicsObject po)
        {
            // Point is a class, so changing this reference moves the object itself.
            Point location = po.Location;
            // Each axis movement is capped at the terminal velocity with the sign kept. With
            // terminal 10 and velocity -14, x changes by -10.
            if (Math.Abs(po.Velocity.i) > po.po_terminalVelocity.i)
            {
                location.x += po.Velocity.i > 0 ? po.po_terminalVelocity.i : -po.po_terminalVelocity.i;
            }
            else
            {
                location.x += po.Velocity.i;
            }

            if (Math.Abs(po.Velocity.j) > po.po_terminalVelocity.j)
            {
                location.y += po.Velocity.j > 0 ? po.po_terminalVelocity.j : -po.po_terminalVelocity.j;
            }
            else
            {
                location.y += po.Velocity.j;
            }

            if (Math.Abs(po.Velocity.k) > po.po_terminalVelocity.k)
            {
                location.z += po.Velocity.k > 0 ? po.po_terminalVelocity.k : -po.po_terminalVelocity.k;
            }
            else
            {
                location.z += po.Velocity.k;
            }
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// The function swaps the velocities of two colliding objects.
        /// </summary>
        /// <param name="po1">Object 1(PhysicsObject) involved in collision</param>
        /// <param name="po2">Object 2(PhysicsObject) involved in collision</param>
        public void doRecoil(PhysicsObject po1, PhysicsObject po2)
        {
            Vector tempVector = po1.Velocity;

            po1.Velocity = po2.Velocity;
            po2.Velocity = tempVector;
        }

        #endregion

        #endregion
    }
}
