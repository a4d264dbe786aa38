/*
 * Draws a header strip for a grid, with a small arrow button that shows or hides that grid. The
 * constructor stores the grid and hides the designer label, whose text and font are then drawn by
 * hand in the Paint handler. Expand and Collapse swap the button image, set the grid's visibility
 * and repaint, so Paint can draw or omit the bottom line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Editors;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
    public partial class GridBlock : UserControl
    {
        private GridControl _grid;
        /// <summary>
        /// The up-arrow image is shown while the grid is visible, and the down-arrow image while it
        /// is hidden.
        /// </summary>
        private ButtonType _collapseButton = new ButtonType(ButtonBackgroundImageType.RButton, ButtonImageType.UpArrow);
        private ButtonType _expandButton = new ButtonType(ButtonBackgroundImageType.RButton, ButtonImageType.DownArrow);

        public GridBlock(string label, GridControl grid)
        {
            InitializeComponent();

            _grid = grid;
            this.label1.Text = label;
            // Hidden so the text is painted only once, by GridBlock_Paint.
            this.label1.Hide();
        }

        public void Expand()
        {
            this.expandCollapseWinButton.ButtonType = this._collapseButton;
            this._grid.Visible = true;
            this._grid.Focus();
            // Repaints at once so the bottom line matches the new grid visibility.
            this.Refresh();
        }

        public void Collapse()
        {
            this.expandCollapseWinButton.ButtonType = this._expandButton;
            this._grid.Visible = false;
            this._grid.Focus();
            this.Refresh();
        }

        private void expandCollapseWinButton_Click(object sender, EventArgs e)
        {
            // With no grid, clicking the button does nothing.
            if (this._grid == null)
                return;
            
            if (_grid.Visible)                
                this.Collapse();
            else
                this.Expand();
        }

        private void GridBlock_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(this.label1.Text, this.label1.Font, Brushes.Black, 20, 3);
            e.Graphics.DrawLine(Pens.DarkGray, 0, 0, Width - 1, 0);

            // The bottom line is drawn only when the grid is missing or hidden.
            if (_grid == null || !_grid.Visible)
                e.Graphics.DrawLine(Pens.Gray, 0, Height - 1, Width - 1, Height - 1);
        }
    }
}
