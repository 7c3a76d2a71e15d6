/*
 * Drives the merc player character: whip, throwCD and jump only change ActionState and counters,
 * and specificUpdates, run once per update, turns those states into animations, falls, attached
 * children and a timed whip sequence. An input method stores the old state in LastActionState, so
 * the next update sees a change and swaps the animation; the whip sequence advances only on later
 * updates whose whipping state is unchanged. The whip child swaps between a 1x1 collision box and
 * a 130x10 one mid-swing, and the same sequence shows a hit spark and can launch a CD.
 */
using System;
using Tortadex.Graphics.Animation;
using Tortadex.Logic.GameEngine;
using PlayerState = Tortadex.Logic.Physics.PhysicsSettings.enumPlayerActionStates;

namespace Tortadex.Logic.Physics
{
	public class PhysicsMerc : PhysicsPlayer
	{
		/// <summary>
		/// Length of a whip in updates; iWhipIterations counts updates of the current whip and
		/// returns to 0 when it reaches this value.
		/// </summary>
		private int iWhipDuration = 25;
		private int iWhipIterations = 0;
		private PhysicsWhip coWhip;
		private ChildObject coHitSpark;
		private CollisionBoxWhip cbWhipHit;
		private CollisionBoxWhip cbWhipNoHit;
		/// <summary>
		/// Jumps allowed before touching down; iCurrentConsecutiveJumps counts attempts and, while
		/// health is zero or less, is reused as the death countdown.
		/// </summary>
		private int iConsecutiveJumpsAllowed = 2;
		private int iCurrentConsecutiveJumps = 0;
		/// <summary>
		/// Set by throwCD and cleared on the fifth whip update, whether or not a CD was actually
		/// spawned.
		/// </summary>
		private bool bThrowingCD = false;
		/// <summary>
		/// Holds the most recently spawned CD; each throw replaces this reference after placing the
		/// new object in the stage's actor list.
		/// </summary>
		PhysicsShortLife woCD;

		public PhysicsMerc()
			: base()
		{
			this.cbWhipHit = new CollisionBoxWhip();
			this.cbWhipNoHit = new CollisionBoxWhip();
			this.coWhip = new PhysicsWhip();
			this.coWhip.Parent = this;
			// The whip starts with the 1x1 box, so it has no real reach until the fifteenth whip
			// update swaps in cbWhipHit.
			this.coWhip.CollisionBox = cbWhipNoHit;
			this.coWhip.CBXoffset = -75;
			this.coWhip.CBYoffset = 140;
			this.coWhip.AnchorPoint = new Point(0f, 0f, 0f);

			GameStats.Health = 100;

			this.CollisionBox.BoundingBox.X = 0;
			this.CollisionBox.BoundingBox.Y = 0;
			this.CollisionBox.BoundingBox.Width = 50;
			this.CollisionBox.BoundingBox.Height = 170;
			this.CollisionBox.BoundingBoxWidth = 50;
			this.CollisionBox.BoundingBoxHeight = 170;
			this.CBXoffset = 30;
			// The vertical offset is set equal to the box height, 170.
			this.CBYoffset = this.CollisionBox.BoundingBoxHeight;

			this.po_gravity = PhysicsSettings.Instance.sv_mercGravity;

			this.SetAnimation("merc/stand_left/frameset/stand_left.png", AnimationType.LoopForever, 1);

			this.iConsecutiveJumpsAllowed = 2;
			this.iCurrentConsecutiveJumps = 0;

			this.iWhipDuration = 25;
			this.iWhipIterations = 0;
			// Both whip boxes point back at the whip object through WO, so either one can be
			// assigned to coWhip.CollisionBox.
			this.cbWhipHit.WO = coWhip;
			this.cbWhipHit.BoundingBox.X = 0;
			this.cbWhipHit.BoundingBox.Y = 0;
			this.cbWhipHit.BoundingBox.Width = 130;
			this.cbWhipHit.BoundingBox.Height = 10;
			this.cbWhipHit.BoundingBoxWidth = 130;
			this.cbWhipHit.BoundingBoxHeight = 10;

			this.cbWhipNoHit.WO = coWhip;
			this.cbWhipNoHit.BoundingBox.X = 0;
			this.cbWhipNoHit.BoundingBox.Y = 0;
			this.cbWhipNoHit.BoundingBox.Width = 1;
			this.cbWhipNoHit.BoundingBox.Height = 1;
			this.cbWhipNoHit.BoundingBoxWidth = 1;
			this.cbWhipNoHit.BoundingBoxHeight = 1;


			this.coHitSpark = new ChildObject();
			this.coHitSpark.Parent = this;
			this.coHitSpark.SetAnimation(@"\hit\hit.png", AnimationType.LoopOnce, 3);
			// Only the x sign of this anchor changes later: specificUpdates sets it to -210 or 210
			// to match the whip direction before the spark is shown.
			this.coHitSpark.AnchorPoint = new Point(210, -140, 0);
			// 
			// preload the whip frame sets
			//
			FramesetManager.getInstance().getFrameset(@"\merc\whip_left\frameset\whip_whip_left.png");
			FramesetManager.getInstance().getFrameset(@"\merc\whip_left\frameset\whip_left.png");

			FramesetManager.getInstance().getFrameset(@"\merc\whip_right\frameset\whip_whip_right.png");
			FramesetManager.getInstance().getFrameset(@"\merc\whip_right\frameset\whip_right.png");

			bThrowingCD = false;
		}

