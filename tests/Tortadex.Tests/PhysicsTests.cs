/*
 * Tests the physics engine on a level built by hand. Each test gets a new Level whose only Stage
 * is made the engine's current level, with a floor 2000 wide whose top is at y 900. Actors and
 * collision boxes go into the first free slots of the stage's fixed arrays. Step runs the engine's
 * updateWorld over the actor array a set number of times, so the expected positions, health and
 * animation frames depend on exact update counts. The tests for loading, animation and controllers
 * call their classes directly, without stepping.
 */
using System;
using System.Drawing;
using System.Linq;
using Tortadex.Graphics.Animation;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic.Physics;
using Tortadex.Resources;
using TuxHunter.Controllers;
using Xunit;
using Point = Tortadex.Logic.Physics.Point;

namespace TortadexTests
{
	public class PhysicsTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets a new Level. The engine is a
		/// singleton, and its currentLevel is replaced in the constructor.
		/// </summary>
		readonly Level mLevel = new Level();

		public PhysicsTests()
		{
			Support.Init();
			mLevel.Stages[0] = new Stage();
			PhysicsEngine.Instance.currentLevel = mLevel;
			// The floor spans x 0 to 2000 with its top at y 900. An actor standing on it has
			// Location.y 900, as the falling actor shows.
			AddBox(new CollisionBoxFloor(), 0, 900, 2000, 50);
		}

		/// <summary>
		/// Add writes into the array this returns, and Step hands the same array to the engine.
		/// </summary>
		WorldObject[] Actors { get { return mLevel.CurrStage.actorList; } }

		T Add<T>(T actor, float x, float y) where T : WorldObject
		{
			actor.Location = new Point(x, y, 0);
			// Array.IndexOf finds the first empty slot. When the array is full it returns -1, and
			// the assignment throws IndexOutOfRangeException.
			Actors[Array.IndexOf(Actors, null)] = actor;
			return actor;
		}

		void AddBox(CollisionBox box, int x, int y, int width, int height)
		{
			// The rectangle and the separate width and height fields are both set, and setSpecial
			// is called only after the size is final.
			box.BoundingBox.X = x; box.BoundingBox.Y = y; box.BoundingBox.Width = width; box.BoundingBox.Height = height;
			box.BoundingBoxWidth = width; box.BoundingBoxHeight = height;
			box.setSpecial();
			CollisionBox[] boxes = mLevel.CurrStage.CollisionBoxes;
			// The floor takes slot 0, so boxes added later start at slot 1. The ramp test relies
			// on this when it reads slots 1 and 2.
			boxes[Array.IndexOf(boxes, null)] = box;
		}

		void Step(int count)
		{
			for (int i = 0; i < count; i++)
				PhysicsEngine.Instance.updateWorld(Actors);
		}

		[Fact]
		public void FloorsWallsSlopesAndPlatformsHoldThePlayer()
		{
			// The wall covers x 0 to 40 and y 300 to 900. The slope box covers x 1000 to 1200 and
			// y 750 to 900.
			AddBox(new CollisionBoxWall(), 0, 300, 40, 600);
			AddBox(new CollisionBoxSlopeBL(), 1000, 750, 200, 150);
			PhysicsMerc falling = Add(new PhysicsMerc(), 500, 700);
			PhysicsMerc walker = Add(new PhysicsMerc(), 200, 900);
			PhysicsMerc climber = Add(new PhysicsMerc(), 1300, 900);
			PhysicsMerc rider = Add(new PhysicsMerc(), 1600, 560);
			MovingPlatformHorizontal platform = Add(new MovingPlatformHorizontal(), 1600, 600);
			platform.Distance = 200;
			platform.Speed = 3;
			Step(2);
			walker.walkLeft();
			climber.walkLeft();
			Step(30);
			Assert.Equal(900, falling.Location.y);
			// The walker starts at x 200 and is expected to stop at 70, to the right of the wall's
			// edge at 40.
			Assert.Equal(70, walker.Location.x);
			// Walking left from 1300 takes the climber onto the slope. It is expected strictly
			// between the slope's top at 750 and the floor at 900.
			Assert.InRange(climber.Location.y, 751, 899);
			Assert.Equal(platform.CollisionBox.BoundingBox.Y, rider.Location.y);
			float x = rider.Location.x;
			Step(10);
			// The platform moves 3 per update, so after 10 updates the rider has moved 30 with it.
			Assert.Equal(x + 30, rider.Location.x);

			// landing from a double jump (falling right, as the platform goes), the rider stands on
			// the platform and can jump again
			rider.jump();
			Step(3);
			rider.jump();
			Step(40);
			Assert.Equal(platform.CollisionBox.BoundingBox.Y, rider.Location.y);
			Assert.Equal((int)playerActionStates.still_right, rider.ActionState);
			rider.jump();
			Assert.Equal(PhysicsSettings.Instance.JumpVelocity, rider.Velocity.j);
		}

