/*
 * Puts the file list and the tab area side by side in a splitter, both built from the same view
 * model, then fills each one once so they show the view model's files as soon as the layout
 * exists.
 */
using AntFarmIO.UI.ViewModels;
using Eto.Drawing;
using Eto.Forms;

namespace AntFarmIO.UI.Layouts
{
    internal class ContentLayout : StackLayout
    {
        #region Properties
        internal FileImportViewModel ViewModel { get; private set; }
        internal Splitter Splitter { get; private set; }
        internal FileImportGroupBox FileImportGroupBox { get; private set; }
        internal TabLayout TabLayout { get; private set; }
        #endregion

        #region Constructors
        internal ContentLayout(FileImportViewModel viewModel)
        {
            ViewModel = viewModel;

            Padding = new Padding(4, 4, 4, 0);

            FileImportGroupBox = new FileImportGroupBox(ViewModel);

            TabLayout = new TabLayout(ViewModel);

            // Panel1 is the fixed panel, so when the window is resized the file list keeps its
            // width (starting at 350) and the tab area takes the change; neither panel can shrink
            // below 100.
            Splitter = new Splitter
            {
                Panel1 = FileImportGroupBox,
                Panel2 = TabLayout,
                Orientation = Orientation.Horizontal,
                Panel1MinimumSize = 100,
                Panel2MinimumSize = 100,
                Position = 350,
                SplitterWidth = 3,
                FixedPanel = SplitterFixedPanel.Panel1
            };

            Items.Add(new StackLayoutItem(Splitter, HorizontalAlignment.Stretch, true));

            FileImportGroupBox.Update();

            TabLayout.Update();
        }
        #endregion
    }
}
