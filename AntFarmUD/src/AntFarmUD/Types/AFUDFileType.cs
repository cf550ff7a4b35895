namespace AntFarmUD.Types
{
    /// <summary>
    /// The file formats AFGDAL picks a driver for.
    /// </summary>
    public enum AFUDFileType
    {
        SHP,
        GeoJSon,
        ESRIJson,
        GML,
        OSM,
        GeoTiff
    }
}
