/*
 * Tests AFGDAL, which reads GIS files into AFUDLayers, and AFUDIO, which imports them into a
 * RhinoDoc and the static AntFarmAPI data set list. Model copies a test file and reads it with a
 * file type and optional target projection. Importer builds an AFUDIO with a fresh id and red as
 * the merge colour. NewDataSets runs an import and returns only the data sets it added. Tests
 * cover columns, types, geometries, reprojection, failures, per-layer and merged imports, layer
 * creation and naming.
 */
using AntFarm.API;
using AntFarm.Kernel.Types.Colour;
using AntFarmUD;
using AntFarmUD.Kernel;
using AntFarmUD.Types;
using Eto.Drawing;
using OSGeo.OGR;
using Rhino;
using Rhino.Geometry;
using Xunit;

namespace AntFarm.Tests
{
    /// <summary>
    /// The library's GIS jobs: AFGDAL reads files into layers, AFUDIO imports them.
    /// </summary>
    public class GisTests
    {
        /// <summary>
        /// An empty target leaves coordinates in the source projection.
        /// </summary>
        static AFUDModel Model(string fileName, AFUDFileType fileType, string target = "")
        {
            string path = Data.Copy(fileName);
            return new AFUDModel(new FileInfo(path), AFGDAL.GetLayers(path, fileType, target));
        }

        static AFUDIO Importer(RhinoDoc doc, params AFUDModel[] models)
        {
            // Red as merge colour is what the merged tests check as R = 255.
            return new AFUDIO { ApiId = Guid.NewGuid(), Doc = doc, Models = models.ToList(), MergeDataSetColour = Colors.Red };
        }

        static List<APIDataSet> NewDataSets(Action import)
        {
            // Tests in this assembly don't run in parallel, so every set after this count comes
            // from the given import.
            int before = AntFarmAPI.DataSets.Count;
            import();
            return AntFarmAPI.DataSets.Skip(before).ToList();
        }

