using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Grid cell that shows a float column value as right-aligned text.
    /// </summary>
    internal class AFISingleCell : CustomCell
    {
        public AFISingleCell()
        {
        }

        protected override Control OnCreateCell(CellEventArgs args)
        {
            if (args.Item is TreeGridItem item)
            {
                return new Label { TextAlignment = TextAlignment.Right };
            }

            return base.OnCreateCell(args);
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            float value;

            // Anything other than a float, or a non-tree item, falls back to the base cell
            // behaviour.
            if (control is Label label && args.Item is TreeGridItem item && item.GetValue(args.Column) is float)
            {
                value = (float)item.GetValue(args.Column);
                label.Text = value.ToString();
            }
            else
            {
                base.OnConfigureCell(args, control);
            }
        }
    }
}
