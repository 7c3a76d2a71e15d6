/*
 * Drives the level editor form in LevelBuilder.exe through reflection. Each test creates a fresh,
 * never-shown form, sets its private text boxes, and calls its private handlers and load/save
 * methods through Support. Each test saves the edited level to a unique temp file. It then checks
 * the file twice: once through LevelLoader and once by opening it in a second form, so the
 * editor's save path and load path are tested against each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tortadex.Logic;
using Tortadex.Logic.GameEngine;
using Tortadex.Logic.Physics;
using Tortadex.Resources;
using Xunit;

namespace TortadexTests
{
	public class LevelBuilderTests
	{
		/// <summary>
		/// Resolved once, from the folder the test binaries run in. If the assembly or type is
		/// missing, the static initializer fails, and with it every test in the class.
		/// </summary>
		static readonly Type mg_LevelBuilder = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LevelBuilder.exe"))
			.GetType("Tortadex.Logic.GameEngine.LevelBuilder");

		/// <summary>
		/// Init is empty, but calling it makes Support's static constructor run. That installs the
		/// GDI animation factory before the editor or the loader builds any animation.
		/// </summary>
		public LevelBuilderTests() { Support.Init(); }

		static Form NewBuilder()
		{
			// Uses the form's public parameterless constructor. Callers dispose the form with
			// using.
			return (Form)Activator.CreateInstance(mg_LevelBuilder);
		}

		static string[] Names(Form builder, string list)
		{
			// Returns each item's ToString text in list order. An empty list gives an empty array,
			// which Assert.Empty accepts.
			return Support.Field<ListBox>(builder, list).Items.Cast<object>().Select(o => o.ToString()).ToArray();
		}

		static void Click(Form builder, string handler)
		{
			// Handlers get a null sender and EventArgs.Empty, so any handler called this way must
			// not depend on its sender.
			Support.Call(builder, handler, null, EventArgs.Empty);
		}

		[Fact]
		public void ALevelLoadsIsEditedSavedAndLoadsAgainWithTheChanges()
		{
			string file = Support.TempFile(".xml");
			using (Form builder = NewBuilder())
			{
				Support.Call(builder, "LoadLevel", ResourceManager.Instance.LevelPath + "Warehouse.xml");
				Assert.Equal("Warehouse", Support.Field<TextBox>(builder, "levelNameTextBox").Text);
				Assert.Equal("1", Support.Field<TextBox>(builder, "physicsScaleTextBox").Text);
				Assert.Equal("backgrounds/sky.png", Support.Field<TextBox>(builder, "bgImageTextBox").Text);
				Assert.Equal(new[] { "PhysicsMerc", "PhysicsGeek", "PhysicsGNURobot", "PhysicsTuxRobot", "MovingPlatformHorizontal", "ZoomTrigger" }, Names(builder, "actorList"));
				// slot 0 of the items is the player, not an item
				Assert.Empty(Names(builder, "itemList"));

				Support.Field<TextBox>(builder, "levelNameTextBox").Text = "Edited";
				Support.Field<TextBox>(builder, "physicsScaleTextBox").Text = "2.5";
				// The image is passed as an absolute path under ImagePath. The saved background is
				// expected as hit/hit.png, relative to the image folder.
				Support.Call(builder, "SetBackgroundImage", ResourceManager.Instance.ImagePath + "hit/hit.png");
				ListBox actors = Support.Field<ListBox>(builder, "actorList");
				// Removing index 1 drops PhysicsGeek and leaves five actors. Adding one appends a
				// sixth entry and selects it, so SelectedIndex becomes 5.
				actors.SelectedIndex = 1;
				Click(builder, "actorRemoveButton_Click");
				Click(builder, "actorButton_Click");
				Assert.Equal(5, actors.SelectedIndex);
				Click(builder, "particleButton_Click");
				Click(builder, "itemButton_Click");
				// Adding terrain and then removing it is expected to leave terrain slot 0 empty in
				// the saved file.
				Click(builder, "terrainButton_Click");
				Click(builder, "terrainRemoveButton_Click");
				// After the removal, entry 1 is the GNU robot. Its health is changed through the
				// entry's Object field, to check that edits made on a list entry reach the saved
				// file.
				WorldObject gnu = Support.Field<WorldObject>(actors.Items[1], "Object");
				gnu.GameStats.Health = 7;
				Support.Call(builder, "SaveLevel", file);
			}

			Stage stage = LevelLoader.Instance.LoadLevelXML(file).CurrStage;
			Assert.Equal("Edited", stage.StageName);
			Assert.Equal(2.5f, stage.physicsScale);
			LevelBackground background = stage.GetBackgroundAt(0);
			Assert.Equal("hit/hit.png", background.Animation.FramesetPath);
			Assert.Equal(new double[] { 3, 3, 1 }, new double[] { background.Rows, background.Columns, background.ParallaxFactor });
			// The added actor is saved as a plain WorldObject after the five kept ones. TakeWhile
			// compares only the filled slots before the first null.
			Assert.Equal(new[] { "PhysicsMerc", "PhysicsGNURobot", "PhysicsTuxRobot", "MovingPlatformHorizontal", "ZoomTrigger", "WorldObject" },
				stage.actorList.TakeWhile(a => a != null).Select(a => a.GetType().Name).ToArray());
			Assert.All(stage.actorList.Skip(6), a => Assert.Null(a));
			// The actor and particle arrays are sized to the game settings' maximums, not to the
			// number of objects saved.
			Assert.Equal(GameSettings.Instance.sv_maxActors, (uint)stage.actorList.Length);
			Assert.Equal(GameSettings.Instance.sv_maxParticles, (uint)stage.particleList.Length);
			Assert.IsType<PhysicsParticle>(stage.particleList[0]);
			Assert.Null(stage.terrainList[0]);
			Assert.Equal(7, stage.actorList[1].GameStats.Health);

			using (Form builder = NewBuilder())
			{
				Support.Call(builder, "LoadLevel", file);
				Assert.Equal("Edited", Support.Field<TextBox>(builder, "levelNameTextBox").Text);
				Assert.Equal(new[] { "PhysicsParticle" }, Names(builder, "particleList"));
				Assert.Equal(new[] { "WorldObject" }, Names(builder, "itemList"));
			}
		}

		[Fact]
		public void ANewLevelHasOneStageAndBackgroundsAreNamedRelativeToTheImageFolder()
		{
			string file = Support.TempFile(".xml");
			using (Form builder = NewBuilder())
			{
				// BasePath lies outside the image folder, so the name shown climbs out with "../".
				// The space in the folder name is kept.
				Support.Call(builder, "SetBackgroundImage", ResourceManager.Instance.BasePath + "other images/sky 2.png");
				Assert.Equal("../other images/sky 2.png", Support.Field<TextBox>(builder, "bgImageTextBox").Text);
				// "[None]" in the box is expected to mean no background, which the count of 0
				// after loading confirms.
				Support.Field<TextBox>(builder, "bgImageTextBox").Text = "[None]";
				Click(builder, "itemButton_Click");
				Support.Call(builder, "SaveLevel", file);
			}
			Level level = LevelLoader.Instance.LoadLevelXML(file);
			// A level never loaded keeps the editor's default name "Level" and saves one stage, so
			// slot 1 of the loaded stages is null.
			Assert.Equal("Level", level.CurrStage.StageName);
			Assert.Equal(0, level.CurrStage.GetBackgroundCount());
			Assert.Null(level.Stages[1]);
			using (Form builder = NewBuilder())
			{
				Support.Call(builder, "LoadLevel", file);
				Assert.Equal(new[] { "WorldObject" }, Names(builder, "itemList"));
			}
		}
	}
}
