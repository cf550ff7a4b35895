using Eto.Drawing;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// A grid cell shown through the control its subclass makes. Where the platform's grids only
    /// paint custom cells (Gtk), the control is made and configured for the painted row and its face
    /// is painted, a label's text or a check box; a click toggles the check box. Each paint makes its
    /// own control, as each row has its own where the grid hosts them.
    /// </summary>
    internal abstract class AFICustomCell : CustomCell
    {
        #region Fields
        private int column = -1;
        #endregion

        #region Methods
        /// <summary>
        /// Lets every grid made from now on tell its cells which column they fill, and hand them its
        /// clicks.
        /// </summary>
        internal static void Register()
        {
            Eto.Style.Add<Grid>(null, grid =>
            {
                grid.CellFormatting += (sender, e) =>
                {
                    if (e.Column.DataCell is AFICustomCell cell)
                    {
                        cell.column = grid.Columns.IndexOf(e.Column);
                    }
                };
                grid.CellClick += (sender, e) => (e.GridColumn?.DataCell as AFICustomCell)?.OnCellClick(grid, e);
            });
        }

        protected override void OnPaint(CellPaintEventArgs args)
        {
            if (SupportsControlView || column < 0)
            {
                base.OnPaint(args);
                return;
            }

            CellEventArgs cellArgs = new CellEventArgs(null, this, -1, column, args.Item, args.CellState, null);
            using Control control = OnCreateCell(cellArgs);
            OnConfigureCell(cellArgs, control);

            Color colour = args.IsSelected ? SystemColors.HighlightText : SystemColors.ControlText;
            RectangleF area = args.ClipRectangle;
            if (control is CheckBox checkBox)
            {
                RectangleF box = new RectangleF(area.X + 4, area.Y + (area.Height - 12) / 2, 12, 12);
                args.Graphics.DrawRectangle(colour, box);
                if (checkBox.Checked == true)
                {
                    args.Graphics.DrawLine(colour, box.Left + 2, box.Top + 6, box.Left + 5, box.Bottom - 2);
                    args.Graphics.DrawLine(colour, box.Left + 5, box.Bottom - 2, box.Right - 2, box.Top + 2);
                }
            }
            else if (control is Label label && !string.IsNullOrEmpty(label.Text))
            {
                Font font = SystemFonts.Default();
                SizeF size = args.Graphics.MeasureString(font, label.Text);
                float x = label.TextAlignment == TextAlignment.Right ? area.Right - size.Width - 4 : area.X + 4;
                args.Graphics.DrawText(font, colour, x, area.Y + (area.Height - size.Height) / 2, label.Text);
            }
        }

        /// <summary>
        /// Toggles the row's check box as a click on it would, and keeps the new state in the row.
        /// </summary>
        private void OnCellClick(Grid grid, GridCellMouseEventArgs e)
        {
            if (SupportsControlView || e.Item is not TreeGridItem item)
            {
                return;
            }

            CellEventArgs cellArgs = new CellEventArgs(grid, this, e.Row, e.Column, item, CellStates.None, null);
            if (OnCreateCell(cellArgs) is CheckBox checkBox)
            {
                OnConfigureCell(cellArgs, checkBox);
                bool toggled = checkBox.Checked != true;
                item.Values[e.Column] = toggled;
                checkBox.Checked = toggled;
                grid.Invalidate();
            }
        }
        #endregion
    }
}
