/*
 * Edits game levels in a Windows Forms window. Loading reads a level through LevelLoader and
 * copies the current stage's name, physics scale, first background path and four object arrays
 * into the text boxes and list boxes. Saving runs the other way: the fields and lists are written
 * back into that stage and the level is serialized. mLevel is the only state shared between loads
 * and saves. Each list box holds ListEntry wrappers around the real WorldObject instances, so
 * edits made in the property grid change the objects that are saved.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;
using Tortadex.Logic.Physics;
using Tortadex.Resources;

namespace Tortadex.Logic.GameEngine
{
	public class LevelBuilder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox levelNameTextBox;
		private System.Windows.Forms.Label levelNameLabel;
		private System.Windows.Forms.Label physicsScaleLabel;
		private System.Windows.Forms.TextBox physicsScaleTextBox;
		private System.Windows.Forms.Label bgImageLabel;
		private System.Windows.Forms.TextBox bgImageTextBox;
		private System.Windows.Forms.Button bgImageButton;
		private System.Windows.Forms.Button itemButton;
		private System.Windows.Forms.Button actorButton;
		private System.Windows.Forms.Button terrainButton;
		private System.Windows.Forms.Button particleButton;
		private System.Windows.Forms.ListBox itemList;
		private System.Windows.Forms.ListBox actorList;
		private System.Windows.Forms.ListBox terrainList;
		private System.Windows.Forms.ListBox particleList;
		private System.Windows.Forms.Button loadButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button itemEditButton;
		private System.Windows.Forms.Button itemRemoveButton;
		private System.Windows.Forms.Button actorRemoveButton;
		private System.Windows.Forms.Button actorEditButton;
		private System.Windows.Forms.Button terrainRemoveButton;
		private System.Windows.Forms.Button terrainEditButton;
		private System.Windows.Forms.Button particleRemoveButton;
		private System.Windows.Forms.Button particleEditButton;

		#region constructor stuff

		/// <summary>
		/// Runs the form's message loop until the window closes. Loading a level loads its
		/// framesets, so the GDI animation factory is installed first.
		/// </summary>
		[STAThread]
		public static void Main() 
		{
			AnimationFactory.setInstance(new GDIAnimationFactory());
			System.Console.WriteLine("You are now running the level builder program for the Tortadex Game Engine.");
			Application.Run(new LevelBuilder());
		}

		/// <summary>
		/// The level being edited; its current stage is the one shown.
		/// </summary>
		private Level mLevel = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public LevelBuilder()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
			// These lines run on every dispose, including a dispose from the finalizer.
			System.Console.WriteLine("You have exited the level builder program for the Tortadex Game Engine.");
			System.Console.WriteLine("Have A Nice Day!");
		}

		#endregion constructor stuff

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.levelNameTextBox = new System.Windows.Forms.TextBox();
         this.levelNameLabel = new System.Windows.Forms.Label();
         this.physicsScaleLabel = new System.Windows.Forms.Label();
         this.physicsScaleTextBox = new System.Windows.Forms.TextBox();
         this.bgImageLabel = new System.Windows.Forms.Label();
         this.bgImageTextBox = new System.Windows.Forms.TextBox();
         this.bgImageButton = new System.Windows.Forms.Button();
         this.itemButton = new System.Windows.Forms.Button();
         this.actorButton = new System.Windows.Forms.Button();
         this.terrainButton = new System.Windows.Forms.Button();
         this.particleButton = new System.Windows.Forms.Button();
         this.itemList = new System.Windows.Forms.ListBox();
         this.actorList = new System.Windows.Forms.ListBox();
         this.terrainList = new System.Windows.Forms.ListBox();
         this.particleList = new System.Windows.Forms.ListBox();
         this.loadButton = new System.Windows.Forms.Button();
         this.saveButton = new System.Windows.Forms.Button();
         this.itemEditButton = new System.Windows.Forms.Button();
         this.itemRemoveButton = new System.Windows.Forms.Button();
         this.actorRemoveButton = new System.Windows.Forms.Button();
         this.actorEditButton = new System.Windows.Forms.Button();
         this.terrainRemoveButton = new System.Windows.Forms.Button();
         this.terrainEditButton = new System.Windows.Forms.Button();
         this.particleRemoveButton = new System.Windows.Forms.Button();
         this.particleEditButton = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // levelNameTextBox
         // 
         this.levelNameTextBox.Location = new System.Drawing.Point(112, 48);
         this.levelNameTextBox.Name = "levelNameTextBox";
         this.levelNameTextBox.Size = new System.Drawing.Size(416, 20);
         this.levelNameTextBox.TabIndex = 0;
         this.levelNameTextBox.Text = "Level";
         // 
         // levelNameLabel
         // 
         this.levelNameLabel.Location = new System.Drawing.Point(40, 48);
         this.levelNameLabel.Name = "levelNameLabel";
         this.levelNameLabel.Size = new System.Drawing.Size(72, 23);
         this.levelNameLabel.TabIndex = 1;
         this.levelNameLabel.Text = "Level Name:";
         this.levelNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // physicsScaleLabel
         // 
         this.physicsScaleLabel.Location = new System.Drawing.Point(32, 112);
         this.physicsScaleLabel.Name = "physicsScaleLabel";
         this.physicsScaleLabel.Size = new System.Drawing.Size(80, 23);
         this.physicsScaleLabel.TabIndex = 2;
         this.physicsScaleLabel.Text = "Physics Scale:";
         this.physicsScaleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // physicsScaleTextBox
         // 
         this.physicsScaleTextBox.Location = new System.Drawing.Point(112, 112);
         this.physicsScaleTextBox.Name = "physicsScaleTextBox";
         this.physicsScaleTextBox.Size = new System.Drawing.Size(48, 20);
         this.physicsScaleTextBox.TabIndex = 3;
         this.physicsScaleTextBox.Text = "1";
         // 
         // bgImageLabel
         // 
         this.bgImageLabel.Location = new System.Drawing.Point(8, 80);
         this.bgImageLabel.Name = "bgImageLabel";
         this.bgImageLabel.Size = new System.Drawing.Size(104, 23);
         this.bgImageLabel.TabIndex = 4;
         this.bgImageLabel.Text = "Background Image:";
         this.bgImageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // bgImageTextBox
         // 
         this.bgImageTextBox.Location = new System.Drawing.Point(112, 80);
         this.bgImageTextBox.Name = "bgImageTextBox";
         this.bgImageTextBox.ReadOnly = true;
         this.bgImageTextBox.Size = new System.Drawing.Size(416, 20);
         this.bgImageTextBox.TabIndex = 5;
         this.bgImageTextBox.Text = "[None]";
         // 
         // bgImageButton
         // 
         this.bgImageButton.Location = new System.Drawing.Point(536, 80);
         this.bgImageButton.Name = "bgImageButton";
         this.bgImageButton.TabIndex = 6;
         this.bgImageButton.Text = "Browse...";
         this.bgImageButton.Click += new System.EventHandler(this.bgImageButton_Click);
         // 
         // itemButton
         // 
         this.itemButton.Location = new System.Drawing.Point(32, 152);
         this.itemButton.Name = "itemButton";
         this.itemButton.Size = new System.Drawing.Size(104, 23);
         this.itemButton.TabIndex = 7;
         this.itemButton.Text = "Add New Item";
         this.itemButton.Click += new System.EventHandler(this.itemButton_Click);
         // 
         // actorButton
         // 
         this.actorButton.Location = new System.Drawing.Point(184, 152);
         this.actorButton.Name = "actorButton";
         this.actorButton.Size = new System.Drawing.Size(104, 23);
         this.actorButton.TabIndex = 8;
         this.actorButton.Text = "Add New Actor";
         this.actorButton.Click += new System.EventHandler(this.actorButton_Click);
         // 
         // terrainButton
         // 
         this.terrainButton.Location = new System.Drawing.Point(336, 152);
         this.terrainButton.Name = "terrainButton";
         this.terrainButton.Size = new System.Drawing.Size(104, 23);
         this.terrainButton.TabIndex = 9;
         this.terrainButton.Text = "Add New Terrain";
         this.terrainButton.Click += new System.EventHandler(this.terrainButton_Click);
         // 
         // particleButton
         // 
         this.particleButton.Location = new System.Drawing.Point(488, 152);
         this.particleButton.Name = "particleButton";
         this.particleButton.Size = new System.Drawing.Size(104, 23);
         this.particleButton.TabIndex = 10;
         this.particleButton.Text = "Add New Particle";
         this.particleButton.Click += new System.EventHandler(this.particleButton_Click);
         // 
         // itemList
         // 
         this.itemList.Location = new System.Drawing.Point(16, 184);
         this.itemList.Name = "itemList";
         this.itemList.ScrollAlwaysVisible = true;
         this.itemList.Size = new System.Drawing.Size(136, 238);
         this.itemList.TabIndex = 11;
         // 
         // actorList
         // 
         this.actorList.Location = new System.Drawing.Point(168, 184);
         this.actorList.Name = "actorList";
         this.actorList.ScrollAlwaysVisible = true;
         this.actorList.Size = new System.Drawing.Size(136, 238);
         this.actorList.TabIndex = 12;
         // 
         // terrainList
         // 
         this.terrainList.Location = new System.Drawing.Point(320, 184);
         this.terrainList.Name = "terrainList";
         this.terrainList.ScrollAlwaysVisible = true;
         this.terrainList.Size = new System.Drawing.Size(136, 238);
         this.terrainList.TabIndex = 13;
         // 
         // particleList
         // 
         this.particleList.Location = new System.Drawing.Point(472, 184);
         this.particleList.Name = "particleList";
         this.particleList.ScrollAlwaysVisible = true;
         this.particleList.Size = new System.Drawing.Size(136, 238);
         this.particleList.TabIndex = 14;
         // 
         // loadButton
         // 
         this.loadButton.Location = new System.Drawing.Point(8, 8);
         this.loadButton.Name = "loadButton";
         this.loadButton.Size = new System.Drawing.Size(120, 23);
         this.loadButton.TabIndex = 15;
         this.loadButton.Text = "Load Level From File";
         this.loadButton.Click += new System.EventHandler(this.loadButton_Click);
         // 
         // saveButton
         // 
         this.saveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         this.saveButton.Location = new System.Drawing.Point(216, 472);
         this.saveButton.Name = "saveButton";
         this.saveButton.Size = new System.Drawing.Size(200, 32);
         this.saveButton.TabIndex = 16;
         this.saveButton.Text = "Save Level";
         this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
         // 
         // itemEditButton
         // 
         this.itemEditButton.Location = new System.Drawing.Point(24, 432);
         this.itemEditButton.Name = "itemEditButton";
         this.itemEditButton.Size = new System.Drawing.Size(56, 23);
         this.itemEditButton.TabIndex = 17;
         this.itemEditButton.Text = "Edit";
         this.itemEditButton.Click += new System.EventHandler(this.itemEditButton_Click);
         // 
         // itemRemoveButton
         // 
         this.itemRemoveButton.Location = new System.Drawing.Point(88, 432);
         this.itemRemoveButton.Name = "itemRemoveButton";
         this.itemRemoveButton.Size = new System.Drawing.Size(56, 23);
         this.itemRemoveButton.TabIndex = 18;
         this.itemRemoveButton.Text = "Remove";
         this.itemRemoveButton.Click += new System.EventHandler(this.itemRemoveButton_Click);
         // 
         // actorRemoveButton
         // 
         this.actorRemoveButton.Location = new System.Drawing.Point(240, 432);
         this.actorRemoveButton.Name = "actorRemoveButton";
         this.actorRemoveButton.Size = new System.Drawing.Size(56, 23);
         this.actorRemoveButton.TabIndex = 20;
         this.actorRemoveButton.Text = "Remove";
         this.actorRemoveButton.Click += new System.EventHandler(this.actorRemoveButton_Click);
         // 
         // actorEditButton
         // 
         this.actorEditButton.Location = new System.Drawing.Point(176, 432);
         this.actorEditButton.Name = "actorEditButton";
         this.actorEditButton.Size = new System.Drawing.Size(56, 23);
         this.actorEditButton.TabIndex = 19;
         this.actorEditButton.Text = "Edit";
         this.actorEditButton.Click += new System.EventHandler(this.actorEditButton_Click);
         // 
         // terrainRemoveButton
         // 
         this.terrainRemoveButton.Location = new System.Drawing.Point(392, 432);
         this.terrainRemoveButton.Name = "terrainRemoveButton";
         this.terrainRemoveButton.Size = new System.Drawing.Size(56, 23);
         this.terrainRemoveButton.TabIndex = 22;
         this.terrainRemoveButton.Text = "Remove";
         this.terrainRemoveButton.Click += new System.EventHandler(this.terrainRemoveButton_Click);
         // 
         // terrainEditButton
         // 
         this.terrainEditButton.Location = new System.Drawing.Point(328, 432);
         this.terrainEditButton.Name = "terrainEditButton";
         this.terrainEditButton.Size = new System.Drawing.Size(56, 23);
         this.terrainEditButton.TabIndex = 21;
         this.terrainEditButton.Text = "Edit";
         this.terrainEditButton.Click += new System.EventHandler(this.terrainEditButton_Click);
         // 
         // particleRemoveButton
         // 
         this.particleRemoveButton.Location = new System.Drawing.Point(544, 432);
         this.particleRemoveButton.Name = "particleRemoveButton";
         this.particleRemoveButton.Size = new System.Drawing.Size(56, 23);
         this.particleRemoveButton.TabIndex = 24;
         this.particleRemoveButton.Text = "Remove";
         this.particleRemoveButton.Click += new System.EventHandler(this.particleRemoveButton_Click);
         // 
         // particleEditButton
         // 
         this.particleEditButton.Location = new System.Drawing.Point(480, 432);
         this.particleEditButton.Name = "particleEditButton";
         this.particleEditButton.Size = new System.Drawing.Size(56, 23);
         this.particleEditButton.TabIndex = 23;
         this.particleEditButton.Text = "Edit";
         this.particleEditButton.Click += new System.EventHandler(this.particleEditButton_Click);
         // 
         // LevelBuilder
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(624, 518);
         this.Controls.Add(this.particleRemoveButton);
         this.Controls.Add(this.particleEditButton);
         this.Controls.Add(this.terrainRemoveButton);
         this.Controls.Add(this.terrainEditButton);
         this.Controls.Add(this.actorRemoveButton);
         this.Controls.Add(this.actorEditButton);
         this.Controls.Add(this.itemRemoveButton);
         this.Controls.Add(this.itemEditButton);
         this.Controls.Add(this.saveButton);
         this.Controls.Add(this.loadButton);
         this.Controls.Add(this.particleList);
         this.Controls.Add(this.terrainList);
         this.Controls.Add(this.actorList);
         this.Controls.Add(this.itemList);
         this.Controls.Add(this.particleButton);
         this.Controls.Add(this.terrainButton);
         this.Controls.Add(this.actorButton);
         this.Controls.Add(this.itemButton);
         this.Controls.Add(this.bgImageButton);
         this.Controls.Add(this.bgImageTextBox);
         this.Controls.Add(this.bgImageLabel);
         this.Controls.Add(this.physicsScaleTextBox);
         this.Controls.Add(this.physicsScaleLabel);
         this.Controls.Add(this.levelNameLabel);
         this.Controls.Add(this.levelNameTextBox);
         this.Name = "LevelBuilder";
         this.Text = "LevelBuilder";
         this.ResumeLayout(false);

		}
		#endregion

		#region event methods

		private void loadButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Level Files (*.xml)|*.xml";
			dialog.InitialDirectory = ResourceManager.Instance.LevelPath;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				LoadLevel(dialog.FileName);
			}
		}
	
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "Level Files (*.xml)|*.xml";
			dialog.InitialDirectory = ResourceManager.Instance.LevelPath;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				SaveLevel(dialog.FileName);
			}
		}

		private void bgImageButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "Images (*.png;*.gif;*.jpg;*.bmp)|*.png;*.gif;*.jpg;*.bmp";
			dialog.InitialDirectory = ResourceManager.Instance.ImagePath;
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				SetBackgroundImage(dialog.FileName);
			}
		}
	
		private void itemButton_Click(object sender, System.EventArgs e)
		{
			// The item, actor and terrain buttons each add a plain WorldObject. Only the particle
			// button adds a different type, so it appears in its list under a different name.
			AddObject(itemList, new WorldObject());
		}
	
		private void actorButton_Click(object sender, System.EventArgs e)
		{
			AddObject(actorList, new WorldObject());
		}
	
		private void terrainButton_Click(object sender, System.EventArgs e)
		{
			AddObject(terrainList, new WorldObject());
		}
	
		private void particleButton_Click(object sender, System.EventArgs e)
		{
			AddObject(particleList, new PhysicsParticle());
		}
	
		private void itemEditButton_Click(object sender, System.EventArgs e)
		{
			EditSelected(itemList);
		}

		private void actorEditButton_Click(object sender, System.EventArgs e)
		{
			EditSelected(actorList);
		}

		private void terrainEditButton_Click(object sender, System.EventArgs e)
		{
			EditSelected(terrainList);
		}

		private void particleEditButton_Click(object sender, System.EventArgs e)
		{
			EditSelected(particleList);
		}

		private void itemRemoveButton_Click(object sender, System.EventArgs e)
		{
			RemoveSelected(itemList);
		}

		private void actorRemoveButton_Click(object sender, System.EventArgs e)
		{
			RemoveSelected(actorList);
		}

		private void terrainRemoveButton_Click(object sender, System.EventArgs e)
		{
			RemoveSelected(terrainList);
		}
	
		private void particleRemoveButton_Click(object sender, System.EventArgs e)
		{
			RemoveSelected(particleList);
		}
		#endregion

		#region level editing

		/// <summary>
		/// Shows a list's object by its type's name.
		/// </summary>
		private class ListEntry
		{
			public WorldObject Object;

			public ListEntry(WorldObject obj)
			{
				Object = obj;
			}

			public override string ToString()
			{
				// Entries of the same type show the same text, so the user can tell them apart
				// only by their position in the list.
				return Object.GetType().Name;
			}
		}

		private void LoadLevel(string fileName)
		{
			// The loaded level replaces mLevel, and any unsaved edits in the list boxes are
			// overwritten by the lists that follow.
			mLevel = LevelLoader.Instance.LoadLevelXML(fileName);
			Stage stage = mLevel.CurrStage;
			levelNameTextBox.Text = stage.StageName;
			physicsScaleTextBox.Text = stage.physicsScale.ToString();
			// Only the first background is shown. Any others are kept in the stage and are left
			// alone on save unless the text is set to "[None]".
			bgImageTextBox.Text = stage.GetBackgroundCount() > 0 ? stage.GetBackgroundAt(0).Animation.FramesetPath : "[None]";
			FillList(itemList, stage.itemList, 1);
			FillList(actorList, stage.actorList, 0);
			FillList(terrainList, stage.terrainList, 0);
			FillList(particleList, stage.particleList, 0);
		}

		/// <summary>
		/// Lists the objects from slot first on; slot 0 of the items is the player, not an item.
		/// </summary>
		private void FillList(ListBox list, WorldObject[] objects, int first)
		{
			list.Items.Clear();
			// Null slots are skipped, so gaps close up in the list. For example, items [player, A,
			// null, B] with first 1 list as A, B, and PackList later writes them back as [null, A,
			// B, null, ...].
			for (int i = first; i < objects.Length; i++)
			{
				if (objects[i] != null)
					list.Items.Add(new ListEntry(objects[i]));
			}
		}

		/// <summary>
		/// Writes the fields and lists into the current stage (of a new level with one stage when
		/// none was loaded) and saves the level.
		/// </summary>
		private void SaveLevel(string fileName)
		{
			if (mLevel == null)
			{
				mLevel = new Level();
				mLevel.Stages[0] = new Stage();
			}
			Stage stage = mLevel.CurrStage;
			GameSettings settings = GameSettings.Instance;
			stage.StageName = levelNameTextBox.Text;
			// Non-numeric text makes float.Parse throw before SaveLevelXML runs, so no file is
			// written. The stage name set just above has already been changed in memory.
			stage.physicsScale = float.Parse(physicsScaleTextBox.Text);
			// "[None]" is the same text that load and the designer use for no background. Choosing
			// it clears every background, not only the first.
			if (bgImageTextBox.Text == "[None]")
			{
				stage.Backgrounds = new LevelBackground[0];
			}
			else if (stage.GetBackgroundCount() == 0)
			{
				LevelBackground background = new LevelBackground();
				background.SetAnimation(bgImageTextBox.Text, AnimationType.None, 1);
				stage.AddBackground(background);
			}
			else if (stage.GetBackgroundAt(0).Animation.FramesetPath != bgImageTextBox.Text)
			{
				// Only the image changes; the rows, columns and parallax factor stay.
				FramesetAnimation animation = stage.GetBackgroundAt(0).Animation;
				stage.GetBackgroundAt(0).SetAnimation(bgImageTextBox.Text, animation.AnimationType, (int)animation.AnimationDelay);
			}
			// The array sizes come from GameSettings, which by default are 100 items, 100 actors,
			// 1000 terrain objects and 1000 particles. Slot 0 of the new item array is left null.
			stage.itemList = PackList(itemList, settings.sv_maxItems, 1);
			stage.actorList = PackList(actorList, settings.sv_maxActors, 0);
			stage.terrainList = PackList(terrainList, settings.sv_maxTerrainObjects, 0);
			stage.particleList = PackList(particleList, settings.sv_maxParticles, 0);
			// The returned flag is ignored; a failed write surfaces as an exception out of the
			// click handler.
			LevelLoader.Instance.SaveLevelXML(fileName, mLevel);
		}

		/// <summary>
		/// The list's objects from slot first on, in an array of the size the engine uses.
		/// </summary>
		private WorldObject[] PackList(ListBox list, uint size, int first)
		{
			WorldObject[] objects = new WorldObject[size];
			for (int i = 0; i < list.Items.Count; i++)
			{
				// Entries fill slots first, first+1 and so on. With the default 100 items and
				// first 1, a 100th listed item would index slot 100 and throw
				// IndexOutOfRangeException.
				objects[first + i] = ((ListEntry)list.Items[i]).Object;
			}
			return objects;
		}

		/// <summary>
		/// A background's id is the image's path relative to the image folder.
		/// </summary>
		private void SetBackgroundImage(string fileName)
		{
			Uri images = new Uri(ResourceManager.Instance.ImagePath);
			// MakeRelativeUri escapes the path and uses forward slashes, and UnescapeDataString
			// turns escapes such as %20 back into spaces. For example, with ImagePath
			// C:\game\images\ and a file at C:\game\images\sky 1.png, the result is "sky 1.png".
			// If ImagePath lacks a trailing separator, the result is computed from its parent
			// folder and includes the folder name.
			bgImageTextBox.Text = Uri.UnescapeDataString(images.MakeRelativeUri(new Uri(fileName)).ToString());
		}

		private void AddObject(ListBox list, WorldObject obj)
		{
			list.Items.Add(new ListEntry(obj));
			// The new entry is selected so that Edit and Remove act on it at once.
			list.SelectedIndex = list.Items.Count - 1;
		}

		private void EditSelected(ListBox list)
		{
			// SelectedItem is null when nothing is selected, so the button then does nothing.
			ListEntry entry = list.SelectedItem as ListEntry;
			if (entry == null)
				return;
			Form dialog = new Form();
			dialog.Text = "Edit " + entry;
			dialog.Size = new Size(400, 500);
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			// The grid edits the object held by the list entry directly. Changes apply as they are
			// made, cannot be cancelled, and are saved with the level.
			grid.SelectedObject = entry.Object;
			dialog.Controls.Add(grid);
			// The dialog is modal, so the builder window stays blocked until the editor is closed.
			dialog.ShowDialog(this);
		}

		private void RemoveSelected(ListBox list)
		{
			// SelectedIndex is -1 when nothing is selected, and the check keeps RemoveAt from
			// throwing in that case.
			if (list.SelectedIndex >= 0)
				list.Items.RemoveAt(list.SelectedIndex);
		}

		#endregion
	}
}