		[Fact]
		public void RampsHoldPlayersFeetOnTheSlopeAndLetOtherActorsFall()
		{
			AddBox(new CollisionBoxSlopeBL(), 1000, 750, 200, 150);
			AddBox(new CollisionBoxSlopeBR(), 1400, 750, 200, 150);
			// a piece of a fallen robot drops onto a ramp
			PhysicsShortLife piece = Add(new PhysicsShortLife(), 1100, 790);
			// The piece is given the merc's gravity so that it falls onto the ramp. It is expected
			// to still be in the actor array after 10 updates.
			piece.po_gravity = PhysicsSettings.Instance.sv_mercGravity;
			Step(10);
			Assert.Contains(piece, Actors);

			// the robot's box reaches 5 below its Location; near a ramp's top its feet stand on
			// the slope, 3 below the top
			Triangle[] ramps = { mLevel.CurrStage.CollisionBoxes[1].TriArray[0], mLevel.CurrStage.CollisionBoxes[2].TriArray[0] };
			// Adding CBXoffset to Location puts the robot's box left edge at these x values, near
			// the top end of each ramp. The expected feet are 750 + 3 − 5 = 748.
			int[] boxLefts = { 1004, 1516 };
			float[] feet = new float[2];
			for (int i = 0; i < 2; i++)
			{
				PhysicsGNURobot robot = new PhysicsGNURobot();
				robot.Location = new Point(boxLefts[i] + robot.CBXoffset, 0, 0);
				// intersectionAction is called directly, without stepping, so only the ramp's
				// correction moves the robot.
				ramps[i].intersectionAction(robot);
				feet[i] = robot.Location.y;
			}
			Assert.Equal(new float[] { 748, 748 }, feet);

			PhysicsRectangle overlap = new PhysicsRectangle(0, 0, 10, 10);
			// Intersect replaces the rectangle with the overlap. (0,0,10,10) and (5,5,10,10)
			// overlap in (5,5,5,5).
			overlap.Intersect(new PhysicsRectangle(5, 5, 10, 10));
			Assert.Equal(new[] { 5, 5, 5, 5 }, new[] { overlap.X, overlap.Y, overlap.Width, overlap.Height });
		}

		[Fact]
		public void TheGnuRobotsFlameBurnsAsMuchOnEitherSide()
		{
			// The left victim is 150 to the left of its robot, and the right victim is 120 to the
			// right of its robot, which is turned right. Both are expected to lose the same 5
			// health after two updates.
			PhysicsGNURobot left = Add(new PhysicsGNURobot(), 600, 900);
			PhysicsMerc leftVictim = Add(new PhysicsMerc(), 450, 900);
			PhysicsGNURobot right = Add(new PhysicsGNURobot(), 1400, 900);
			PhysicsMerc rightVictim = Add(new PhysicsMerc(), 1520, 900);
			right.ActionState = (int)playerActionStates.still_right;
			left.attack();
			right.attack();
			Step(2);
			Assert.Equal(95, leftVictim.GameStats.Health);
			Assert.Equal(95, rightVictim.GameStats.Health);
		}

		[Fact]
		public void TouchingAnEnemyCostsHealthAndThrowsThePlayerBack()
		{
			PhysicsMerc player = Add(new PhysicsMerc(), 300, 900);
			// A geek 30 to the right touches the player in the first update. The player is pushed
			// from 300 to 260, with a horizontal velocity of 0.4 times JumpVelocity.
			Add(new PhysicsGeek(), 330, 900);
			Step(1);
			Assert.Equal(95, player.GameStats.Health);
			Assert.Equal(ActionStates.STATE_WALKLEFT_INJURED, player.ActionState);
			Assert.Equal(0.4f * PhysicsSettings.Instance.JumpVelocity, player.Velocity.i);
			Assert.Equal(260, player.Location.x);
		}

