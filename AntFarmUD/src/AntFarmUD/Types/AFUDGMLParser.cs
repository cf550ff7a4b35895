namespace AntFarmUD.Types
{
    /// <summary>
    /// The reader of a GML file: GDAL's GML driver, or the project's own CityGML reader.
    /// </summary>
    public enum AFUDGMLParser
    {
        GDAL,
        ISO19136
    }
}