		public int ConsecutiveJumpsAllowed
		{
			get
			{
				return this.iConsecutiveJumpsAllowed;
			}
			set
			{
				this.iConsecutiveJumpsAllowed = value;
			}
		}

		/// <summary>
		/// Only left-facing states whip left and only right-facing states whip right; while already
		/// whipping or in any other state, the call does nothing.
		/// </summary>
		public void whip()
		{
			if (this.ActionState == (int)PlayerState.StandingLeft || this.ActionState == (int)PlayerState.WalkingLeft || this.ActionState == (int)PlayerState.WalkingUpSlopeLeft || this.ActionState == (int)PlayerState.WalkingDownSlopeLeft || this.ActionState == (int)PlayerState.JumpingLeft || this.ActionState == (int)PlayerState.FallingLeft)
			{
				// LastActionState keeps the state before the whip, so the next update sees a
				// change and sets the body's whip animation while the whip child plays its own
				// whip_whip frameset.
				this.walkStop();
				this.LastActionState = ActionState;
				this.ActionState = (int)PlayerState.WhippingLeft;
				coWhip.SetAnimation(@"\merc\whip_left\frameset\whip_whip_left.png", AnimationType.LoopOnce, 5);
				// The whip child stays attached until the whip ends or the state changes to
				// anything other than whipping.
				AddChildObject(coWhip);
				Tortadex.SoundEngine.SoundEngine.Instance.PlayRandomSoundFrom("merc/whip");
			}
			else if (this.ActionState == (int)PlayerState.StandingRight || this.ActionState == (int)PlayerState.WalkingRight || this.ActionState == (int)PlayerState.WalkingUpSlopeRight || this.ActionState == (int)PlayerState.WalkingDownSlopeRight || this.ActionState == (int)PlayerState.JumpingRight || this.ActionState == (int)PlayerState.FallingRight)
			{
				this.walkStop();
				this.LastActionState = ActionState;
				this.ActionState = (int)PlayerState.WhippingRight;
				coWhip.SetAnimation(@"\merc\whip_right\frameset\whip_whip_right.png", AnimationType.LoopOnce, 5);
				AddChildObject(coWhip);
				Tortadex.SoundEngine.SoundEngine.Instance.PlayRandomSoundFrom("merc/whip");
			}
		}

