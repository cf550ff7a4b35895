/*
 * Shows float values of tree-grid rows as right-aligned labels; the grid layout assigns this cell
 * to columns whose data type is Single, and other items or values are handed to the base cell.
 */
using AntFarmIO.UI.Types;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Represents a Single value.
    /// A Single value is a 4-byte floating-point number that can assume both positive and negative values.
    /// </summary>
    internal class AFISingleCell : AFICustomCell
    {
        #region Constructors
        public AFISingleCell()
        {
        }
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
                treeGridItem.GetValue(args.Column) is float value)
            {
                // The float is formatted with the current culture, so the decimal separator shown
                // follows the user's settings.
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
