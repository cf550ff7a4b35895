/*
 * Grid cell that shows string-valued columns as plain label text.
 */
using Eto.Forms;
using System.Dynamic;

namespace AntFarmIO.UI.Controls
{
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
            // Non-string values leave the label untouched. The base configuration runs in every
            // case, after the text is set.
            if (control is Label label && args.Item is TreeGridItem item && item.GetValue(args.Column) is string)
            {
                label.Text = item.GetValue(args.Column) as string;
            }

            base.OnConfigureCell(args, control);
        }
    }
}
