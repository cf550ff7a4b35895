/*
 * Drives the import dialog end to end through the UI helper. The helper opens the dialog for a
 * first file, runs a test action against it and, in most tests, presses Import, then collects the
 * data sets it added to the static AntFarmAPI list. The tests cover adding files by browse,
 * ticking files in and out, per-file settings, the parser's table view, a failing reprojection,
 * and global settings standing in for or leaving each file's own. Results are read from the stub
 * RhinoDoc's objects, layers and groups.
 */
using AntFarm.API;
using AntFarmIO.Types;
using AntFarmIO.UI.Layouts;
using AntFarmIO.UI.Types;
using AntFarmIO.UI.ViewModels;
using AntFarmIO.UI.Views;
using AntFarmUD.Types;
using Eto.Drawing;
using Eto.Forms;
using Rhino;
using Rhino.Geometry;
using Xunit;

namespace AntFarm.Tests
{
    /// <summary>
    /// The dialog's controls: browse, the import boxes, per-file and global settings.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// The test action runs first, so its changes are what the import button then imports.
        /// </summary>
        static List<APIDataSet> Import(RhinoDoc doc, string path, Action<ImportDialog> action)
        {
            int before = AntFarmAPI.DataSets.Count;
            UI.Import(doc, path, dialog =>
            {
                action(dialog);
                dialog.ViewModel.ImportButtonCommand.Execute();
            });
            return AntFarmAPI.DataSets.Skip(before).ToList();
        }

        /// <summary>
        /// A second GeoJSON file, in a folder of its own.
        /// </summary>
        static string SecondFile()
        {
            // Data.Copy puts the file in a fresh temp folder; moving it rather than copying leaves
            // that folder holding only sights.geojson, apart from the first file's folder.
            string places = Data.Copy("places.geojson");
            string path = Path.Combine(Path.GetDirectoryName(places), "sights.geojson");
            File.Move(places, path);
            return path;
        }

        /// <summary>
        /// View model of the first file row in the dialog.
        /// </summary>
        static AFIFileInfoViewModel File0(ImportDialog dialog) => dialog.ViewModel.ImportFiles[0].ViewModel;

        [Fact]
        public void BrowseAddsEachNewFileWithRowTabAndModel()
        {
            string second = SecondFile();
            List<APIDataSet> dataSets = Import(new RhinoDoc(), Data.Copy("places.geojson"), dialog =>
            {
                dialog.AddFiles(new[] { second });
                // Adding the same file twice is ignored: 2 rows, 2 tabs and 2 models remain, and
                // Folder follows the last browsed file.
                dialog.AddFiles(new[] { second });

                Assert.Equal(2, ((TreeGridItemCollection)dialog.ImportLayout.ContentLayout.FileImportGroupBox.FileTreeGridView.DataStore).Count);
                Assert.Equal(new[] { "places.geojson", "sights.geojson" }, dialog.ImportLayout.ContentLayout.TabLayout.TabControl.Pages.Select(p => p.Text));
                Assert.Equal(2, dialog.ViewModel.Models.Count);
                Assert.Equal(Path.GetDirectoryName(second), dialog.ViewModel.Folder);
            });

            // Data set names are the file names without extension, in the order the files were
            // added.
            Assert.Equal(new[] { "places", "sights" }, dataSets.Select(d => d.Name));
        }

        [Fact]
        public void UntickedFileLosesTabAndModelUntilTickedAgain()
        {
            string second = SecondFile();
            List<APIDataSet> dataSets = Import(new RhinoDoc(), Data.Copy("places.geojson"), dialog =>
            {
                dialog.AddFiles(new[] { second });
                TabControl tabs = dialog.ImportLayout.ContentLayout.TabLayout.TabControl;

                File0(dialog).Import = false;
                // Tabs and models are checked only after UpdateTabControlCommand, which brings
                // them in line with the ticked files.
                dialog.ViewModel.UpdateTabControlCommand.Execute();
                Assert.Equal(new[] { "sights.geojson" }, tabs.Pages.Select(p => p.Text));
                Assert.Equal("sights.geojson", Assert.Single(dialog.ViewModel.Models).FileInfo.Name);

                File0(dialog).Import = true;
                dialog.ViewModel.UpdateTabControlCommand.Execute();
                Assert.Equal(2, tabs.Pages.Count);
                // The re-ticked file is read again, giving its 3 records.
                Assert.Equal(3, File0(dialog).NumRecords);

                // Unticking the second file just before import leaves only places in the result.
                dialog.ViewModel.ImportFiles[1].ViewModel.Import = false;
                dialog.ViewModel.UpdateTabControlCommand.Execute();
            });

            Assert.Equal("places", Assert.Single(dataSets).Name);
        }

        [Fact]
        public void FileSettingsReachTheImport()
        {
            RhinoDoc doc = new RhinoDoc();
            Color shown = default;
            APIDataSet dataSet = Assert.Single(Import(doc, Data.Copy("places.geojson"), dialog =>
            {
                AFIFileInfo page = dialog.ViewModel.ImportFiles[0];
                // The colour button on the file's tab page shows the data set colour; it is kept
                // to compare with the imported data set after the dialog has closed.
                shown = ((TabPageLayout)page.Content).GroupBox.Children.OfType<Button>().Single().BackgroundColor;
                Assert.Equal(File0(dialog).DataSetColour, shown);
                File0(dialog).DataSetName = "Sights";
                File0(dialog).CreateLayer = true;
                File0(dialog).TargetProjection = "Mercator";
            }));

            Assert.Equal("Sights", dataSet.Name);
            // The data set's colour components are rebuilt into an Eto Color and compared as ARGB
            // integers.
            Assert.Equal(shown.ToArgb(), Color.FromArgb(dataSet.Settings.Colour.R, dataSet.Settings.Colour.G, dataSet.Settings.Colour.B, dataSet.Settings.Colour.A).ToArgb());
            // CreateLayer names the layer after the file ("places"), not after the DataSetName
            // "Sights".
            Rhino.DocObjects.Layer layer = doc.Layers.FindName("places");
            Assert.All(doc.Objects, o => Assert.Equal(layer.Index, o.Attributes.LayerIndex));
            // The Mercator target moves longitude 10 to 1113194.9, as the GIS tests also check.
            Assert.Equal(1113194.9, doc.Objects[0].Geometry.Points.Single().X, 1);
        }