		/// <summary>
		/// Enters the same whipping state from the same facing states as whip, but attaches no whip
		/// child and plays no sound; bThrowingCD makes the fifth whip update spawn a CD moving in
		/// the facing direction.
		/// </summary>
		public void throwCD()
		{
			if (this.ActionState == (int)PlayerState.StandingLeft || this.ActionState == (int)PlayerState.WalkingLeft || this.ActionState == (int)PlayerState.WalkingUpSlopeLeft || this.ActionState == (int)PlayerState.WalkingDownSlopeLeft || this.ActionState == (int)PlayerState.JumpingLeft || this.ActionState == (int)PlayerState.FallingLeft)
			{
				this.walkStop();
				this.LastActionState = ActionState;
				this.ActionState = (int)PlayerState.WhippingLeft;
				coWhip.SetAnimation(@"\merc\whip_left\frameset\whip_whip_left.png", AnimationType.LoopOnce, 5);
				bThrowingCD = true;
			}
			else if (this.ActionState == (int)PlayerState.StandingRight || this.ActionState == (int)PlayerState.WalkingRight || this.ActionState == (int)PlayerState.WalkingUpSlopeRight || this.ActionState == (int)PlayerState.WalkingDownSlopeRight || this.ActionState == (int)PlayerState.JumpingRight || this.ActionState == (int)PlayerState.FallingRight)
			{
				this.walkStop();
				this.LastActionState = ActionState;
				this.ActionState = (int)PlayerState.WhippingRight;
				coWhip.SetAnimation(@"\merc\whip_right\frameset\whip_whip_right.png", AnimationType.LoopOnce, 5);
				bThrowingCD = true;
			}
		}

		/// <summary>
		/// Jumps
		/// </summary>
		public override void jump()
		{
			// The counter goes up on every attempt, even one over the limit, and it only resets
			// once the state leaves jumping or falling.
			if (this.ActionState == (int)PlayerState.StandingLeft || this.ActionState == (int)PlayerState.WalkingLeft || this.ActionState == (int)PlayerState.WalkingUpSlopeLeft || this.ActionState == (int)PlayerState.WalkingDownSlopeLeft || this.ActionState == (int)PlayerState.JumpingLeft || this.ActionState == (int)PlayerState.FallingLeft)
			{
				this.iCurrentConsecutiveJumps++;
				if (this.iCurrentConsecutiveJumps <= this.ConsecutiveJumpsAllowed)
				{
					// Vertical speed is cleared before JumpVelocity is added, so an air jump gets
					// the full jump speed whatever the fall speed; from the ground the count goes
					// 1 and 2 (allowed), and a third attempt makes 3 and is refused.
					this.Velocity.j = 0;
					this.Velocity.j += PhysicsSettings.Instance.JumpVelocity;
					this.LastActionState = ActionState;
					this.ActionState = (int)PlayerState.JumpingLeft;
				}
			}
			else if (this.ActionState == (int)PlayerState.StandingRight || this.ActionState == (int)PlayerState.WalkingRight || this.ActionState == (int)PlayerState.WalkingUpSlopeRight || this.ActionState == (int)PlayerState.WalkingDownSlopeRight || this.ActionState == (int)PlayerState.JumpingRight || this.ActionState == (int)PlayerState.FallingRight)
			{
				this.iCurrentConsecutiveJumps++;
				if (this.iCurrentConsecutiveJumps <= this.ConsecutiveJumpsAllowed)
				{
					this.Velocity.j = 0;
					this.Velocity.j += PhysicsSettings.Instance.JumpVelocity;
					this.LastActionState = ActionState;
					this.ActionState = (int)PlayerState.JumpingRight;
				}
			}
		}

