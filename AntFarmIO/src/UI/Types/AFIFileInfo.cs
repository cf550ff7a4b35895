using AntFarmIO.Types;
using AntFarmIO.UI.Layouts;
using AntFarmIO.UI.ViewModels;
using AntFarmUD.Types;
using Eto.Forms;
using System.ComponentModel;

namespace AntFarmIO.UI.Types
{
    /// <summary>
    /// A file's tab page: its settings and attribute table(s).
    /// </summary>
    internal class AFIFileInfo : TabPage
    {
        #region Properties
        internal AFIFileInfoViewModel ViewModel { get; private set; }
        #endregion

        #region Constructors
        internal AFIFileInfo(AFIFileInfoViewModel viewModel)
        {
            ViewModel = viewModel;
            Text = ViewModel.FileInfo.Name;
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the file's layers and builds the page from them.
        /// </summary>
        internal void Update()
        {
            ViewModel.Update();
            TabPageLayout tabPageLayout = new TabPageLayout(ViewModel);
            tabPageLayout.Update();
            Content = tabPageLayout;
        }

        /// <summary>
        /// Another parser reads the file again, so the table and #Records follow.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FileInfoViewModel.SelectedGMLParser))
            {
                try
                {
                    Update();
                }
                catch (AFUDException exception)
                {
                    new AFIException(exception).Display();
                }
            }
        }
        #endregion
    }
}
