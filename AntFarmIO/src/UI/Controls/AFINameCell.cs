/*
 * Shows string values as a plain Label for rows of type AFITreeGridItem, reading the column
 * straight from the item's Values array; other items and non-string values fall back to the base
 * cell.
 */
using AntFarmIO.UI.Types;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Provides an editable text cell.
    /// </summary>
    internal class AFINameCell : AFICustomCell
    {
        internal AFINameCell()
        {
            CommitEdit += OnCommitEdit;
        }
        private void OnCommitEdit(object sender, CellEventArgs e)
        {
        }
        protected override Control OnCreateCell(CellEventArgs args)
        {
            if (args.Item is AFITreeGridItem item)
            {
                return new Label();
            }
            else
            {
                return base.OnCreateCell(args);
            }
        }
        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            // Values is indexed by the column number, so the column index must lie within the
            // item's value array.
            if (control is Label label && args.Item is AFITreeGridItem item &&
                item.Values[args.Column] is string value)
            {
                label.Text = value;
            }
            else
            {
                base.OnConfigureCell(args, control);
            }
        }
    }
}
