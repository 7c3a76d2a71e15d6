/*
 * Plays the Warehouse level one engine step at a time and checks drawing, keyboard and mouse
 * control, the view keys, enemies, death, a zoom trigger and the change of stage. Input goes
 * through the window: keys and mouse messages are sent, the input engine polls them every 5 ms,
 * and a short sleep before each step lets that poll happen. The gameplay state sits above a bare
 * GameStateAdapter, so getting back to that adapter shows the game has left the level. Dispose
 * releases every key and the mouse button used here and stops the shared engine.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;
using Tortadex.Input;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic.Physics;
using Tortadex.Renderer;
using Tortadex.Resources;
using Tortadex.SoundEngine;
using TuxHunter.Controllers;
using TuxHunter.GameStates;
using Xunit;
using Point = Tortadex.Logic.Physics.Point;

namespace TortadexTests
{
	public class GameplayTests : IDisposable
	{
		readonly TestWindow mWindow = new TestWindow();
		readonly GameStateAdapter mLevelList = new GameStateAdapter();
		Level mLevel;
		GameplayState mState;

		public GameplayTests()
		{
			Support.Init();
			GameEngine.Instance.Stop();
			Direct3DSettings.Instance.ParentWindow = mWindow;
			InputEngine.Instance.Initialize(mWindow);
			// A 5 ms poll lies well inside the 40 ms that Key sleeps.
			InputSettings.Instance.LoopIntervalTime = 5;
			SoundEngine.Instance.Initialize(mWindow);
		}

		public void Dispose()
		{
			// Releases every key any test here presses, so none stays down in the shared input
			// engine.
			foreach (Keys k in new Keys[] { Keys.Left, Keys.Right, Keys.Space, Keys.ControlKey, Keys.Escape, Keys.NumPad7, Keys.NumPad9, Keys.NumPad8, Keys.NumPad2, Keys.NumPad4, Keys.NumPad6 })
				Support.KeyUp(k);
			// Also ends any mouse press begun with 0x201.
			Support.Send(0x202, 0);
			GameEngine.Instance.Stop();
			mWindow.Dispose();
		}

		static Level ShippedLevel()
		{
			return LevelLoader.Instance.LoadLevelXML(ResourceManager.Instance.LevelPath + "Warehouse.xml");
		}

		/// <summary>
		/// The shipped level in a GameplayState on the engine's stack, above a level list.
		/// </summary>
		void Play()
		{
			mLevel = ShippedLevel();
			mState = new GameplayState(mLevel);
			GameEngine.Instance.PushState(mLevelList);
			GameEngine.Instance.PushState(mState);
			// Twelve steps have already run before any test acts.
			Step(12);
		}

		void Step(int count)
		{
			// Stops early once the gameplay state is no longer current, so a popped state is not
			// stepped again.
			for (int i = 0; i < count && GameEngine.Instance.CurrentState == mState; i++)
				mState.Step(22);
		}

		PhysicsMerc Player { get { return (PhysicsMerc)mLevel.CurrStage.PlayerActor; } }

		/// <summary>
		/// A key goes down or up in the window; the input engine polls it and the next step
		/// reads it.
		/// </summary>
		void Key(Keys key, bool down)
		{
			if (down) Support.KeyDown(key); else Support.KeyUp(key);
			// Waits past the 5 ms poll so the key's change has reached the input engine before the
			// step reads it.
			Thread.Sleep(40);
			Step(1);
		}

		T Actor<T>() where T : WorldObject
		{
			// The first actor of that type on the current stage, or null when there is none.
			return mLevel.CurrStage.actorList.OfType<T>().FirstOrDefault();
		}

		[Fact]
		public void TheStageItsActorsAndTheHudAreDrawnAndTheHealthBarFollowsTheHealth()
		{
			Play();
			Bitmap screen = new Bitmap(800, 600);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(screen))
				mState.RenderState(new GDIRenderParameters(g));
			// the player stands at (300, 900): 0.34 times its distance from the view centre (1200,
			// 560) away from the middle of the screen
			Assert.Equal(Color.RoyalBlue.ToArgb(), screen.GetPixel(92, 390).ToArgb());
			Assert.Equal(Color.MidnightBlue.ToArgb(), screen.GetPixel(400, 150).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), screen.GetPixel(250, 35).ToArgb());

			// At half health, the bar's pixel at (250,35) turns from Lime to Gray.
			Player.GameStats.Health = 50;
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(screen))
				mState.RenderState(new GDIRenderParameters(g));
			Assert.Equal(Color.Gray.ToArgb(), screen.GetPixel(250, 35).ToArgb());
		}

		[Fact]
		public void TheArrowsWalkSpaceAndClicksJumpAndControlWhips()
		{
			Play();
			float x = Player.Location.x;
			Key(Keys.Right, true);
			Step(5);
			Assert.Equal((int)playerActionStates.walking_right, Player.ActionState);
			// Key steps once and Step(5) five more times: six steps at 8 units each.
			Assert.Equal(x + 6 * 8, Player.Location.x);
			Key(Keys.Right, false);
			// Releasing the key leaves the player standing, still facing right.
			Assert.Equal((int)playerActionStates.still_right, Player.ActionState);
			Key(Keys.Left, true);
			Assert.Equal((int)playerActionStates.walking_left, Player.ActionState);
			Key(Keys.Left, false);

			Key(Keys.Space, true);
			// Space while standing starts a jump.
			Assert.Equal((int)playerActionStates.jumping_still, Player.ActionState);
			Key(Keys.Space, false);
			Step(3);
			float height = Player.Location.y;
			// A second press while in the air jumps again: the expected j is a fresh jump velocity
			// after two steps of gravity, one for the press and one for the release.
			Key(Keys.Space, true);
			Key(Keys.Space, false);
			Assert.Equal(PhysicsSettings.Instance.JumpVelocity + 2 * PhysicsSettings.Instance.sv_mercGravity.j, Player.Velocity.j);
			// A third press does not restart the jump: j has gone past that value, while the
			// player is still above the recorded height.
			Key(Keys.Space, true);
			Key(Keys.Space, false);
			Assert.True(Player.Velocity.j > PhysicsSettings.Instance.JumpVelocity + 2 * PhysicsSettings.Instance.sv_mercGravity.j);
			Assert.True(Player.Location.y < height);

			// Sixty steps bring the player back to the floor at y 900.
			Step(60);
			Assert.Equal(900, Player.Location.y);
			// A left click also jumps: j turns negative, which is upward here.
			Support.Send(0x201, 0);
			Thread.Sleep(40);
			Step(1);
			Assert.True(Player.Velocity.j < 0);
			Support.Send(0x202, 0);
			Step(60);

			// Console output is captured while Control is pressed and always restored; the attack
			// is expected to print text containing "played".
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try { Key(Keys.ControlKey, true); }
			finally { Console.SetOut(console); }
			Assert.Equal((int)playerActionStates.attacking_right, Player.ActionState);
			// The attack adds a PhysicsWhip as a child of the player.
			Assert.Contains(Player.Children, c => c is PhysicsWhip);
			Assert.Contains("played", output.ToString());
		}

		[Fact]
		public void TheNumPadZoomsAndPansAndEscapeReturnsToTheLevelList()
		{
			Play();
			Stage stage = mLevel.CurrStage;
			float zoom = stage.ZoomFactor;
			// NumPad9 raises the zoom factor and NumPad7 lowers it.
			Key(Keys.NumPad9, true);
			Key(Keys.NumPad9, false);
			Assert.True(stage.ZoomFactor > zoom);
			zoom = stage.ZoomFactor;
			Key(Keys.NumPad7, true);
			Key(Keys.NumPad7, false);
			Assert.True(stage.ZoomFactor < zoom);
			float x = stage.ViewCenter.x, y = stage.ViewCenter.y;
			// NumPad6 and NumPad2 move the view centre toward larger x and y; NumPad4 and NumPad8
			// then move it back.
			Key(Keys.NumPad6, true);
			Key(Keys.NumPad6, false);
			Key(Keys.NumPad2, true);
			Key(Keys.NumPad2, false);
			Assert.True(stage.ViewCenter.x > x);
			Assert.True(stage.ViewCenter.y > y);
			x = stage.ViewCenter.x;
			y = stage.ViewCenter.y;
			Key(Keys.NumPad4, true);
			Key(Keys.NumPad4, false);
			Key(Keys.NumPad8, true);
			Key(Keys.NumPad8, false);
			Assert.True(stage.ViewCenter.x < x);
			Assert.True(stage.ViewCenter.y < y);

			// Escape acts on release: the level stays current while the key is down, and the level
			// list returns once it goes up.
			Key(Keys.Escape, true);
			Assert.Same(mState, GameEngine.Instance.CurrentState);
			Key(Keys.Escape, false);
			Assert.Same(mLevelList, GameEngine.Instance.CurrentState);
		}

		[Fact]
		public void EnemiesMoveAsTheirControllersSay()
		{
			Play();
			float geek = Actor<PhysicsGeek>().Location.x, gnu = Actor<PhysicsGNURobot>().Location.x, tux = Actor<PhysicsTuxRobot>().Location.x;
			// the GNU robot's script: it attacks with its flame, leaves the attack (the flame goes),
			// walks, and attacks again
			PhysicsGNURobot robot = Actor<PhysicsGNURobot>();
			int attacks = 0;
			// Holds the previous step's state, so only the step an attack begins is counted, not
			// each step spent attacking.
			bool attacking = false;
			float attackedAt = 0;
			// Up to 1000 steps are allowed for three attacks.
			for (int i = 0; i < 1000 && attacks < 3; i++)
			{
				Step(1);
				bool now = robot.ActionState == ActorState.ROBOT_ATTACK_LEFT || robot.ActionState == ActorState.ROBOT_ATTACK_RIGHT;
				// The flame is the robot's one child and exists only while it is in an attack
				// state.
				Assert.Equal(now ? 1 : 0, robot.Children.Length);
				// Only the first attack's x is kept, so the later check shows the robot walked
				// between attacks.
				if (now && !attacking && ++attacks == 1)
					attackedAt = robot.Location.x;
				attacking = now;
			}
			Assert.Equal(3, attacks);
			Assert.NotEqual(attackedAt, robot.Location.x);
			// At least one of the three enemies must have moved.
			Assert.True(Actor<PhysicsGeek>().Location.x != geek || robot.Location.x != gnu || Actor<PhysicsTuxRobot>().Location.x != tux);
			Assert.Equal(typeof(GeekController), Actor<PhysicsGeek>().Controller.GetType());
		}

		[Fact]
		public void ThePlayerDiesAtZeroHealthAndTheGameReturnsToTheLevelList()
		{
			Play();
			// With health at 0, the gameplay state is still current after 200 steps and gone by
			// step 300, back to the level list.
			Player.GameStats.Health = 0;
			Step(200);
			Assert.Same(mState, GameEngine.Instance.CurrentState);
			Step(100);
			Assert.Same(mLevelList, GameEngine.Instance.CurrentState);
		}

		[Fact]
		public void TheZoomTriggerZoomsTheViewAndIsThenRemoved()
		{
			Play();
			// At (1350,900) the player sets off the trigger; within 40 steps the zoom reaches at
			// least 0.5 and the trigger has left the actor list.
			Player.Location = new Point(1350, 900, 0);
			Step(40);
			Assert.True(mLevel.CurrStage.ZoomFactor >= 0.5f);
			Assert.Null(Actor<ZoomTrigger>());
		}

		[Fact]
		public void TheTransitionBoxMovesThePlayerIntoTheSecondStage()
		{
			Play();
			PhysicsMerc player = Player;
			// At (110,500) the player touches the transition box; one step later the level is on
			// stage index 1, the player is that stage's first actor and the view centre's x is
			// 800.
			player.Location = new Point(110, 500, 0);
			Step(1);
			Assert.Equal(1, mLevel.CurrentStageIndex);
			Assert.Same(player, mLevel.CurrStage.actorList[0]);
			Assert.Equal(800, mLevel.CurrStage.ViewCenter.x);
			Step(10);
			// Ten steps later the player stands at (200,900) on the new stage.
			Assert.Equal(200, player.Location.x);
			Assert.Equal(900, player.Location.y);
		}
	}
}
