using AntFarmIO.UI.Types;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Represents an Integer value.
    /// A Integer value is type of number that can assume only whole-number values which can be either positive or negative.
    /// https://en.wikipedia.org/wiki/Integer_(computer_science)
    /// Microsoft Spec: 4-byte (32bit) signed integer values, ranging from -2,147,483,648 to 2,147,483,647.
    /// </summary>
    internal class AFIIntegerCell : AFICustomCell
    {
        #region Constructors
        #endregion
        #region Methods
        protected override Control OnCreateCell(CellEventArgs args)
        {
            // Integer cells are right aligned like other numeric cells.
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
            // Only boxed int values match; Int16 and Int64 columns also use this cell but their
            // values fail the test and fall through to the base cell.
            if (control is Label label && args.Item is TreeGridItem treeGridItem &&
                treeGridItem.GetValue(args.Column) is int value)
            {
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
