/*
 * Builds the import dialog around one FileImportViewModel, which carries out the Cancel and Import
 * logic, while the dialog closes on either command. Adding files, through Browse or a caller,
 * updates the view model first and then refreshes the grid and the tabs.
 */
using AntFarmIO.Types;
using AntFarmIO.UI.Controls;
using AntFarmIO.UI.Layouts;
using AntFarmIO.UI.ViewModels;
using Eto.Drawing;
using Eto.Forms;
using Rhino;

namespace AntFarmIO.UI.Views
{
    /// <summary>
    /// The import dialog for a file of one type; Cancel and Import close it.
    /// </summary>
    internal class ImportDialog : Dialog
    {
        #region Properties
        internal FileImportViewModel ViewModel { get; private set; }
        internal ImportLayout ImportLayout { get; private set; }
        #endregion

        #region Constructors
        static ImportDialog()
        {
            // A static constructor runs once, before the first dialog builds its grids, so every
            // grid made afterwards passes its column indexes and clicks to the custom cells.
            AFICustomCell.Register();
        }

        internal ImportDialog(RhinoDoc doc, string fileName, FileType fileType)
        {
            ViewModel = new FileImportViewModel(fileName, fileType);

            Title = "AntFarm Import: " + Path.GetFileName(fileName);
            Resizable = true;
            Size = new Size(1200, 600);

            ImportLayout = new ImportLayout(ViewModel);
            Content = ImportLayout;

            ViewModel.BrowseButtonCommand.Executed += OnBrowse;
            ViewModel.CancelButtonCommand.Executed += (sender, e) => Close();
            ViewModel.ImportButtonCommand.Executed += (sender, e) => Close();
            ViewModel.UpdateTabControlCommand.Executed += (sender, e) => ImportLayout.ContentLayout.TabLayout.Update();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists the files and gives each new one its grid row, tab and model.
        /// </summary>
        internal void AddFiles(IEnumerable<string> fileNames)
        {
            ViewModel.AddFiles(fileNames);
            // The grid row is refreshed before the tabs; TabLayout.Update gives each new file its
            // tab and model.
            ImportLayout.ContentLayout.FileImportGroupBox.Update();
            ImportLayout.ContentLayout.TabLayout.Update();
        }

        /// <summary>
        /// Picks more files of the dialog's type.
        /// </summary>
        private void OnBrowse(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                MultiSelect = true,
                Directory = new Uri(ViewModel.Folder + Path.DirectorySeparatorChar)
            };
            // The filter offers only the host file's extension, under the enum's name.
            openFileDialog.Filters.Add(new FileFilter(ViewModel.FileType.ToString(), ViewModel.FileInfo.Extension));

            if (openFileDialog.ShowDialog(this) == DialogResult.Ok)
            {
                AddFiles(openFileDialog.Filenames);
            }
        }
        #endregion
    }
}
