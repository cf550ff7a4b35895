/*
 * Keeps the tab control and the view model's Models list in step with the import files by reading
 * each file's Status. Update first handles the files marked Remove, and then the files marked Add.
 * Each file handled is reset to Current, so a second call skips it. The global settings box sits
 * above the tabs.
 */
using AntFarmIO.Types;
using AntFarmIO.UI.Controls;
using AntFarmIO.UI.Types;
using AntFarmIO.UI.ViewModels;
using AntFarmUD.Types;
using Eto.Drawing;
using Eto.Forms;
using System;
using System.Linq;

namespace AntFarmIO.UI.Layouts
{
    internal class TabLayout : StackLayout
    {
        #region Properties
        internal FileImportViewModel ViewModel { get; private set; }
        internal AFITabControl TabControl { get; private set; }
        internal GlobalSettingsGroupBox GlobalSettingsGroupBox { get; private set; }
        #endregion

        #region Constructors
        internal TabLayout(FileImportViewModel viewModel)
        {
            ViewModel = viewModel;

            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VerticalContentAlignment = VerticalAlignment.Stretch;
            BackgroundColor = Colors.Transparent;
            Orientation = Orientation.Vertical;

            GlobalSettingsGroupBox = new GlobalSettingsGroupBox(ViewModel);
            TabControl = new AFITabControl(ViewModel);

            Items.Add(new StackLayoutItem(GlobalSettingsGroupBox, VerticalAlignment.Center, false));
            Items.Add(new StackLayoutItem(TabControl, VerticalAlignment.Stretch, true));
        }
        #endregion

        #region Methods
        internal void Update()
        {
            try
            {
                foreach (AFIFileInfo file in ViewModel.ImportFiles.Where(f => f.ViewModel.Status == AFIStatus.Remove))
                {
                    // The file object itself is the tab page, so that same instance is removed
                    // from Pages.
                    TabControl.Pages.Remove(file);

                    file.ViewModel.Status = AFIStatus.Current;

                    // Models are matched by an ordinal, case-sensitive comparison of file names.
                    // Only the first model with that name is removed, so a second model with the
                    // same name stays in the list.
                    if (ViewModel.Models.Any(m => m.FileInfo.Name.Equals(file.ViewModel.FileInfo.Name)))
                    {
                        AFUDModel model = ViewModel.Models.FirstOrDefault(m => m.FileInfo.Name.Equals(file.ViewModel.FileInfo.Name));

                        _ = ViewModel.Models.Remove(model);
                    }
                }

                foreach (AFIFileInfo file in ViewModel.ImportFiles.Where(f => f.ViewModel.Status == AFIStatus.Add))
                {
                    // If Update throws, the exception leaves the loop before this file's page and
                    // model are added, and the file stays marked Add.
                    file.Update();

                    TabControl.Pages.Add(file);
                    // Each added page is selected in turn, so after the loop the last added file's
                    // tab is the one showing.
                    TabControl.SelectedPage = file;

                    file.ViewModel.Status = AFIStatus.Current;

                    ViewModel.Models.Add(new AFUDModel(file.ViewModel.FileInfo, file.ViewModel.Data));
                }
            }
            catch (AFIException)
            {
                // An AFIException is rethrown as it is, so it is not wrapped a second time.
                // AFUDException and ArgumentNullException are wrapped in AFIException.
                throw;
            }
            catch (AFUDException exception)
            {
                throw new AFIException(exception);
            }
            catch (ArgumentNullException exception)
            {
                throw new AFIException(exception);
            }
        }
        #endregion
    }
}
