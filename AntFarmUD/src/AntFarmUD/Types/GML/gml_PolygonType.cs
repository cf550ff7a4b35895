/*
 * The role a polygon plays; None is the default value.
 */
namespace AntFarmUD.Types.GML
{
    internal enum gml_PolygonType
    {
        None,
        Exterior
    }
}