        [Fact]
        public void TablesShowAsGridOrTabsAsTheirNumberChanges()
        {
            UI.Run(() =>
            {
                FileInfoViewModel viewModel = new FileInfoViewModel(new FileInfo(Data.Copy("city.gml")), FileType.GML);
                viewModel.Update();
                TabPageLayout layout = new TabPageLayout(viewModel);

                viewModel.SelectedGMLParser = AFUDGMLParser.ISO19136;
                viewModel.Update();
                // The view model is updated first and the layout after it, so the layout redraws
                // from fresh tables.
                layout.Update();
                // ISO19136 gives one table, shown as a single grid placed last in the layout.
                Assert.Same(layout.TreeGridView, layout.Items.Last().Control);
                Assert.Contains("GMLID", layout.TreeGridView.Columns.Select(c => c.HeaderText));

                viewModel.SelectedGMLParser = AFUDGMLParser.GDAL;
                viewModel.Update();
                layout.Update();
                Assert.Same(layout.TabControl, layout.Items.Last().Control);
                // GDAL gives 4 layers for the same file, shown as a tab control with 4 pages.
                Assert.Equal(4, layout.TabControl.Pages.Count);
            });
        }

        [Fact]
        public void ProjectionThatCantTransformIsReported()
        {
            int before = AntFarmAPI.DataSets.Count;
            string output = UI.Import(new RhinoDoc(), Data.Copy("places.geojson"), dialog =>
            {
                File0(dialog).TargetProjection = "Albers";
                // The output string of UI.Import carries the failure message.
                dialog.ViewModel.ImportButtonCommand.Execute();
            });

            // The failed transform cancels the whole import, so no data set is added.
            Assert.Equal(before, AntFarmAPI.DataSets.Count);
            Assert.StartsWith("Failed: FAILURE: Couldn't transform geometry", output);
            Assert.Contains("import canceled.", output);
        }

        [Fact]
        public void GlobalSettingsMergeAndStandInForEachFiles()
        {
            RhinoDoc doc = new RhinoDoc();
            string second = SecondFile();
            APIDataSet dataSet = Assert.Single(Import(doc, Data.Copy("places.geojson"), dialog =>
            {
                dialog.AddFiles(new[] { second });
                dialog.ViewModel.UseGlobalImportSettings = true;
                dialog.ViewModel.MergeData = true;
                // The merge name box is enabled only with global settings and merging both on; the
                // last test checks it disabled without global settings.
                Assert.True(dialog.ViewModel.MergeDataSetNameTextBoxEnabled);
                dialog.ViewModel.MergeDataSetName = "All";
                dialog.ViewModel.MergeDataSetColour = Colors.Red;
                dialog.ViewModel.GlobalTargetProjection = "Mercator";
            }));

            Assert.Equal("All", dataSet.Name);
            Assert.Equal(255, dataSet.Settings.Colour.R);
            // Both files hold the same 3 features, so merging gives 3 + 3 = 6 records in one data
            // set.
            Assert.Equal(6, dataSet.Records.Count);
            Assert.All(doc.Objects, o => Assert.Equal(doc.Layers.FindName("All").Index, o.Attributes.LayerIndex));
            // The global target reprojects the merged import as a per-file target would.
            Assert.Equal(1113194.9, doc.Objects[0].Geometry.Points.Single().X, 1);
        }

        [Fact]
        public void GlobalParserStandsInForTheFilesOwn()
        {
            RhinoDoc doc = new RhinoDoc();
            Import(doc, Data.Copy("city.gml"), dialog =>
            {
                dialog.ViewModel.UseGlobalImportSettings = true;
                dialog.ViewModel.SelectedGMLParser = AFUDGMLParser.ISO19136;
            });

            // 4 groups is what the ISO19136 reader gives for city.gml, so the global parser was
            // used for the file.
            Assert.Equal(4, doc.Groups.Count);
        }

        [Fact]
        public void WithoutGlobalSettingsEachFileKeepsItsOwn()
        {
            RhinoDoc doc = new RhinoDoc();
            string second = SecondFile();
            List<APIDataSet> dataSets = Import(doc, Data.Copy("places.geojson"), dialog =>
            {
                dialog.AddFiles(new[] { second });
                dialog.ViewModel.MergeData = true;
                Assert.False(dialog.ViewModel.MergeDataSetNameTextBoxEnabled);
                dialog.ViewModel.GlobalTargetProjection = "Mercator";
            });

            // Without global settings, MergeData and GlobalTargetProjection have no effect: two
            // data sets, and longitude 10 is left unprojected.
            Assert.Equal(new[] { "places", "sights" }, dataSets.Select(d => d.Name));
            Assert.Equal(10, doc.Objects[0].Geometry.Points.Single().X);
        }
    }
}
