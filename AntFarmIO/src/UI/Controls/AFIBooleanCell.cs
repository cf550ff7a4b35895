/*
 * Shows a Boolean grid value as a check box: every cell is created as a CheckBox, and configuring
 * it copies the row's bool into Checked.
 */
using AntFarmIO.UI.Types;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Represents a Boolean value.
    /// A Boolean value can be either true or false.
    /// </summary>
    internal class AFIBooleanCell : AFICustomCell
    {
        #region Constructors
        #endregion
        #region Methods
        protected override Control OnCreateCell(CellEventArgs args)
        {
            return new CheckBox();
        }
        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            if (control is CheckBox checkBox && args.Item is TreeGridItem treeGridItem &&
                treeGridItem.GetValue(args.Column) is bool value)
            {
                checkBox.Checked = value;
            }
            // Base configuration runs on every path here, whether or not a bool was applied.
            base.OnConfigureCell(args, control);
        }
        #endregion
    }
}
