/*
 * Shows DateTime values of tree-grid rows as read-only text: rows that are TreeGridItem get a
 * Label, and configuring it writes the column's DateTime as text, while anything else goes to the
 * base cell.
 */
using AntFarmIO.UI.Types;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// provides a grid cell control that allows a user to select a date and time.
    /// </summary>
    internal class AFIDateTimeCell : AFICustomCell
    {
        #region Constructors
        #endregion
        #region Methods
        protected override Control OnCreateCell(CellEventArgs args)
        {
            if (args.Item is TreeGridItem)
            {
                return new Label
                {
                };
            }
            else
            {
                return base.OnCreateCell(args);
            }
        }
        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            if (control is Label label && args.Item is TreeGridItem treeGridItem &&
                treeGridItem.GetValue(args.Column) is DateTime value)
            {
                // ToString with no format uses the current culture, so the text layout follows the
                // user's settings.
                label.Text = value.ToString();
            }
            else
            {
                base.OnConfigureCell(args, control);
            }
        }
        #endregion
    }
}
