/*
 * Tab control holding the file-import view model passed at construction; the private setter keeps
 * it fixed.
 */
using AntFarmIO.UI.ViewModels;
using Eto.Forms;

namespace AntFarmIO.UI.Controls
{
    internal class AFITabControl : TabControl
    {
        internal FileImportViewModel ViewModel
        {
            get;
            private set;
        }

        internal AFITabControl(FileImportViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
