/*
 * Builds a vertical list with one clickable label for each level ID from the level loader, plus a
 * single-frame highlight image with a black border, sized to one row. Clicking a label makes it
 * the highlighted child and raises SelectionChanged.
 */
using System;
using System.Collections.Generic;
using Tortadex.LUCIE;
using System.Drawing;
using Tortadex.Graphics.Animation;
using Tortadex.Input;
using Tortadex.Logic.GameEngine;

namespace TuxHunter.UI
{
    /// <summary>
    /// List to select levels for testing
    /// </summary>
    public class LevelList : HighlightGrid
    {
        private string[] mLevelNames;
        public event SelectionChangedCallback SelectionChanged;

        public LevelList()
            : base(Layout.Column)
        {
            mLevelNames = LevelLoader.Instance.GetLevelIDList();
            foreach (string level in mLevelNames)
            {
                Label lblLevel = new Label(level);
                lblLevel.IsVisible = true;
                lblLevel.Click += new ClickCallback(lblLevel_Click);
                AddChild(lblLevel);
            }
            // The highlight is one row tall: the list's height split evenly over the level count,
            // so a list 300 high with 6 levels gets a 50-pixel border at full width.
            Bitmap border = new Bitmap(Size.Width, Size.Height / mLevelNames.Length);
            Graphics g = Graphics.FromImage(border);
            Pen pen = new Pen(Color.Black, 3f);
            g.DrawRectangle(pen, 0, 0, border.Width, border.Height);
            pen.Dispose();
            g.Dispose();
            Frameset frameset = new Frameset();
            // The frame's point is the bitmap's centre, for example (100, 25) for a 200x50 border.
            frameset.addFrame(border, new Point(border.Width/2, border.Height/2));
            HighlightAnimation = new FramesetAnimation(frameset, AnimationType.None, 1);
        }

        /// <summary>
        /// Fires a SelectionChanged event
        /// </summary>
        public void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this);
        }

        private void lblLevel_Click(AbstractComponent sender)
        {
            // The highlight is set before the event is raised, so handlers already see the newly
            // clicked label as highlighted.
            HighlightedComponent = sender;
            OnSelectionChanged();
        }
        
    }

    /// <summary>
    /// Delegate for SelectionChanged events
    /// </summary>
    /// <param name="sender">Level list that was clicked</param>
    public delegate void SelectionChangedCallback(LevelList sender);


}
