/*
 * Shows the tables of one imported file below its settings panel: the constructor stacks the
 * settings group box, a spacer and a last slot holding one grid when there is at most one table,
 * or a tab control when there are several. Update refills that slot from the view model's data,
 * turning each DataTable's columns into grid columns with a cell type chosen by column data type
 * and each DataRow into a grid item. Several data exceptions raised while building the rows are
 * rethrown wrapped in AFIException.
 */
using AntFarmIO.Types;
using AntFarmIO.UI.Controls;
using AntFarmIO.UI.Types;
using AntFarmIO.UI.ViewModels;
using AntFarmUD.Types;
using Eto.Forms;
using Rhino.UI.Controls;
using System.Data;

namespace AntFarmIO.UI.Layouts
{
    /// <summary>
    /// Provides a layout that allows the user to view a DataTable object.
    /// </summary>
    internal class TabPageLayout : StackLayout
    {
        #region Fields
        internal FileInfoViewModel ViewModel { get; private set; }
        /// <summary>
        /// The grid and the tab control are not both in use: whichever is shown occupies the last
        /// stack item, and the other is null, either never set or cleared when Update swaps them.
        /// </summary>
        internal TreeGridView TreeGridView { get; private set; }
        internal TabPageGroupBox GroupBox { get; private set; }
        internal TabControl TabControl { get; private set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TabPageLayout class.
        /// </summary>
        internal TabPageLayout(FileInfoViewModel viewModel)
        {
            ViewModel = viewModel;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VerticalContentAlignment = VerticalAlignment.Stretch;
            BackgroundColor = Eto.Drawing.Colors.Transparent;
            Orientation = Orientation.Vertical;
            Padding = new Eto.Drawing.Padding(0);
            GroupBox = new TabPageGroupBox(ViewModel);
            Items.Add(new StackLayoutItem(GroupBox, false));
            Items.Add(new StackLayoutItem(new Divider
            {
                BackgroundColor = Eto.Drawing.Colors.Transparent,
                Color = Eto.Drawing.Colors.Transparent,
                Height = 4
            }, false));
            // More than one table gets tabs; one table, none or no data gets a single grid, so for
            // example three tables give three tabs after Update.
            if (ViewModel.Data != null && ViewModel.Data.Length > 1)
            {
                // Init TabControl
                TabControl = new TabControl()
                {
                    TabPosition = DockPosition.Bottom
                };
                // The last stack item is the slot Update later replaces, so nothing may be added
                // after it.
                Items.Add(new StackLayoutItem(TabControl, true));
            }
            else
            {
                // Init TreeGridView 
                TreeGridView = new TreeGridView()
                {
                    GridLines = GridLines.Both,
                    RowHeight = 24,
                    Border = BorderType.Line
                };

                Items.Add(new StackLayoutItem(TreeGridView, true));
            }
        }
        #endregion
        internal void Update()
        {
            try
            {
                // Null or empty data leaves the current view untouched.
                if (ViewModel.Data == null || ViewModel.Data.Length < 1) { return; }
                // Where the number of tables changed since construction, the grid or the tabs
                // take the other's place.
                switch (ViewModel.Data.Length)
                {
                    case 1:
                        OneDataTable();
                        break;
                    default:
                        MultipleDataTable();
                        break;
                }
            }
            catch (OverflowException ex)
            {
                // Overflow is wrapped in AFIException, while an AFIException from the helpers
                // passes up unchanged.
                throw new AFIException(ex);
            }
            catch (AFIException)
            {
                throw;
            }
        }
        private void OneDataTable()
        {
            try
            {
                if (TreeGridView == null)
                {
                    TreeGridView = new TreeGridView() { GridLines = GridLines.Both, RowHeight = 24, Border = BorderType.Line };
                    // Replacing the last item swaps the tab control out of the layout for the new
                    // grid.
                    Items[Items.Count - 1] = new StackLayoutItem(TreeGridView, true);
                    TabControl = null;
                }
                // The column names come back in order and are stored on each row as its tag.
                var tags = GenerateColumns(TreeGridView, ViewModel.Data[0].Data);
                GenerateRows(TreeGridView, ViewModel.Data[0].Data, tags);
            }
            catch (ArgumentException ex)
            {
                throw new AFIException(ex);
            }

        }
        private void MultipleDataTable()
        {
            try
            {
                if (TabControl == null)
                {
                    TabControl = new TabControl() { TabPosition = DockPosition.Bottom };
                    Items[Items.Count - 1] = new StackLayoutItem(TabControl, true);
                    TreeGridView = null;
                }
                // Clearing the pages first keeps repeated updates from adding duplicate tabs.
                TabControl.Pages.Clear();
                foreach (var table in ViewModel.Data)
                {
                    // Each table gets its own grid, which keeps the default look rather than the
                    // lines and row height of the single grid.
                    TreeGridView treeGridView = new()
                    {
                    };
                    var tags = GenerateColumns(treeGridView, table.Data);
                    GenerateRows(treeGridView, table.Data, tags);
                    // The table name serves as both the tab ID and its caption.
                    TabPage tabPage = new()
                    {
                        ID = table.Name,
                        Text = table.Name,
                        Content = treeGridView
                    };
                    TabControl.Pages.Add(tabPage);
                }
            }
            catch (AFIException)
            {
                throw;
            }
        }
        private string[] GenerateColumns(TreeGridView treeGridView, DataTable dataTable)
        {
            // Existing columns are removed so a grid refilled by Update does not collect
            // duplicates.
            treeGridView.Columns.Clear();
            List<string> tags = new();
            foreach (DataColumn column in dataTable.Columns)
            {
                tags.Add(column.ColumnName);
                // ID and header both take the column name; width can range from 100 to 1000 and
                // cells are read-only here.
                GridColumn gridColumn = new()
                {
                    HeaderText = column.ColumnName,
                    ID = column.ColumnName,
                    Resizable = true,
                    MinWidth = 100,
                    MaxWidth = 1000,
                    AutoSize = true,
                    Sortable = true,
                    Editable = false
                };
                // Cell type follows the column's data type: 16, 32 and 64-bit integers share the
                // integer cell, while unsigned integers, decimal, char and every other type add
                // the column with no custom cell set here.
                switch (Type.GetTypeCode(column.DataType))
                {
                    case TypeCode.Boolean:
                        gridColumn.DataCell = new AFIBooleanCell();
                        break;
                    case TypeCode.DateTime:
                        gridColumn.DataCell = new AFIDateTimeCell();
                        break;
                    case TypeCode.Double:
                        gridColumn.DataCell = new AFIDoubleCell();
                        break;
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                        gridColumn.DataCell = new AFIIntegerCell();
                        break;
                    case TypeCode.Single:
                        gridColumn.DataCell = new AFISingleCell();
                        break;
                    case TypeCode.String:
                        gridColumn.DataCell = new AFIStringCell();
                        break;
                    case TypeCode.UInt16:
                        break;
                    case TypeCode.UInt32:
                        break;
                    case TypeCode.UInt64:
                        break;
                    case TypeCode.Decimal:
                        break;
                    case TypeCode.Char:
                        break;
                }
                treeGridView.Columns.Add(gridColumn);
            }
            // The array holds the column names in the same order as the grid columns and the row
            // values.
            return tags.ToArray();
        }
        private void GenerateRows(TreeGridView treeGridView, DataTable dataTable, string[] tags)
        {
            try
            {
                var treeGridItemCollection = new TreeGridItemCollection();
                // Set rows 
                TreeGridItem treeGridItem;
                foreach (DataRow row in dataTable.Rows)
                {
                    // Values is the row's ItemArray, so item values line up by index with the grid
                    // columns, and every item shares the one tags array.
                    treeGridItem = new TreeGridItem
                    {
                        Values = row.ItemArray,
                        Tag = tags,
                        Parent = null
                    };
                    treeGridItemCollection.Add(treeGridItem);
                }

                // The data store is set once, after all rows are built, so the grid sees the
                // complete collection.
                treeGridView.DataStore = treeGridItemCollection;
            }
            catch (ArgumentException ex)
            {
                // Data exceptions raised while reading rows are each wrapped in AFIException for
                // callers.
                throw new AFIException(ex);
            }
            catch (InvalidCastException ex)
            {
                throw new AFIException(ex);
            }
            catch (ConstraintException ex)
            {
                throw new AFIException(ex);
            }
            catch (ReadOnlyException ex)
            {
                throw new AFIException(ex);
            }
            catch (NoNullAllowedException ex)
            {
                throw new AFIException(ex);
            }
            catch (DeletedRowInaccessibleException ex)
            {
                throw new AFIException(ex);
            }
        }

    }
}