		[Fact]
		public void AWhipHitCostsHealthOnceWhileTheEnemyIsInvulnerable()
		{
			PhysicsMerc player = Add(new PhysicsMerc(), 300, 900);
			// The geek stands 120 to the right of the player, within the whip's reach.
			PhysicsGeek geek = Add(new PhysicsGeek(), 420, 900);
			Step(2);
			player.ActionState = (int)playerActionStates.still_right;
			player.whip();
			Assert.Equal((int)playerActionStates.attacking_right, player.ActionState);
			Step(17);
			Assert.Equal(10, geek.GameStats.Health);
			Assert.False(geek.Vulnerable);
			// the whip strikes from its 16th to its 25th update, within the 20 that the enemy
			// stays invulnerable; the next whip strikes again
			Step(10);
			Assert.Equal(10, geek.GameStats.Health);
			Assert.Equal((int)playerActionStates.still_right, player.ActionState);
			Assert.DoesNotContain(player.Children, c => c is PhysicsWhip);
			player.whip();
			Step(17);
			// The second hit takes the remaining 10 health.
			Assert.Equal(0, geek.GameStats.Health);
		}

		[Fact]
		public void DeadEnemiesFlashAndAreRemovedAndTheTuxRobotFallsApart()
		{
			PhysicsGeek geek = Add(new PhysicsGeek(), 300, 900);
			Add(new PhysicsTuxRobot(), 1500, 880);
			Step(2);
			// Setting health to 0 directly starts the death sequence. The frameset is then
			// expected to switch to the null frames after one update and back to the standing
			// frames five updates later.
			geek.GameStats.Health = 0;
			Step(1);
			Assert.Equal("\\null\\null_fset.png", geek.Animation.FramesetPath);
			Step(5);
			Assert.Equal("\\geek\\stand_left\\stand_left.png", geek.Animation.FramesetPath);
			// After 70 more updates the dead geek is expected to be gone from the actor array.
			Step(70);
			Assert.DoesNotContain(geek, Actors);

			// the robot's four pieces fill the stage's last four slots
			for (int i = Array.IndexOf(Actors, null); i < Actors.Length - 4; i++)
				Add(new WorldObject(), 100, 0);
			Actors.OfType<PhysicsTuxRobot>().First().GameStats.Health = 0;
			Step(1);
			Assert.Empty(Actors.OfType<PhysicsTuxRobot>());
			Assert.Equal(4, Actors.OfType<PhysicsShortLife>().Count());
			Assert.Null(Actors[Actors.Length - 1]);
			// The pieces live only a short time, so none should remain after 200 updates.
			Step(200);
			Assert.Empty(Actors.OfType<PhysicsShortLife>());
		}

