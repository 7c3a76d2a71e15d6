/*
 * Loads an image file through a chosen frameset provider into a Frameset, which the FramePanel
 * holds together with the current frame index, and lets the user browse, extend, re-anchor and
 * save it. Menu handlers first ask a dialog for a file name, which is null on cancel, then pass it
 * with a new provider to LoadFrameset, LoadBackground or SaveFrameset, and each of these returns
 * early on null. UpdateCurrentFrame is the single place that moves the panel index, the caption
 * and the list selection together; loading, adding and both navigation buttons all go through it.
 * The toolbars dispatch by comparing the clicked button with the button fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Tortadex.Graphics.Animation;
using Tortadex.Graphics.Animation.GDI;
using Tortadex.Graphics;

namespace FramesetViewer
{
  /// <summary>
  /// Main window: lists the frames of the loaded frameset, shows the current frame with an optional
  /// background and guides, and opens, adds and saves frames.
  /// </summary>
  public class FrameView : System.Windows.Forms.Form
  {
    private System.Windows.Forms.MainMenu mainMenu;
    private System.Windows.Forms.MenuItem item_File;
    private System.Windows.Forms.MenuItem item_Open;
    private System.Windows.Forms.MenuItem item_OpenSimple;
    private System.Windows.Forms.MenuItem item_OpenPazera;
    private System.Windows.Forms.MenuItem item_Separator;
    private System.Windows.Forms.MenuItem item_Exit;
    /// <summary>
    /// Shared by Open and Set Background, so both accept the same image types.
    /// </summary>
    private System.Windows.Forms.OpenFileDialog dlg_OpenImage;
    private System.Windows.Forms.MenuItem item_View;
    private System.Windows.Forms.MenuItem item_ShowGuides;
		private System.Windows.Forms.Panel pnl_Frames;
		private System.Windows.Forms.Panel pnl_FrameView;
		/// <summary>
		/// Holds the loaded Frameset, the background frameset and the current index, and is the
		/// only store of frames the form reads from.
		/// </summary>
		private FramePanel m_FramePanel;
		/// <summary>
		/// Rows line up by index with the panel's frames, so a selected row number is used directly
		/// as a frame index.
		/// </summary>
		private System.Windows.Forms.ListBox lst_FrameList;
		private System.Windows.Forms.GroupBox grp_CurrentFrame;
		private System.Windows.Forms.GroupBox grp_FrameList;
		private System.Windows.Forms.Panel pnl_Contents;
		private System.Windows.Forms.Panel pnl_CurrentFrame;
		private System.Windows.Forms.Panel pnl_FrameViewTools;
		private System.Windows.Forms.ToolBar tlb_FrameView;
		private System.Windows.Forms.Panel pnl_FramesTools;
		private System.Windows.Forms.ToolBar tlb_Frames;
		private System.Windows.Forms.Panel pnl_FrameList;
		private System.Windows.Forms.ImageList iml_Frames;
		private System.Windows.Forms.ToolBarButton tbb_AddFrame;
		private System.Windows.Forms.MenuItem item_Save;
		private System.Windows.Forms.MenuItem item_SaveSimple;
		private System.Windows.Forms.MenuItem item_SavePazera;
		private System.Windows.Forms.ToolBarButton tbb_FrameUp;
		private System.Windows.Forms.ToolBarButton tbb_FrameDown;
		private System.Windows.Forms.ToolBarButton tbb_DeleteFrame;
		private System.Windows.Forms.ToolBarButton tbb_ApplyAnchor;
		private System.Windows.Forms.ToolBarButton tbb_PreviousFrame;
		private System.Windows.Forms.ToolBarButton tbb_NextFrame;
		/// <summary>
		/// Multiselect lets one Add Frame click append several images, one frame per file.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog dlg_OpenFrameDialog;
		private System.Windows.Forms.SaveFileDialog dlg_SaveFrameset;
		private System.Windows.Forms.MenuItem item_SetBackground;
		/// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    public FrameView()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // The designer sets ShowGuides to false while the menu item starts checked, so the panel is
      // synced to the menu here, after InitializeComponent.
      m_FramePanel.ShowGuides = item_ShowGuides.Checked;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // The components container owns iml_Frames, so disposing it releases the toolbar images;
      // child controls are disposed by base.Dispose.
      if( disposing )
      {
        if(components != null)
        {
            components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrameView));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.item_File = new System.Windows.Forms.MenuItem();
			this.item_Open = new System.Windows.Forms.MenuItem();
			this.item_OpenSimple = new System.Windows.Forms.MenuItem();
			this.item_OpenPazera = new System.Windows.Forms.MenuItem();
			this.item_Save = new System.Windows.Forms.MenuItem();
			this.item_SaveSimple = new System.Windows.Forms.MenuItem();
			this.item_SavePazera = new System.Windows.Forms.MenuItem();
			this.item_Separator = new System.Windows.Forms.MenuItem();
			this.item_Exit = new System.Windows.Forms.MenuItem();
			this.item_View = new System.Windows.Forms.MenuItem();
			this.item_ShowGuides = new System.Windows.Forms.MenuItem();
			this.dlg_OpenImage = new System.Windows.Forms.OpenFileDialog();
			this.pnl_Frames = new System.Windows.Forms.Panel();
			this.pnl_FrameList = new System.Windows.Forms.Panel();
			this.grp_FrameList = new System.Windows.Forms.GroupBox();
			this.lst_FrameList = new System.Windows.Forms.ListBox();
			this.pnl_FramesTools = new System.Windows.Forms.Panel();
			this.tlb_Frames = new System.Windows.Forms.ToolBar();
			this.tbb_AddFrame = new System.Windows.Forms.ToolBarButton();
			this.tbb_FrameUp = new System.Windows.Forms.ToolBarButton();
			this.tbb_FrameDown = new System.Windows.Forms.ToolBarButton();
			this.tbb_DeleteFrame = new System.Windows.Forms.ToolBarButton();
			this.tbb_ApplyAnchor = new System.Windows.Forms.ToolBarButton();
			this.iml_Frames = new System.Windows.Forms.ImageList(this.components);
			this.pnl_FrameView = new System.Windows.Forms.Panel();
			this.pnl_CurrentFrame = new System.Windows.Forms.Panel();
			this.grp_CurrentFrame = new System.Windows.Forms.GroupBox();
			this.m_FramePanel = new FramePanel();
			this.pnl_FrameViewTools = new System.Windows.Forms.Panel();
			this.tlb_FrameView = new System.Windows.Forms.ToolBar();
			this.tbb_PreviousFrame = new System.Windows.Forms.ToolBarButton();
			this.tbb_NextFrame = new System.Windows.Forms.ToolBarButton();
			this.pnl_Contents = new System.Windows.Forms.Panel();
			this.dlg_OpenFrameDialog = new System.Windows.Forms.OpenFileDialog();
			this.dlg_SaveFrameset = new System.Windows.Forms.SaveFileDialog();
			this.item_SetBackground = new System.Windows.Forms.MenuItem();
			this.pnl_Frames.SuspendLayout();
			this.pnl_FrameList.SuspendLayout();
			this.grp_FrameList.SuspendLayout();
			this.pnl_FramesTools.SuspendLayout();
			this.pnl_FrameView.SuspendLayout();
			this.pnl_CurrentFrame.SuspendLayout();
			this.grp_CurrentFrame.SuspendLayout();
			this.pnl_FrameViewTools.SuspendLayout();
			this.pnl_Contents.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				this.item_File,
																				this.item_View});
			// 
			// item_File
			// 
			this.item_File.Index = 0;
			this.item_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				this.item_Open,
																				this.item_Save,
																				this.item_Separator,
																				this.item_Exit});
			this.item_File.Text = "File";
			// 
			// item_Open
			// 
			this.item_Open.Index = 0;
			this.item_Open.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				this.item_OpenSimple,
																				this.item_OpenPazera});
			this.item_Open.Text = "Open";
			// 
			// item_OpenSimple
			// 
			this.item_OpenSimple.Index = 0;
			this.item_OpenSimple.Text = "Simple Frameset";
			this.item_OpenSimple.Click += new System.EventHandler(this.item_OpenSimple_Click);
			// 
			// item_OpenPazera
			// 
			this.item_OpenPazera.Index = 1;
			this.item_OpenPazera.Text = "Pazera Frameset";
			this.item_OpenPazera.Click += new System.EventHandler(this.item_OpenPazera_Click);
			// 
			// item_Save
			// 
			this.item_Save.Index = 1;
			this.item_Save.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				this.item_SaveSimple,
																				this.item_SavePazera});
			this.item_Save.Text = "Save";
			// 
			// item_SaveSimple
			// 
			this.item_SaveSimple.Enabled = false;
			this.item_SaveSimple.Index = 0;
			this.item_SaveSimple.Text = "As Simple Frameset";
			// 
			// item_SavePazera
			// 
			this.item_SavePazera.Index = 1;
			this.item_SavePazera.Text = "As Pazera Frameset";
			this.item_SavePazera.Click += new System.EventHandler(this.item_SavePazera_Click);
			// 
			// item_Separator
			// 
			this.item_Separator.Index = 2;
			this.item_Separator.Text = "-";
			// 
			// item_Exit
			// 
			this.item_Exit.Index = 3;
			this.item_Exit.Text = "Exit";
			this.item_Exit.Click += new System.EventHandler(this.item_Exit_Click);
			// 
			// item_View
			// 
			this.item_View.Index = 1;
			this.item_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				this.item_SetBackground,
																				this.item_ShowGuides});
			this.item_View.Text = "View";
			// 
			// item_ShowGuides
			// 
			this.item_ShowGuides.Checked = true;
			this.item_ShowGuides.Index = 1;
			this.item_ShowGuides.Text = "Show Guides";
			this.item_ShowGuides.Click += new System.EventHandler(this.item_ShowGuides_Click);
			// 
			// dlg_OpenImage
			// 
			this.dlg_OpenImage.Filter = @"All Supported Types|*.gif;*.jpg;*.jpeg;*.png|GIF Files (*.gif)|*.gif|JPEG Files (*.jpg; *.jpeg)|*.jpg;*.jpeg|PNG Files (*.png)|*.png";
			// 
			// pnl_Frames
			// 
			this.pnl_Frames.Controls.Add(this.pnl_FrameList);
			this.pnl_Frames.Controls.Add(this.pnl_FramesTools);
			this.pnl_Frames.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnl_Frames.Location = new System.Drawing.Point(0, 0);
			this.pnl_Frames.Name = "pnl_Frames";
			this.pnl_Frames.Size = new System.Drawing.Size(200, 421);
			this.pnl_Frames.TabIndex = 2;
			// 
			// pnl_FrameList
			// 
			this.pnl_FrameList.Controls.Add(this.grp_FrameList);
			this.pnl_FrameList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_FrameList.Location = new System.Drawing.Point(0, 24);
			this.pnl_FrameList.Name = "pnl_FrameList";
			this.pnl_FrameList.Size = new System.Drawing.Size(200, 397);
			this.pnl_FrameList.TabIndex = 5;
			// 
			// grp_FrameList
			// 
			this.grp_FrameList.Controls.Add(this.lst_FrameList);
			this.grp_FrameList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grp_FrameList.Location = new System.Drawing.Point(0, 0);
			this.grp_FrameList.Name = "grp_FrameList";
			this.grp_FrameList.Size = new System.Drawing.Size(200, 397);
			this.grp_FrameList.TabIndex = 3;
			this.grp_FrameList.TabStop = false;
			this.grp_FrameList.Text = "Frames:";
			// 
			// lst_FrameList
			// 
			this.lst_FrameList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lst_FrameList.Location = new System.Drawing.Point(3, 16);
			this.lst_FrameList.Name = "lst_FrameList";
			this.lst_FrameList.Size = new System.Drawing.Size(194, 368);
			this.lst_FrameList.TabIndex = 2;
			this.lst_FrameList.SelectedIndexChanged += new System.EventHandler(this.lst_FrameList_SelectedIndexChanged);
			// 
			// pnl_FramesTools
			// 
			this.pnl_FramesTools.Controls.Add(this.tlb_Frames);
			this.pnl_FramesTools.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_FramesTools.Location = new System.Drawing.Point(0, 0);
			this.pnl_FramesTools.Name = "pnl_FramesTools";
			this.pnl_FramesTools.Size = new System.Drawing.Size(200, 24);
			this.pnl_FramesTools.TabIndex = 4;
			// 
			// tlb_Frames
			// 
			this.tlb_Frames.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tlb_Frames.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbb_AddFrame,
																						this.tbb_FrameUp,
																						this.tbb_FrameDown,
																						this.tbb_DeleteFrame,
																						this.tbb_ApplyAnchor});
			this.tlb_Frames.DropDownArrows = true;
			this.tlb_Frames.ImageList = this.iml_Frames;
			this.tlb_Frames.Location = new System.Drawing.Point(0, 0);
			this.tlb_Frames.Name = "tlb_Frames";
			this.tlb_Frames.ShowToolTips = true;
			this.tlb_Frames.Size = new System.Drawing.Size(200, 28);
			this.tlb_Frames.TabIndex = 0;
			this.tlb_Frames.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlb_Frames_ButtonClick);
			// 
			// tbb_AddFrame
			// 
			this.tbb_AddFrame.ImageIndex = 0;
			this.tbb_AddFrame.ToolTipText = "Add a Frame";
			// 
			// tbb_FrameUp
			// 
			this.tbb_FrameUp.Enabled = false;
			this.tbb_FrameUp.ImageIndex = 1;
			this.tbb_FrameUp.ToolTipText = "Move Selected Frame Up";
			// 
			// tbb_FrameDown
			// 
			this.tbb_FrameDown.Enabled = false;
			this.tbb_FrameDown.ImageIndex = 3;
			this.tbb_FrameDown.ToolTipText = "Move Selected Frame Down";
			// 
			// tbb_DeleteFrame
			// 
			this.tbb_DeleteFrame.Enabled = false;
			this.tbb_DeleteFrame.ImageIndex = 5;
			this.tbb_DeleteFrame.ToolTipText = "Delete Currently Selected Frame";
			// 
			// tbb_ApplyAnchor
			// 
			this.tbb_ApplyAnchor.ImageIndex = 6;
			this.tbb_ApplyAnchor.ToolTipText = "Apply Anchor to All Frames";
			// 
			// iml_Frames
			// 
			this.iml_Frames.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.iml_Frames.ImageSize = new System.Drawing.Size(16, 16);
			this.iml_Frames.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iml_Frames.ImageStream")));
			this.iml_Frames.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pnl_FrameView
			// 
			this.pnl_FrameView.Controls.Add(this.pnl_CurrentFrame);
			this.pnl_FrameView.Controls.Add(this.pnl_FrameViewTools);
			this.pnl_FrameView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_FrameView.Location = new System.Drawing.Point(200, 0);
			this.pnl_FrameView.Name = "pnl_FrameView";
			this.pnl_FrameView.Size = new System.Drawing.Size(428, 421);
			this.pnl_FrameView.TabIndex = 3;
			// 
			// pnl_CurrentFrame
			// 
			this.pnl_CurrentFrame.Controls.Add(this.grp_CurrentFrame);
			this.pnl_CurrentFrame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_CurrentFrame.Location = new System.Drawing.Point(0, 24);
			this.pnl_CurrentFrame.Name = "pnl_CurrentFrame";
			this.pnl_CurrentFrame.Size = new System.Drawing.Size(428, 397);
			this.pnl_CurrentFrame.TabIndex = 6;
			// 
			// grp_CurrentFrame
			// 
			this.grp_CurrentFrame.Controls.Add(this.m_FramePanel);
			this.grp_CurrentFrame.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grp_CurrentFrame.Location = new System.Drawing.Point(0, 0);
			this.grp_CurrentFrame.Name = "grp_CurrentFrame";
			this.grp_CurrentFrame.Size = new System.Drawing.Size(428, 397);
			this.grp_CurrentFrame.TabIndex = 4;
			this.grp_CurrentFrame.TabStop = false;
			this.grp_CurrentFrame.Text = "Frame: 0 / 0";
			// 
			// m_FramePanel
			// 
			this.m_FramePanel.BackColor = System.Drawing.SystemColors.Control;
			this.m_FramePanel.BackgroundFrameset = null;
			this.m_FramePanel.CurrentFrame = 0;
			this.m_FramePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_FramePanel.Frames = null;
			this.m_FramePanel.Location = new System.Drawing.Point(3, 16);
			this.m_FramePanel.Name = "m_FramePanel";
			this.m_FramePanel.ShowGuides = false;
			this.m_FramePanel.Size = new System.Drawing.Size(422, 378);
			this.m_FramePanel.TabIndex = 2;
			// 
			// pnl_FrameViewTools
			// 
			this.pnl_FrameViewTools.Controls.Add(this.tlb_FrameView);
			this.pnl_FrameViewTools.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnl_FrameViewTools.Location = new System.Drawing.Point(0, 0);
			this.pnl_FrameViewTools.Name = "pnl_FrameViewTools";
			this.pnl_FrameViewTools.Size = new System.Drawing.Size(428, 24);
			this.pnl_FrameViewTools.TabIndex = 5;
			// 
			// tlb_FrameView
			// 
			this.tlb_FrameView.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tlb_FrameView.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.tbb_PreviousFrame,
																						  this.tbb_NextFrame});
			this.tlb_FrameView.DropDownArrows = true;
			this.tlb_FrameView.ImageList = this.iml_Frames;
			this.tlb_FrameView.Location = new System.Drawing.Point(0, 0);
			this.tlb_FrameView.Name = "tlb_FrameView";
			this.tlb_FrameView.ShowToolTips = true;
			this.tlb_FrameView.Size = new System.Drawing.Size(428, 28);
			this.tlb_FrameView.TabIndex = 0;
			this.tlb_FrameView.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tlb_FrameView_ButtonClick);
			// 
			// tbb_PreviousFrame
			// 
			this.tbb_PreviousFrame.ImageIndex = 4;
			this.tbb_PreviousFrame.ToolTipText = "Previous Frame";
			// 
			// tbb_NextFrame
			// 
			this.tbb_NextFrame.ImageIndex = 2;
			this.tbb_NextFrame.ToolTipText = "Next Frame";
			// 
			// pnl_Contents
			// 
			this.pnl_Contents.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnl_Contents.Controls.Add(this.pnl_FrameView);
			this.pnl_Contents.Controls.Add(this.pnl_Frames);
			this.pnl_Contents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnl_Contents.Location = new System.Drawing.Point(0, 0);
			this.pnl_Contents.Name = "pnl_Contents";
			this.pnl_Contents.Size = new System.Drawing.Size(632, 425);
			this.pnl_Contents.TabIndex = 5;
			// 
			// dlg_OpenFrameDialog
			// 
			this.dlg_OpenFrameDialog.Filter = @"All Supported Types|*.gif;*.jpg;*.jpeg;*.png|GIF Files (*.gif)|*.gif|JPEG Files (*.jpg; *.jpeg)|*.jpg;*.jpeg|PNG Files (*.png)|*.png";
			this.dlg_OpenFrameDialog.Multiselect = true;
			this.dlg_OpenFrameDialog.Title = "Select Images to Add";
			// 
			// dlg_SaveFrameset
			// 
			this.dlg_SaveFrameset.DefaultExt = "png";
			this.dlg_SaveFrameset.Filter = "All Files (*.*)|*.*";
			this.dlg_SaveFrameset.Title = "Save Frameset";
			// 
			// item_SetBackground
			// 
			this.item_SetBackground.Index = 0;
			this.item_SetBackground.Text = "Set Background";
			this.item_SetBackground.Click += new System.EventHandler(this.item_SetBackground_Click);
			// 
			// FrameView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 425);
			this.Controls.Add(this.pnl_Contents);
			this.Menu = this.mainMenu;
			this.Name = "FrameView";
			this.Text = "Frame View";
			this.pnl_Frames.ResumeLayout(false);
			this.pnl_FrameList.ResumeLayout(false);
			this.grp_FrameList.ResumeLayout(false);
			this.pnl_FramesTools.ResumeLayout(false);
			this.pnl_FrameView.ResumeLayout(false);
			this.pnl_CurrentFrame.ResumeLayout(false);
			this.grp_CurrentFrame.ResumeLayout(false);
			this.pnl_FrameViewTools.ResumeLayout(false);
			this.pnl_Contents.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The dialog runs before the provider is created, and a cancel leaves the current frameset
		/// in place.
		/// </summary>
		private void item_OpenPazera_Click(object sender, System.EventArgs e)
		{
			this.LoadFrameset(GetLoadImageName(), new PazeraFramesetProvider());
		}

    /// <summary>
    /// Same path as the Pazera item; only the provider, and so how the image is split into frames,
    /// differs.
    /// </summary>
    private void item_OpenSimple_Click(object sender, System.EventArgs e)
    {
      this.LoadFrameset(GetLoadImageName(), new SimpleFramesetProvider());
    }

		/// <summary>
		/// A cancelled save dialog passes null and nothing is written.
		/// </summary>
		private void item_SavePazera_Click(object sender, System.EventArgs e)
		{
			this.SaveFrameset(GetSaveImageName(), new PazeraFramesetProvider());
		}

		private void item_SetBackground_Click(object sender, System.EventArgs e)
		{
			// The background is always read with the Pazera layout, whichever layout the main
			// frameset came from.
			this.LoadBackground(GetLoadImageName(), new PazeraFramesetProvider());
		}

    /// <summary>
    /// Rebuilds the list from scratch with one-based labels. Frames must already be set, because
    /// its count is read on every pass.
    /// </summary>
    private void GenerateFrameList() 
    {
      // Clearing first keeps rows from a previous frameset from piling up when another one is
      // loaded.
      lst_FrameList.Items.Clear();
      for(int k=0;k < m_FramePanel.Frames.getFrameCount();k++)
      {
        lst_FrameList.Items.Add("Frame " + (k+1));
      }
    }

    /// <summary>
    /// Sets the panel index first, then builds the caption from the panel's stored value. Frames
    /// must be non-null, since the caption reads the frame count.
    /// </summary>
    private void UpdateCurrentFrame(int new_frame, bool updateListSelection)
    {
			m_FramePanel.CurrentFrame = new_frame;
			// The caption is one-based. Index 2 of 5 frames shows "Frame: 3 / 5".
			grp_CurrentFrame.Text = "Frame: " + (m_FramePanel.CurrentFrame + 1) + " / " + m_FramePanel.Frames.getFrameCount();
			if(updateListSelection)
      {
        // Setting SelectedIndex raises SelectedIndexChanged, which calls back here with
        // updateListSelection false. That stops the two from calling each other without end.
        lst_FrameList.SelectedIndex = new_frame;
      }
    }

    /// <summary>
    /// Application.Exit closes every form on the message loop, not just this one.
    /// </summary>
    private void item_Exit_Click(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Application.Exit();
    }

    private void item_ShowGuides_Click(object sender, System.EventArgs e)
    {
      // MenuItem does not toggle its own check mark, so the new state is worked out and applied to
      // both the panel and the item.
      bool new_value = !item_ShowGuides.Checked;
      m_FramePanel.ShowGuides = new_value;
      item_ShowGuides.Checked = new_value;
    }

		/// <summary>
		/// Each button is a distinct object, so at most one of the two branches runs per click.
		/// </summary>
		private void tlb_FrameView_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == tbb_NextFrame)
				NextFrame();
			if(e.Button == tbb_PreviousFrame)
				PreviousFrame();
		}

		private void tlb_Frames_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == tbb_AddFrame)
				AddFrames();
			if(e.Button == tbb_ApplyAnchor)
				this.ApplyAnchorPoint();
		}

		/// <summary>
		/// Fires both for user clicks and when UpdateCurrentFrame sets SelectedIndex itself.
		/// </summary>
		private void lst_FrameList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// False, because the list already holds this selection and setting it again would only
			// raise the event once more.
			this.UpdateCurrentFrame(lst_FrameList.SelectedIndex, false);
		}


		/// <summary>
		/// Fills a new Frameset from the image, then replaces the panel's frames and rebuilds the
		/// list and caption.
		/// </summary>
		private void LoadFrameset(string file, IFramesetProvider provider) 
    {
      if(file == null)
        return;

      // Bitmap.FromFile throws on a missing or unreadable image, and this happens before the panel
      // is touched, so the old frameset remains.
      Bitmap source_bitmap = (Bitmap)Bitmap.FromFile(file);

      Frameset frameset = new Frameset();
      provider.fillFrameset(frameset, source_bitmap);
      // The source bitmap is disposed right after fillFrameset, so the new frameset cannot depend
      // on it afterwards.
      source_bitmap.Dispose();
      // Frames must be assigned before the list is rebuilt and the caption updated, since both
      // read the frame count from the panel.
      m_FramePanel.Frames = frameset;
      
      //UI
      GenerateFrameList();
      // Selects the first row as well; its event repeats index 0 with false, which ends the
      // exchange.
      UpdateCurrentFrame(0, true);
    }

		/// <summary>
		/// Unlike LoadFrameset, this leaves the list, the caption and the current index untouched
		/// and only replaces the panel's background frameset.
		/// </summary>
		private void LoadBackground(string file, IFramesetProvider provider)
		{
			if(file == null)
				return;

			Bitmap source_bitmap = (Bitmap)Bitmap.FromFile(file);

			Frameset frameset = new Frameset();
			provider.fillFrameset(frameset, source_bitmap);
			source_bitmap.Dispose();
			m_FramePanel.BackgroundFrameset = frameset;
		}

		/// <summary>
		/// Returns the chosen path on OK and null for any other result, which every caller treats
		/// as "do nothing".
		/// </summary>
		private string GetLoadImageName()
		{
			DialogResult result = dlg_OpenImage.ShowDialog(this);
			if(result == DialogResult.OK)
			{
				return dlg_OpenImage.FileName;
			}
			else return null;
		}

    private void SaveFrameset(string file, IFramesetProvider provider)
    {
      if(file == null)
        return;

			// The whole current frameset is written in the provider's layout; the file name comes
			// from the save dialog.
			provider.exportFrameset(m_FramePanel.Frames, file);
    }

		/// <summary>
		/// Same null-on-cancel contract as GetLoadImageName. With DefaultExt "png", a name typed
		/// without an extension gets ".png" added by the dialog.
		/// </summary>
		private string GetSaveImageName()
		{
			DialogResult result = dlg_SaveFrameset.ShowDialog(this);
			if(result == DialogResult.OK)
				return dlg_SaveFrameset.FileName;
			else return null;
		}

    private void NextFrame() 
    {
      // With no frames, the click does nothing, so the frame count below is never read from an
      // empty panel.
      if(m_FramePanel.HasFrames)
      {
        // Wraps forward. With 5 frames, frame index 4 goes to 0.
        int new_frame = m_FramePanel.CurrentFrame + 1;
        if(new_frame >= m_FramePanel.Frames.getFrameCount())
        {
          new_frame = 0;
        }
        this.UpdateCurrentFrame(new_frame, true);
      }
    }

    private void PreviousFrame() 
    {
      if(m_FramePanel.HasFrames)
      {
        // Wraps backward. With 5 frames, frame index 0 goes to 4.
        int new_frame = m_FramePanel.CurrentFrame - 1;
        if(new_frame < 0)
        {
          new_frame = m_FramePanel.Frames.getFrameCount()-1;
        }
        this.UpdateCurrentFrame(new_frame, true);
      }
    }

    /// <summary>
    /// Each chosen image becomes one frame appended to the panel's frameset. Its list row is
    /// labelled with the file name, not "Frame n" as in GenerateFrameList, so labels depend on how
    /// the frames arrived. Cancelling the dialog changes nothing, not even an empty frameset.
    /// </summary>
    private void AddFrames() 
    {
      DialogResult result = dlg_OpenFrameDialog.ShowDialog(this);
      if(result == DialogResult.OK)
      {
        //create a frameset if there currently isn't one
        if(!m_FramePanel.HasFrames)
        {
          // A dialog confirmed with nothing loaded starts an empty frameset, so added images
          // become its first frames.
          m_FramePanel.Frames = new Frameset();
        }

        //get chosen filenames
        string[] files = dlg_OpenFrameDialog.FileNames;

        //split each path, if needed
        foreach(string file in files)
        {
          // Only the last path segment is shown in the list, so "C:\art\run1.png" appears as
          // "run1.png", and so does "/art/run1.png".
          string[] filenames = file.Split('\\', '/');
          
          //add bitmap
          Bitmap source_bitmap = (Bitmap)Bitmap.FromFile(file);
          // New frames start with their anchor at (0,0); Apply Anchor can copy another one over
          // them later.
          int index = m_FramePanel.Frames.addFrame(source_bitmap, new Point(0,0));

          //add to ui
          lst_FrameList.Items.Add(filenames[filenames.Length-1]);
          this.UpdateCurrentFrame(index-1, true);
        }
      }
    }

    /// <summary>
    /// Copies the current frame's anchor to all frames; with no frames loaded the click does
    /// nothing.
    /// </summary>
    private void ApplyAnchorPoint() 
    {
      if(m_FramePanel.HasFrames)
      {
        // The anchor is read once from the current frame, then written to every frame, including
        // the current one.
        Point new_point = m_FramePanel.Frames.getFrameAt(m_FramePanel.CurrentFrame).getAnchorPoint();


        for(int k=0;k < m_FramePanel.Frames.getFrameCount();k++)
        {
          // The anchor is set through an AbstractFrame cast, so a frame of any other IFrame type
          // would throw InvalidCastException here.
          IFrame frame = m_FramePanel.Frames.getFrameAt(k);
          ((AbstractFrame)frame).setAnchorPoint(new Point(new_point.X, new_point.Y));
        }
      }
    }
  }
}
