/*
 * The role a solid plays; None is the default value.
 */
namespace AntFarmUD.Types.GML
{
    internal enum gml_SolidType
    {
        None,
        Exterior
    }
}
