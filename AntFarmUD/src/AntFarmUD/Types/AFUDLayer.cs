namespace AntFarmUD.Types
{
    using System.Collections.Generic;
    using System.Data;
    using AntFarm.Kernel.Types.Colour;
    using Eto.Drawing;
    using OSGeo.OGR;
    using OSGeo.OSR;

    /// <summary>
    /// One layer of a file: its attribute table, one geometry per row, and how it is imported.
    /// </summary>
    public class AFUDLayer
    {
        #region Properties

        public string Name { get; set; }
        public Envelope Extension { get; set; }
        public SpatialReference SourceSpatialReference { get; set; }
        public SpatialReference TargetSpatialReference { get; set; }
        /// <summary>
        /// The PROJECTION name of the source spatial reference, as Projections lists them.
        /// </summary>
        public string SourceProjection => SourceSpatialReference?.GetAttrValue("PROJECTION", 0);
        public string TargetProjection => TargetSpatialReference?.GetAttrValue("PROJECTION", 0);
        /// <summary>
        /// Column name to whether the column is imported.
        /// </summary>
        public Dictionary<string, bool> ImportColumnDict { get; set; }
        public DataTable Data { get; set; }
        public AFUDGeometry[] Geometries { get; set; }
        public AFColour Colour { get; set; } = new AFColour(Colors.SteelBlue);
        public bool CreateRhinoLayer { get; set; }

        #endregion

        public AFUDLayer(string modelName)
        {
            Name = modelName;
        }
    }
}
