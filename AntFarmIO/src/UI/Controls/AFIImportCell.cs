using AntFarmIO.UI.Types;
using AntFarmIO.UI.ViewModels;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    /// <summary>
    /// Represents a checkbox that determines whether or not to import the DataTable object or not.
    /// </summary>
    internal class AFIImportCell : AFICustomCell
    {
        #region Fields
        internal FileImportViewModel ViewModel { get; private set; }
        #endregion
        #region Contructors
        public AFIImportCell(FileImportViewModel viewModel)
        {
            ViewModel = viewModel;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Finds the file whose name matches the checkbox tag, sets its import flag and refreshes
        /// the tab control. A tag that matches no file does nothing; with duplicate names only the
        /// first match is changed.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            string? name;
            if (sender is CheckBox checkBox && checkBox.Tag is string tag)
            {
                name = tag;
            }
            else { return; }

            if (name is not null)
            {
                if (ViewModel.ImportFiles.Any(i => i.ViewModel.FileInfo.Name.Equals(name)))
                {
                    ViewModel.ImportFiles.FirstOrDefault(i => i.ViewModel.FileInfo.Name.Equals(name)).ViewModel
                        .Import = checkBox.Checked!.Value;
                    ViewModel.UpdateTabControlCommand.Execute();
                }
            }
        }
        protected override Control OnCreateCell(CellEventArgs args)
        {
            if (args.Item is AFITreeGridItem item)
            {
                // The tag holds the value in column 1 of the row, which is matched against file
                // names when the box is toggled.
                CheckBox checkBox = new()
                {
                    Tag = item.GetValue(1)
                };
                checkBox.CheckedChanged += OnCheckedChanged;
                return checkBox;
            }
            else
            {
                return base.OnCreateCell(args);
            }
        }
        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            if (control is CheckBox checkBox && args.Item is AFITreeGridItem item &&
                item.GetValue(args.Column) is bool value)
            {
                // The handler is detached while the state is set from data, so filling or reusing
                // a cell does not count as a user toggle and does not trigger a refresh; a reused
                // cell takes its new row's file name.
                checkBox.CheckedChanged -= OnCheckedChanged;
                checkBox.Tag = item.GetValue(1);
                if (value)
                {
                    checkBox.Checked = true;
                }
                else
                {
                    checkBox.Checked = false;
                }
                checkBox.CheckedChanged += OnCheckedChanged;
            }
            else
            {
                base.OnConfigureCell(args, control);
            }
        }
        #endregion
    }
}