		[Fact]
		public void LevelsSaveAndLoadAgainAndAMissingFileGivesNothing()
		{
			Level level = LevelLoader.Instance.LoadLevelXML(ResourceManager.Instance.LevelPath + "Warehouse.xml");
			string file = Support.TempFile(".xml");
			// SaveLevelXML reports success as true. The round trip is expected to keep actor
			// order, the player's UserInputController, positions, the background, the transition
			// box in slot 4, and the second stage "Roof".
			Assert.True(LevelLoader.Instance.SaveLevelXML(file, level));
			Level again = LevelLoader.Instance.LoadLevelXML(file);
			Stage stage = again.CurrStage;
			Assert.Equal("Warehouse", stage.StageName);
			Assert.Equal(new[] { "PhysicsMerc", "PhysicsGeek", "PhysicsGNURobot", "PhysicsTuxRobot", "MovingPlatformHorizontal", "ZoomTrigger" },
				stage.actorList.TakeWhile(a => a != null).Select(a => a.GetType().Name).ToArray());
			Assert.Equal(GameSettings.Instance.sv_maxActors, (uint)stage.actorList.Length);
			Assert.Equal(typeof(UserInputController), stage.PlayerActor.Controller.GetType());
			Assert.Equal(900, stage.actorList[2].Location.x);
			Assert.Equal("backgrounds/sky.png", stage.GetBackgroundAt(0).Animation.FramesetPath);
			Assert.IsType<CollisionBoxTransition>(stage.CollisionBoxes[4]);
			WorldObject hand = ((PhysicsTuxRobot)stage.actorList[3]).GetChildAt(0).GetChildAt(0);
			Assert.IsType<PhysicsTuxHand>(hand);
			// The expected x is the plain sum 1900 − 15 − 140 = 1745.
			Assert.Equal(1900 - 15 - 140, hand.Location.x);
			Assert.Equal("Roof", again.Stages[1].StageName);
			// Assigning a new Stage as CurrStage is expected to leave the current stage index at
			// 0.
			again.CurrStage = new Stage();
			Assert.Equal(0, again.CurrentStageIndex);

			// a level file may give a background's rows before its animation
			LevelBackground tiled = new LevelBackground();
			// Rows is set before Animation, and the background must still render as a TiledFrame.
			tiled.Rows = 2;
			tiled.Animation = stage.GetBackgroundAt(0).Animation;
			Assert.IsType<TiledFrame>(tiled.BackgroundRenderable);
			// A path to a file that was never created loads as null instead of throwing.
			Assert.Null(LevelLoader.Instance.LoadLevelXML(Support.TempFile(".xml")));
		}

		[Fact]
		public void AnimationsLoopOnceOrForever()
		{
			Frameset frames = new Frameset();
			for (int i = 0; i < 3; i++)
				frames.addFrame(Support.Plain(1, 1, Color.Red), new System.Drawing.Point(0, 0));
			// With 2, the forever animation advances one frame per two update(1) calls and wraps
			// from 2 to 0, giving 1, 2, 0, 1. The LoopOnce animation, with 1, advances on each
			// call and stops at its last frame, index 2.
			FramesetAnimation forever = new FramesetAnimation(frames, AnimationType.LoopForever, 2);
			FramesetAnimation once = new FramesetAnimation(frames, AnimationType.FromString("LoopOnce"), 1);
			int[] seen = new int[4];
			for (int i = 0; i < 4; i++) { forever.update(1); forever.update(1); seen[i] = forever.CurrentFrameIndex; once.update(1); }
			Assert.Equal(new[] { 1, 2, 0, 1 }, seen);
			Assert.Equal(2, once.CurrentFrameIndex);
			Assert.Equal("LoopOnce", once.AnimationTypeId);

			Frameset one = new Frameset();
			one.addFrame(Support.Plain(1, 1, Color.Red), new System.Drawing.Point(0, 0));
			// A frameset with one frame gets AnimationType.None even when LoopForever is asked
			// for. FromString is case-sensitive, so "loopforever" also gives None.
			Assert.Same(AnimationType.None, new FramesetAnimation(one, AnimationType.LoopForever, 1).AnimationType);
			Assert.Same(AnimationType.None, AnimationType.FromString("loopforever"));
		}

		[Fact]
		public void ControllersRunTheirStepsInSequence()
		{
			PhysicsGeek geek = new PhysicsGeek();
			SequenceController sequence = new SequenceController();
			sequence.AddSubController(new MoveLeftController(2));
			sequence.AddSubController(new DoNothingController(1));
			sequence.AddSubController(new MoveRightController(2));
			string states = "";
			bool going = true;
			for (int i = 0; i < 5; i++)
			{
				// Five updates give the action states 2, 0, 0, 3, 1. The last update returns false
				// because the sequence has finished.
				going = sequence.UpdateObject(geek);
				states += geek.ActionState + " ";
			}
			Assert.Equal("2 0 0 3 1 ", states);
			Assert.False(going);
			// Reset starts the sequence again from its first step, walking left.
			sequence.Reset();
			sequence.UpdateObject(geek);
			Assert.Equal((int)playerActionStates.walking_left, geek.ActionState);

			RandomBehaviorController idle = new RandomBehaviorController();
			// Two updates of the random behaviour are expected to leave the geek standing still.
			idle.UpdateObject(geek);
			idle.UpdateObject(geek);
			Assert.Equal((int)playerActionStates.still, geek.ActionState);
		}
	}
}
