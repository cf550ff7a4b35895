using AntFarm.Kernel.Types.Colour;
using AntFarmIO.Types;
using AntFarmUD;
using AntFarmUD.Translation.ISO19136;
using AntFarmUD.Types;
using Eto.Drawing;

namespace AntFarmIO.UI.ViewModels
{
    /// <summary>
    /// A file's layers and the settings its tab page shows, as the import uses them.
    /// </summary>
    internal class FileInfoViewModel : AFIFile
    {
        #region Fields
        private string dataSetName;
        private Color dataSetColour = Colors.SteelBlue;
        private int numRecords;
        private string sourceProjection;
        private string targetProjection;
        private bool createLayer;
        private AFUDGMLParser selectedGMLParser;
        #endregion

        #region Properties
        public FileType FileType { get; private set; }
        /// <summary>
        /// The layers as last read, one table each.
        /// </summary>
        public AFUDLayer[] Data { get; private set; }
        public string DataSetName
        {
            get => dataSetName;
            set => SetProperty(ref dataSetName, value);
        }
        public Color DataSetColour
        {
            get => dataSetColour;
            set => SetProperty(ref dataSetColour, value);
        }
        public int NumRecords
        {
            get => numRecords;
            private set => SetProperty(ref numRecords, value);
        }
        public string SourceProjection
        {
            get => sourceProjection;
            private set => SetProperty(ref sourceProjection, value);
        }
        public string TargetProjection
        {
            get => targetProjection;
            set => SetProperty(ref targetProjection, value);
        }
        public bool CreateLayer
        {
            get => createLayer;
            set => SetProperty(ref createLayer, value);
        }
        public AFUDGMLParser SelectedGMLParser
        {
            get => selectedGMLParser;
            set => SetProperty(ref selectedGMLParser, value);
        }
        #endregion

        #region Constructors
        internal FileInfoViewModel(FileInfo fileInfo, FileType fileType) : base(FileState.None, fileInfo)
        {
            FileType = fileType;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the file's layers with the selected parser, as they are shown.
        /// </summary>
        internal void Update()
        {
            Data = Read(string.Empty, SelectedGMLParser);
            NumRecords = Data.Sum(l => l.Data.Rows.Count);
            SourceProjection = Data.Select(l => l.SourceProjection).FirstOrDefault();
        }

        /// <summary>
        /// The layers as they are imported, with this file's colour and Create Layer: the file is
        /// read again when the target projection differs from the source's or the parser from the
        /// one shown.
        /// </summary>
        internal AFUDLayer[] GetLayers(string targetProjection, AFUDGMLParser parser)
        {
            AFUDLayer[] layers = (string.IsNullOrEmpty(targetProjection) || targetProjection == SourceProjection) && parser == SelectedGMLParser
                ? Data
                : Read(targetProjection, parser);
            foreach (AFUDLayer layer in layers)
            {
                layer.Colour = new AFColour(DataSetColour);
                layer.CreateRhinoLayer = CreateLayer;
            }

            return layers;
        }

        /// <summary>
        /// GML files go to the project's own reader when its parser is chosen; XML files, like
        /// GML, go to GDAL's GML driver.
        /// </summary>
        private AFUDLayer[] Read(string targetProjection, AFUDGMLParser parser)
        {
            if (FileType == FileType.GML && parser == AFUDGMLParser.ISO19136)
            {
                return GMLParser.GetLayers(FileInfo.FullName, targetProjection);
            }

            AFUDFileType fileType = FileType switch
            {
                FileType.GML or FileType.XML => AFUDFileType.GML,
                FileType.SHP => AFUDFileType.SHP,
                FileType.OSM => AFUDFileType.OSM,
                _ => AFUDFileType.GeoJSon
            };
            return AFGDAL.GetLayers(FileInfo.FullName, fileType, targetProjection);
        }
        #endregion
    }
}
