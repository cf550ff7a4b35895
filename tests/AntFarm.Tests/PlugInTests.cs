/*
 * Drives the plug-in's file import end to end, each test against a new RhinoDoc. Each test copies
 * a sample file and lets the host's Import open the import dialog. It then checks or changes the
 * dialog inside a callback and presses Import or Cancel. Results are judged by the data sets the
 * API gained, the objects or groups added to the document and the text printed to the console.
 */
using AntFarm.API;
using AntFarmIO.UI.Controls;
using AntFarmIO.UI.Layouts;
using AntFarmIO.UI.Types;
using AntFarmUD.Types;
using Eto.Forms;
using Rhino;
using Xunit;

namespace AntFarm.Tests
{
    /// <summary>
    /// The host's Import through the plug-in: the dialog opens on the file, Import writes it.
    /// </summary>
    public class PlugInTests
    {
        static List<APIDataSet> Import(RhinoDoc doc, string fileName, Action<AntFarmIO.UI.Views.ImportDialog> action, out string output)
        {
            // AntFarmAPI.DataSets is shared by every test, so the count is taken first and that
            // many entries are skipped afterwards. This keeps only this import's data sets, and it
            // relies on new sets being appended at the end.
            int before = AntFarmAPI.DataSets.Count;
            // The file is imported from the path that Data.Copy returns, and UI.Import finds the
            // dialog by that same full path.
            output = UI.Import(doc, Data.Copy(fileName), action);
            return AntFarmAPI.DataSets.Skip(before).ToList();
        }

        [Fact]
        public void DialogShowsTheFileAndImportWritesIt()
        {
            RhinoDoc doc = new RhinoDoc();
            List<APIDataSet> dataSets = Import(doc, "places.geojson", dialog =>
            {
                // The file list holds exactly one row, whose values are the tick state, the file
                // name and a long, hence 616L rather than an int.
                TreeGridItem row = (TreeGridItem)((TreeGridItemCollection)dialog.ImportLayout.ContentLayout.FileImportGroupBox.FileTreeGridView.DataStore).Single();
                Assert.Equal(new object[] { true, "places.geojson", 616L }, row.Values);
                AFIFileInfo page = (AFIFileInfo)dialog.ImportLayout.ContentLayout.TabLayout.TabControl.Pages.Single();
                Assert.Equal(3, page.ViewModel.NumRecords);
                TabPageLayout layout = (TabPageLayout)page.Content;
                Assert.Equal(new[] { "id", "name", "height" }, layout.TreeGridView.Columns.Select(c => c.HeaderText));
                // The first column, id, gets an integer cell while the other columns are not
                // checked.
                Assert.IsType<AFIIntegerCell>(layout.TreeGridView.Columns[0].DataCell);
                dialog.ViewModel.ImportButtonCommand.Execute();
            }, out _);

            APIDataSet dataSet = Assert.Single(dataSets);
            Assert.Equal("places", dataSet.Name);
            Assert.Equal(3, dataSet.Records.Count);
            // Each record becomes one document object here, so 3 records give 3 objects.
            Assert.Equal(3, doc.Objects.Count);
        }

        [Theory]
        [InlineData("parcels.shp", "parcels", 2)]
        [InlineData("trees.gml", "trees", 2)]
        [InlineData("stops.xml", "stops", 1)]
        public void ImportsShapefileGmlAndXml(string fileName, string dataSetName, int features)
        {
            RhinoDoc doc = new RhinoDoc();
            // The dialog is left as it opens, so each format's defaults decide the data set name
            // and the record count.
            List<APIDataSet> dataSets = Import(doc, fileName, dialog => dialog.ViewModel.ImportButtonCommand.Execute(), out _);

            APIDataSet dataSet = Assert.Single(dataSets);
            Assert.Equal(dataSetName, dataSet.Name);
            Assert.Equal(features, dataSet.Records.Count);
            Assert.Equal(features, doc.Objects.Count);
        }

