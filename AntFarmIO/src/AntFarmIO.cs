using AntFarmIO.IO;
using AntFarmIO.Types;
using Rhino;
using Rhino.FileIO;
using Rhino.PlugIns;

namespace AntFarmIO
{
    /// <summary>
    /// The file-import plug-in the host loads: its Import offers these file types and hands the
    /// chosen file to Import.File.
    /// </summary>
    public class AntFarmIO : FileImportPlugIn
    {
        #region Fields
        /// <summary>
        /// The file type of each entry AddFileTypes lists, by index.
        /// </summary>
        private static readonly FileType[] fileTypes = { FileType.GEOJSON, FileType.GML, FileType.SHP, FileType.OSM, FileType.XML };
        #endregion

        #region Properties
        public static AntFarmIO Instance { get; private set; }
        /// <summary>
        /// Identifies the plug-in in every AntFarm API call.
        /// </summary>
        public Guid APIId { get; } = new Guid("3f1c2b9e-7a4d-4e0b-9c6a-5d8e2f4a1b37");
        #endregion

        #region Constructors
        public AntFarmIO()
        {
            Instance = this;
        }
        #endregion

        #region Methods
        protected override FileTypeList AddFileTypes(FileReadOptions options)
        {
            FileTypeList fileTypeList = new FileTypeList();
            fileTypeList.AddFileType("GeoJSON (*.geojson)", "geojson");
            fileTypeList.AddFileType("GML (*.gml)", "gml");
            fileTypeList.AddFileType("ESRI Shapefile (*.shp)", "shp");
            fileTypeList.AddFileType("OpenStreetMap (*.osm)", "osm");
            fileTypeList.AddFileType("XML (*.xml)", "xml");
            return fileTypeList;
        }

        protected override bool ReadFile(string filename, int index, RhinoDoc doc, FileReadOptions options)
        {
            try
            {
                Import.File(doc, filename, fileTypes[index]);
                return true;
            }
            catch (AFIException exception)
            {
                exception.Display();
                return false;
            }
        }
        #endregion
    }
}