        [Fact]
        public void GeoJsonGivesColumnsRowsAndGeometries()
        {
            AFUDLayer layer = Assert.Single(Model("places.geojson", AFUDFileType.GeoJSon).Layers);

            Assert.Equal("places", layer.Name);
            Assert.Equal(new[] { "id", "name", "height" }, layer.Data.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            // GeoJSON values map to int, string and double columns.
            Assert.Equal(new[] { typeof(int), typeof(string), typeof(double) }, layer.Data.Columns.Cast<System.Data.DataColumn>().Select(c => c.DataType));
            Assert.Equal(new object[] { 3, "Park", 1.0 }, layer.Data.Rows[2].ItemArray);
            // A point comes back as a bare Point3d, a line or ring as a Polyline.
            Assert.Equal(new Point3d(10, 50, 0), layer.Geometries[0].Geometry);
            Assert.Equal(wkbGeometryType.wkbLineString, layer.Geometries[1].Type);
            Assert.Equal(4, Assert.IsType<Polyline>(layer.Geometries[2].Geometry).Count);
            // GeoJSON without a declared projection gives a null source projection.
            Assert.Null(layer.SourceProjection);
            Assert.Equal(10, layer.Extension.MinX);
        }

        [Fact]
        public void Integer64ListKeepsItsValues()
        {
            string path = Data.Copy("places.geojson");
            // The copy is overwritten with one feature whose list holds 5000000000, above
            // Int32.MaxValue (2147483647), so the list must come back as long[].
            File.WriteAllText(path, "{ \"type\": \"FeatureCollection\", \"features\": [ { \"type\": \"Feature\", \"properties\": { \"counts\": [ 1, 5000000000 ] }, \"geometry\": null } ] }");

            AFUDLayer layer = Assert.Single(AFGDAL.GetLayers(path, AFUDFileType.GeoJSon, ""));

            Assert.Equal(new long[] { 1, 5000000000 }, layer.Data.Rows[0]["counts"]);
        }

        [Fact]
        public void ShapefileGivesPolygonsAndSourceProjectionName()
        {
            AFUDLayer layer = Assert.Single(Model("parcels.shp", AFUDFileType.SHP).Layers);

            Assert.Equal("Transverse_Mercator", layer.SourceProjection);
            Assert.Equal(2, layer.Data.Rows.Count);
            Assert.Equal("Farm", layer.Data.Rows[1]["owner"]);
            Assert.Equal(new Point3d(500020, 5500000, 0), Assert.IsType<Polyline>(layer.Geometries[1].Geometry)[0]);
        }

        [Fact]
        public void ReprojectsOnlyToAnotherProjection()
        {
            Point3d point = (Point3d)Model("places.geojson", AFUDFileType.GeoJSon, "Mercator").Layers[0].Geometries[0].Geometry;
            // Mercator maps (10, 50) to about (1113194.9, 6413524.6).
            Assert.Equal(1113194.9, point.X, 1);
            Assert.Equal(6413524.6, point.Y, 1);

            Polyline same = (Polyline)Model("parcels.shp", AFUDFileType.SHP, "Transverse_Mercator").Layers[0].Geometries[0].Geometry;
            // A target equal to the source projection name leaves (500000, 5500000) untouched.
            Assert.Equal(new Point3d(500000, 5500000, 0), same[0]);
        }

        [Fact]
        public void ProjectionThatCantTransformFails()
        {
            AFUDException exception = Assert.Throws<AFUDException>(() => Model("places.geojson", AFUDFileType.GeoJSon, "Albers"));
            Assert.Equal(AFUDExceptionCode.Transform, exception.Code);
        }

        [Fact]
        public void UnreadableFileFails()
        {
            string path = Data.Copy("trees.gml");
            // A GML file forced through the GeoJSON driver fails when its data source is opened.
            AFUDException exception = Assert.Throws<AFUDException>(() => AFGDAL.GetLayers(path, AFUDFileType.GeoJSon, ""));
            Assert.StartsWith("FAILURE: Couldn't initialize DataSource from file", exception.Message);
        }

        [Fact]
        public void ImportPerLayerWritesDataSetAttributesRecordsAndObjects()
        {
            RhinoDoc doc = new RhinoDoc();
            AFUDModel model = Model("places.geojson", AFUDFileType.GeoJSon);
            // An unticked column is left out of the attributes, while GISID is added first.
            model.Layers[0].ImportColumnDict["name"] = false;
            model.Layers[0].Colour = new AFColour(Colors.Blue);

            APIDataSet dataSet = Assert.Single(NewDataSets(Importer(doc, model).Import));

            Assert.Equal("places", dataSet.Name);
            Assert.Equal(255, dataSet.Settings.Colour.B);
            Assert.Equal(new[] { "GISID", "height" }, dataSet.GetAttributes().Select(a => a.Name));
            Assert.Equal(3, doc.Objects.Count);
            // Points become Point objects, and the line and the 4-point polyline both become
            // PolylineCurves.
            Assert.Equal(new[] { "Point", "PolylineCurve", "PolylineCurve" }, doc.Objects.Select(o => o.Geometry.GetType().Name));
            // Objects are added in row order, so the third object is Park; its GISID 3 is its row
            // position plus one.
            APIRecord park = dataSet.Records[doc.Objects[2].Id];
            Assert.Equal(new object[] { 3, 1.0 }, park.Values.Values);
            // Without CreateRhinoLayer, objects stay on layer 0, the default layer.
            Assert.All(doc.Objects, o => Assert.Equal(0, o.Attributes.LayerIndex));
            // One import redraws the views once.
            Assert.Equal(1, doc.Views.RedrawCount);
        }

        [Fact]
        public void ImportNamesEachLayerOfAModelWithSeveralLayers()
        {
            AFUDModel model = Model("village.osm", AFUDFileType.OSM);
            model.Layers[1].Name = "";

            List<APIDataSet> dataSets = NewDataSets(Importer(new RhinoDoc(), model).Import);

            // Each data set is named after the model and its layer, joined by an underscore; the
            // blanked layer here comes out as village_layer0.
            Assert.Equal(new[] { "village_points", "village_layer0", "village_multilinestrings", "village_multipolygons", "village_other_relations" }, dataSets.Select(d => d.Name));
        }

        [Fact]
        public void MergedImportWritesOneDataSetWithEveryObjectOnTheMergedLayer()
        {
            RhinoDoc doc = new RhinoDoc();
            AFUDModel places = Model("places.geojson", AFUDFileType.GeoJSon);
            places.Layers[0].ImportColumnDict["height"] = false;
            AFUDIO io = Importer(doc, places, Model("parcels.shp", AFUDFileType.SHP));
            io.MergeData = true;
            io.MergeDataSetName = "All";

            APIDataSet dataSet = Assert.Single(NewDataSets(io.Import));

            Assert.Equal("All", dataSet.Name);
            Assert.Equal(255, dataSet.Settings.Colour.R);
            // 3 places plus 2 parcels give 5 records.
            Assert.Equal(5, dataSet.Records.Count);
            // Merged attributes are the union in first-seen order, with height unticked and so
            // left out.
            Assert.Equal(new[] { "GISID", "name", "owner", "area" }, dataSet.GetAttributes().Select(a => a.Name));
            APIRecord farm = dataSet.Records[doc.Objects[4].Id];
            // The fifth object is the second parcel; its record holds only its own file's
            // attributes, with no name, and GISID 2 is its row position plus one.
            Assert.Equal(new Dictionary<string, object> { ["GISID"] = 2, ["owner"] = "Farm", ["area"] = 400.0 }, farm.Values.ToDictionary(v => v.Key.Name, v => v.Value));
            int merged = doc.Layers.FindName("All").Index;
            Assert.All(doc.Objects, o => Assert.Equal(merged, o.Attributes.LayerIndex));
        }

        [Fact]
        public void MergedImportWithoutNameTakesTheFirstModelsName()
        {
            AFUDIO io = Importer(new RhinoDoc(), Model("parcels.shp", AFUDFileType.SHP));
            io.MergeData = true;

            // With merging on but no merge name, the first model's name is used.
            Assert.Equal("parcels", Assert.Single(NewDataSets(io.Import)).Name);
        }

        [Fact]
        public void CreateLayerPutsTheObjectsOnANewLayer()
        {
            RhinoDoc doc = new RhinoDoc();
            AFUDModel model = Model("parcels.shp", AFUDFileType.SHP);
            model.Layers[0].CreateRhinoLayer = true;

            Importer(doc, model).Import();

            Rhino.DocObjects.Layer layer = doc.Layers.FindName("parcels");
            // The new layer is named after the model and gets SteelBlue as its colour.
            Assert.Equal(System.Drawing.Color.SteelBlue.ToArgb(), layer.Color.ToArgb());
            Assert.All(doc.Objects, o => Assert.Equal(layer.Index, o.Attributes.LayerIndex));
        }

        [Fact]
        public void EmptyDataSetNameIsRefused()
        {
            AFUDModel model = Model("parcels.shp", AFUDFileType.SHP);
            model.Name = "";

            // A model with an empty name makes the import throw.
            Assert.Throws<AFUDException>(Importer(new RhinoDoc(), model).Import);
        }
    }
}
