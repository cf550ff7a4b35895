/*
 * Checks the project's own CityGML reader (GMLParser) and the import that follows it. A copy of
 * city.gml is read into one AFUDLayer, whose table, flags and geometries are inspected. The same
 * layers are then handed to AFUDIO, which writes grouped Breps into a RhinoDoc and one data set
 * into the static AntFarmAPI list. The second argument of GetLayers is a target projection, with
 * "" meaning none. Further tests cover reprojection per object, a file without bounds and input
 * that is not XML.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using AntFarm.API;
using AntFarmUD.Kernel;
using AntFarmUD.Translation.ISO19136;
using AntFarmUD.Types;
using OSGeo.OGR;
using Rhino;
using Rhino.Geometry;
using Xunit;

namespace AntFarm.Tests
{
    /// <summary>
    /// CityGML through the project's own reader (parser choice ISO19136).
    /// </summary>
    public class CityGmlTests
    {
        /// <summary>
        /// Read where the decimal separator is a comma, as GML's numbers are read everywhere.
        /// </summary>
        [Fact]
        public void ReaderGivesARowPerCityObject()
        {
            // The culture is restored in finally so that a failed read does not leave later tests
            // running under de-DE.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            AFUDLayer layer;
            try
            {
                // With a comma as decimal separator, only a culture-independent number parse
                // yields values such as 1000.5 and 500100.5 below.
                layer = Assert.Single(GMLParser.GetLayers(Data.Copy("city.gml"), ""));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            System.Data.DataTable table = layer.Data;

            Assert.Equal("Town", layer.Name);
            Assert.Equal("Transverse_Mercator", layer.SourceProjection);
            Assert.Equal(500100.5, layer.Extension.MaxX);
            // One row per city object, in file order.
            Assert.Equal(new object[] { "B1", "B2", "R1", "T1", "S1" }, table.Rows.Cast<System.Data.DataRow>().Select(r => r["GMLID"]));
            // By default every column is flagged for import.
            Assert.All(table.Columns.Cast<System.Data.DataColumn>(), c => Assert.True(layer.ImportColumnDict[c.ColumnName]));
            System.Data.DataRow building = table.Rows[0];
            Assert.Equal("Office", building["Use"]);
            Assert.Equal(1000.5, building["Volume"]);
            Assert.Equal("gabled roof", building["RoofType"]);
            Assert.Equal(10.5, building["MeasuredHeight"]);
            Assert.Equal(3, building["StoreysAboveGround"]);
            Assert.Equal(new object[] { "Germany", "Musterstadt", "12345", "Hauptstrasse", "7" },
                new[] { "Country", "Town", "PostalCodeNumber", "Street", "Number" }.Select(c => building[c]));
            Assert.Equal("1000", table.Rows[2]["TranFunction"]);
            Assert.Equal("gravel", table.Rows[3]["TranSurfaceMaterial"]);

            Assert.Equal(wkbGeometryType.wkbMultiPolygon25D, layer.Geometries[0].Type);
            // Geometry of the third object is an object[] whose first element is a Polyline[]; its
            // first Polyline is the ring checked here.
            Polyline road = ((Polyline[])((object[])layer.Geometries[2].Geometry)[0])[0];
            Assert.Equal(new Point3d(500030, 5500100, 0), road[2]);
            Assert.Equal(500020.5, road[3].X);
            // The fifth object has no geometry, so its entry is null instead of absent, and
            // Geometries stays aligned with the rows.
            Assert.Null(layer.Geometries[4]);
        }

        [Fact]
        public void ImportGroupsEachBuildingsSurfaces()
        {
            string path = Data.Copy("city.gml");
            RhinoDoc doc = new RhinoDoc();
            // AntFarmAPI.DataSets is static and grows across tests, so only entries after this
            // count belong to this test.
            int before = AntFarmAPI.DataSets.Count;

            new AFUDIO { Doc = doc, Models = new List<AFUDModel> { new AFUDModel(new FileInfo(path), GMLParser.GetLayers(path, "")) } }.Import();

            APIDataSet dataSet = Assert.Single(AntFarmAPI.DataSets.Skip(before));
            Assert.Equal("city", dataSet.Name);
            // One group per object that has geometry: 5 + 2 + 1 + 1 = 9 Breps, and S1 gets no
            // group.
            Assert.Equal(new[] { 5, 2, 1, 1 }, doc.Groups.Select(g => g.ObjectIds.Count));
            Assert.All(doc.Objects, o => Assert.IsType<Brep>(o.Geometry));
            Assert.Equal(9, doc.Objects.Count);
            // Records are keyed by group id, one per group, instead of per Brep.
            Assert.Equal(doc.Groups.Select(g => g.Id), dataSet.Records.Keys);
            Assert.Equal("B1", dataSet.Records[doc.Groups[0].Id].Values.First().Value);
        }

        [Fact]
        public void ReprojectsObjectsWithTheirOwnSpatialReference()
        {
            AFUDLayer layer = GMLParser.GetLayers(Data.Copy("city.gml"), "Mercator")[0];

            Polyline wall = ((Polyline[])((object[])layer.Geometries[0].Geometry)[1])[0];
            // Precision 0 compares whole numbers: the building's wall, which has its own spatial
            // reference, is moved by the Mercator target.
            Assert.NotEqual(500000, wall[0].X, 0);
            Polyline road = ((Polyline[])((object[])layer.Geometries[2].Geometry)[0])[0];
            // The road keeps its source coordinate.
            Assert.Equal(500020.5, road[0].X);
        }

        [Fact]
        public void ModelWithoutBoundsIsRead()
        {
            string path = Data.Copy("city.gml");
            // The non-greedy pattern with Singleline spans lines but stops at the first closing
            // tag, and count 1 removes only the first boundedBy.
            File.WriteAllText(path, new Regex("<gml:boundedBy>.*?</gml:boundedBy>", RegexOptions.Singleline).Replace(File.ReadAllText(path), "", 1));

            Assert.Equal(5, Assert.Single(GMLParser.GetLayers(path, "")).Data.Rows.Count);
        }

        [Fact]
        public void FileThatIsNotXmlFails()
        {
            // A GeoJSON file gives an AFUDException, not an XML parser exception.
            Assert.Throws<AFUDException>(() => GMLParser.GetLayers(Data.Copy("places.geojson"), ""));
        }
    }
}
