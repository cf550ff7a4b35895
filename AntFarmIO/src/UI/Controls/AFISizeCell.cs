/*
 * Grid cell that shows a column's value as a readable byte size in a right-aligned label.
 */
using Eto.Forms;
using System;

namespace AntFarmIO.UI.Controls
{
    internal class AFISizeCell : AFICustomCell
    {
        /// <summary>
        /// Indexed by the number of 1024 divisions that FormatSize performs.
        /// </summary>
        private static readonly string[] suffixes = { "Bytes", "KB", "MB", "GB", "TB", "PB" };

        internal AFISizeCell()
        {
            this.CommitEdit += OnCommitEdit;
        }

        private void OnCommitEdit(object sender, CellEventArgs e)
        {
        }

        protected override Control OnCreateCell(CellEventArgs args)
        {
            // Only AFITreeGridItem rows get the size label; other rows use the base cell.
            if (args.Item is AFITreeGridItem item)
            {
                return new Label { TextAlignment = TextAlignment.Right };
            }

            return base.OnCreateCell(args);
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            object value;

            if (control is Label label && args.Item is AFITreeGridItem item && item.Values.GetValue(args.Column) != null)
            {
                value = item.Values.GetValue(args.Column);
                // Parses the value's text, so both numeric strings and integer types work;
                // anything else shows "unknown".
                if (long.TryParse(value.ToString(), out long size))
                {
                    label.Text = FormatSize(size);
                }
                else
                {
                    label.Text = "unknown";
                }
            }
            else
            {
                base.OnConfigureCell(args, control);
            }
        }

        public static string FormatSize(long bytes)
        {
            int counter = 0;
            decimal number = bytes;
            // Divides while the next step would round to at least one unit. 600 becomes 0.586,
            // which rounds to 1, giving "0.6 KB". Decimal Math.Round rounds halves to even, so 512
            // stays "512.0 Bytes".
            while (Math.Round(number / 1024) >= 1)
            {
                number = number / 1024;
                counter++;
            }

            return string.Format("{0:n1} {1}", number, suffixes[counter]);
        }
    }
}
