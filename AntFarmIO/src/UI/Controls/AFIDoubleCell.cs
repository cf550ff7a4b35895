/*
 * Shows double values of tree-grid rows as right-aligned labels, so numbers line up on the right;
 * items that are not TreeGridItem, and values that are not double, are left to the base cell's
 * creation and configuration.
 */
using AntFarmIO.UI.Types;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Represents a Double value.
    /// A Double value is type of number that can assume both positive and negative values
    /// https://en.wikipedia.org/wiki/Double-precision_floating-point_format
    /// </summary>
    internal class AFIDoubleCell : AFICustomCell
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
                    TextAlignment = TextAlignment.Right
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
                treeGridItem.GetValue(args.Column) is double value)
            {
                // The default ToString formats with the current culture, so the decimal separator
                // follows the user's settings; for example 1.5 may appear as 1,5.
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