		/// <summary>
		/// DON'T TRY THIS AT HOME 
		/// This can lead to bad things if you don't understand what you are doing
		/// </summary>
		/// <returns></returns>
		public override int specificUpdates()
		{
			// God mode restores health to 100 before the death check, so the death branch below is
			// never reached while it is on.
			if (PhysicsSettings.Instance.GodMode)
			{
				GameStats.Health = 100;
			}

			if (GameStats.Health <= 0)
			{
				// While health is zero or less every update stops movement, bumps the counter and
				// returns early; the engine state is popped once the counter passes 225 (15 * 15),
				// so dying with a count of 2 after a double jump pops on the 224th such update.
				this.stopAll();
				this.iCurrentConsecutiveJumps++;
				if (this.iCurrentConsecutiveJumps > 15 * 15)
				{
					GameEngine.GameEngine.Instance.PopState();
				}
				return 0;
			}

			//
			// So we don't have the jitter effect as we walk
			//
			if (this.ActionState == (int)PlayerState.WalkingRight || this.ActionState == (int)PlayerState.WalkingLeft)
			{
				// The cast truncates WalkVelocity, so with a WalkVelocity of 5.5 any walking
				// horizontal speed whose magnitude is above 5 clears both velocity components.
				if (Math.Abs(this.Velocity.i) > (int)(PhysicsSettings.Instance.WalkVelocity))
				{
					this.Velocity.i = 0;
					this.Velocity.j = 0;
				}
			}

			if (!this.Vulnerable)
			{
				// Invulnerability lasts until the count exceeds the limit, that is limit + 1
				// updates, after which the count restarts at 0.
				this.InvulnerableIterationCount += 1;
				if (this.InvulnerableIterationCount > this.InvulnerableIterationLimit)
				{
					this.Vulnerable = true;
					this.InvulnerableIterationCount = 0;
				}
			}

			if (this.ActionState != (int)PlayerState.JumpingLeft && this.ActionState != (int)PlayerState.JumpingRight && this.ActionState != (int)PlayerState.FallingLeft && this.ActionState != (int)PlayerState.FallingRight)
			{
				// Being in any state other than jumping or falling resets the count, which is what
				// lets jump allow a full set of jumps again.
				this.iCurrentConsecutiveJumps = 0;
			}

			// At rest, any state other than standing or whipping, and not just after a jump, falls
			// back to standing right.
			if (this.Velocity.magnitude == 0 && this.LastActionState != (int)PlayerState.JumpingRight && this.LastActionState != (int)PlayerState.JumpingLeft && this.ActionState != (int)PlayerState.WhippingRight && this.ActionState != (int)PlayerState.WhippingLeft && this.ActionState != (int)PlayerState.StandingRight && this.ActionState != (int)PlayerState.StandingLeft)
			{
				this.ActionState = (int)PlayerState.StandingRight;
			}
			// When vertical speed exceeds gravity's j component, the sign of the horizontal speed
			// picks the falling side, but walking down a slope, walking or whipping on that same
			// side keep their state; with no horizontal speed only a jumping state turns into
			// falling.
			if (this.Velocity.j > PhysicsSettings.Instance.sv_gravity.j && this.Velocity.i < 0)
			{
				if (this.ActionState != (int)PlayerState.WalkingDownSlopeLeft && this.ActionState != (int)PlayerState.WalkingLeft && this.ActionState != (int)PlayerState.WhippingLeft)
				{
					this.ActionState = (int)PlayerState.FallingLeft;
				}
			}
			else if (this.Velocity.j > PhysicsSettings.Instance.sv_gravity.j && this.Velocity.i > 0)
			{
				if (this.ActionState != (int)PlayerState.WalkingDownSlopeRight && this.ActionState != (int)PlayerState.WalkingRight && this.ActionState != (int)PlayerState.WhippingRight)
				{
					this.ActionState = (int)PlayerState.FallingRight;
				}
			}
			else if (this.Velocity.j > PhysicsSettings.Instance.sv_gravity.j && this.Velocity.i == 0)
			{
				if (this.ActionState == (int)PlayerState.JumpingRight)
				{
					this.ActionState = (int)PlayerState.FallingRight;
				}
				else if (this.ActionState == (int)PlayerState.JumpingLeft)
				{
					this.ActionState = (int)PlayerState.FallingLeft;
				}
			}

			// A state change, whether from input or from the checks above, is handled once:
			// children are detached unless whipping, the new state's animation is set, and
			// LastActionState catches up so the following updates take the else branch.
			if (this.LastActionState != this.ActionState)
			{
				// Remove the child whips and spark when you are not using it
				//
				if (this.ActionState != (int)PlayerState.WhippingLeft && this.ActionState != (int)PlayerState.WhippingRight)
				{
					this.RemoveChildObject(coHitSpark);
					this.RemoveChildObject(coWhip);
				}
				// States without a case here, such as walking down a slope, keep whatever
				// animation is already playing.
				switch (this.ActionState)
				{
					case (int)PlayerState.StandingLeft:
						this.SetAnimation(@"/merc/stand_left/frameset/stand_left.png", AnimationType.LoopForever, 1);
						break;
					case (int)PlayerState.StandingRight:
						this.SetAnimation(@"/merc/stand_right/frameset/stand_right.png", AnimationType.LoopForever, 1);
						break;
					case (int)PlayerState.WalkingLeft:
						this.SetAnimation(@"/merc/walk_left_loop/frameset/walk_left_loop.png", AnimationType.LoopForever, 5);
						break;
					case (int)PlayerState.WalkingRight:
						this.SetAnimation(@"/merc/walk_right_loop/frameset/walk_right_loop.png", AnimationType.LoopForever, 5);
						break;
					case (int)PlayerState.WalkingUpSlopeLeft:
						this.SetAnimation(@"/merc/walk_left_loop/frameset/walk_left_loop.png", AnimationType.LoopForever, 5);
						break;
					case (int)PlayerState.WalkingUpSlopeRight:
						this.SetAnimation(@"/merc/walk_right_loop/frameset/walk_right_loop.png", AnimationType.LoopForever, 5);
						break;
					case (int)PlayerState.JumpingLeft:
						this.SetAnimation(@"/merc/jump_left/frameset/jump_left.png", AnimationType.LoopForever, 10);
						break;
					case (int)PlayerState.JumpingRight:
						this.SetAnimation(@"/merc/jump_right/frameset/jump_right.png", AnimationType.LoopForever, 10);
						break;
					case (int)PlayerState.FallingLeft:
						this.SetAnimation(@"/merc/fall_left/frameset/fall_left.png", AnimationType.LoopForever, 1);
						break;
					case (int)PlayerState.FallingRight:
						this.SetAnimation(@"/merc/fall_right/frameset/fall_right.png", AnimationType.LoopForever, 1);
						break;
					case (int)PlayerState.WhippingLeft:
						this.SetAnimation(@"\merc\whip_left\frameset\whip_left.png", AnimationType.LoopOnce, 5);
						break;
					case (int)PlayerState.WhippingRight:
						this.SetAnimation(@"\merc\whip_right\frameset\whip_right.png", AnimationType.LoopOnce, 5);
						break;
				}
				this.LastActionState = this.ActionState;
			}
			//
			// This runs always  (aka, when the same we are doing something)
			//
			else if (this.ActionState == (int)PlayerState.WhippingLeft || this.ActionState == (int)PlayerState.WhippingRight)
			{
				// Counts updates of the current whip; the checks below act on counts 5, 15 and
				// iWhipDuration.
				iWhipIterations++;

				// When the whip's box reports ShowSpark, the spark is attached on the facing side
				// with its animation restarted, and the flag is cleared so each report shows one
				// spark.
				if (((CollisionBoxWhip)coWhip.CollisionBox).ShowSpark)
				{
					AddChildObject(coHitSpark);
					if (this.ActionState == (int)PlayerState.WhippingLeft)
					{
						this.coHitSpark.AnchorPoint.x = -210;
					}
					else
					{
						this.coHitSpark.AnchorPoint.x = 210;
					}
					this.coHitSpark.SetAnimation(@"\hit\hit.png", AnimationType.LoopOnce, 3);
					((CollisionBoxWhip)coWhip.CollisionBox).ShowSpark = false;
				}

				if (iWhipIterations == 5 && bThrowingCD)
				{
					// Looks for the first empty slot in the stage's actor list; if every slot is
					// filled, i ends equal to sv_maxActors and no CD is spawned.
					int i = 0;
					for (; i < (int)GameSettings.Instance.sv_maxActors; i++)
					{
						if (PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] == null)
							break;
					}
					if (i < GameSettings.Instance.sv_maxActors - 1)
					{
						if (this.ActionState == (int)PlayerState.WhippingLeft)
						{
							// The CD lives 30 updates with no flicker, uses 0.35 times only the j
							// component of the merc's gravity, starts at the merc's x with y
							// reduced by 125, and gets velocity (-40, -10).
							woCD = null;
							woCD = new PhysicsShortLife();
							woCD.IterationsToLive = 30;
							woCD.FlickerTime = 0;
							Vector v = new Vector();
							v.j = PhysicsSettings.Instance.sv_mercGravity.j;

							Vector.ScalarMultVector(v, v, 0.35f);
							woCD.po_gravity = v;
							woCD.CollisionBox = new CollisionBoxCD();
							woCD.Location.x = this.Location.x;
							woCD.Location.y = this.Location.y - 125;
							woCD.SetAnimation(@"\cd\cd_fset.png", AnimationType.LoopForever, 1);
							woCD.Velocity.i = -40f;
							woCD.Velocity.j = -10;

							PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] = woCD;
						}
						else if (this.ActionState == (int)PlayerState.WhippingRight)
						{
							// Same as the left branch except the horizontal velocity is +40.
							woCD = null;
							woCD = new PhysicsShortLife();
							woCD.IterationsToLive = 30;
							woCD.FlickerTime = 0;
							Vector v = new Vector();
							v.j = PhysicsSettings.Instance.sv_mercGravity.j;

							Vector.ScalarMultVector(v, v, 0.35f);
							woCD.po_gravity = v;
							woCD.CollisionBox = new CollisionBoxCD();
							woCD.Location.x = this.Location.x;
							woCD.Location.y = this.Location.y - 125;
							woCD.SetAnimation(@"\cd\cd_fset.png", AnimationType.LoopForever, 1);
							woCD.Velocity.i = 40;
							woCD.Velocity.j = -10;

							PhysicsEngine.Instance.currentLevel.CurrStage.actorList[i] = woCD;
						}
					}
					this.bThrowingCD = false;
				}