        [Fact]
        public void OsmFileGetsATablePerLayerAndADataSetEach()
        {
            RhinoDoc doc = new RhinoDoc();
            List<APIDataSet> dataSets = Import(doc, "village.osm", dialog =>
            {
                AFIFileInfo page = (AFIFileInfo)dialog.ImportLayout.ContentLayout.TabLayout.TabControl.Pages.Single();
                // An OSM file shows one nested tab per layer inside its single file page, and the
                // page ID is the layer name.
                Assert.Equal(new[] { "points", "lines", "multilinestrings", "multipolygons", "other_relations" },
                    ((TabPageLayout)page.Content).TabControl.Pages.Select(p => p.ID));
                dialog.ViewModel.ImportButtonCommand.Execute();
            }, out _);

            // Every layer yields a data set in tab order, even an empty one with 0 records. Index
            // 1 shows that the name is the file name, an underscore and the layer.
            Assert.Equal(new[] { 1, 1, 0, 1, 0 }, dataSets.Select(d => d.Records.Count));
            Assert.Equal("village_lines", dataSets[1].Name);
            // The only record of the lines set is taken, and its field named "name" is read
            // through the key's Name.
            Assert.Equal("Main Street", dataSets[1].Records.Values.Single().Values.Single(v => v.Key.Name == "name").Value);
        }

        [Fact]
        public void CityGmlThroughTheProjectsOwnParser()
        {
            RhinoDoc doc = new RhinoDoc();
            List<APIDataSet> dataSets = Import(doc, "city.gml", dialog =>
            {
                AFIFileInfo page = (AFIFileInfo)dialog.ImportLayout.ContentLayout.TabLayout.TabControl.Pages.Single();
                // The parser is switched before the count is read. With ISO19136 the page reports
                // 5 records and a GMLID column, yet the import gives 4 records and 4 groups.
                page.ViewModel.SelectedGMLParser = AFUDGMLParser.ISO19136;
                Assert.Equal(5, page.ViewModel.NumRecords);
                Assert.Contains("GMLID", ((TabPageLayout)page.Content).TreeGridView.Columns.Select(c => c.HeaderText));
                dialog.ViewModel.ImportButtonCommand.Execute();
            }, out _);

            Assert.Equal(4, Assert.Single(dataSets).Records.Count);
            Assert.Equal(4, doc.Groups.Count);
        }

        [Fact]
        public void CancelImportsNothing()
        {
            string output = null;
            List<APIDataSet> dataSets = Import(new RhinoDoc(), "places.geojson", dialog => dialog.ViewModel.CancelButtonCommand.Execute(), out output);

            Assert.Empty(dataSets);
            // The pattern's .* absorbs the directory of the copied path.
            Assert.Matches("File '.*places.geojson' import canceled.", output);
        }

        [Fact]
        public void ImportWithNoFileTickedIsRefused()
        {
            string message = null;
            List<APIDataSet> dataSets = Import(new RhinoDoc(), "places.geojson", dialog =>
            {
                dialog.ViewModel.ImportFiles[0].ViewModel.Import = false;
                dialog.ViewModel.UpdateTabControlCommand.Execute();
                // The handler is queued before Import is pressed because the message box appears
                // during that command. WhenShown keeps re-posting itself until a Gtk MessageDialog
                // exists.
                UI.WhenShown(() => Gtk.Window.ListToplevels().OfType<Gtk.MessageDialog>(), box =>
                {
                    message = box.Text;
                    box.Respond(Gtk.ResponseType.Ok);
                });
                dialog.ViewModel.ImportButtonCommand.Execute();
            }, out string output);

            Assert.Empty(dataSets);
            Assert.Equal("Nothing to import here.", message);
            // Only the ending is checked because the output also carries the file path.
            Assert.Contains("import canceled.", output);
        }

        [Fact]
        public void UnreadableFileIsReported()
        {
            string path = Data.Copy("places.geojson");
            // Overwriting the copy with text that is not JSON makes the data source fail to load.
            File.WriteAllText(path, "not json");

            // UI.Import is called directly because no data sets are counted, and closing the
            // dialog ends the import.
            string output = UI.Import(new RhinoDoc(), path, dialog => dialog.Close());

            Assert.StartsWith("Failed: FAILURE: Couldn't initialize DataSource from file", output);
        }

        [Fact]
        public void EmptyDataSetNameIsReported()
        {
            List<APIDataSet> dataSets = Import(new RhinoDoc(), "places.geojson", dialog =>
            {
                dialog.ViewModel.ImportFiles[0].ViewModel.DataSetName = "";
                dialog.ViewModel.ImportButtonCommand.Execute();
            }, out string output);

            Assert.Empty(dataSets);
            Assert.StartsWith("Failed: A data set needs a name.", output);
        }
    }
}
