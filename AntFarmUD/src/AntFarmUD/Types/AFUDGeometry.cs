namespace AntFarmUD.Types
{
    using OSGeo.OGR;

    /// <summary>
    /// A feature's geometry as Rhino values, tagged with the OGR type it was read as.
    /// </summary>
    public class AFUDGeometry
    {
        public wkbGeometryType Type { get; private set; }
        public object Geometry { get; private set; }

        public AFUDGeometry(wkbGeometryType type, object geometry)
        {
            Type = type;
            Geometry = geometry;
        }
    }
}
