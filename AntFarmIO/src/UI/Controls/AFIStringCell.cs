using Eto.Forms;
using System.Dynamic;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Grid cell that shows a string column value as a plain label.
    /// </summary>
    internal class AFIStringCell : AFICustomCell
    {
        public AFIStringCell()
        {
        }

        protected override Control OnCreateCell(CellEventArgs args)
        {
            return new Label();
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            string value;

            if (control is Label label && args.Item is TreeGridItem item && item.GetValue(args.Column) is string)
            {
                value = item.GetValue(args.Column) as string;
                label.Text = value;
            }

            // Also runs after the label text is set, not only as a fallback.
            base.OnConfigureCell(args, control);
        }
    }
}