				// From the fifteenth update the live hit box is placed in front of the facing
				// side; before that the 1x1 box is in use.
				if (iWhipIterations == 15)
				{
					if (this.ActionState == (int)PlayerState.WhippingLeft)
					{
						// CBXoffset keeps this value after the whip ends until the next fifteenth
						// update sets it again.
						this.coWhip.CBXoffset = 200;
					}
					else if (this.ActionState == (int)PlayerState.WhippingRight)
					{
						this.coWhip.CBXoffset = -75;
					}
					this.coWhip.CollisionBox = this.cbWhipHit;
				}

				if (iWhipIterations >= iWhipDuration)
				{
					// At iWhipDuration the whip returns to the 1x1 box, both children are detached
					// and the merc stands facing the same side; LastActionState still holds the
					// whipping state, so the next update treats standing as a change and sets its
					// animation.
					this.coWhip.CollisionBox = cbWhipNoHit;
					this.RemoveChildObject(coHitSpark);
					this.RemoveChildObject(coWhip);
					iWhipIterations = 0;
					if (this.ActionState == (int)PlayerState.WhippingRight)
					{
						this.ActionState = (int)PlayerState.StandingRight;
					}
					else if (this.ActionState == (int)PlayerState.WhippingLeft)
					{
						this.ActionState = (int)PlayerState.StandingLeft;
					}
				}
			}

			// Every path through this method returns 0.
			return 0;
		}
	}
}
