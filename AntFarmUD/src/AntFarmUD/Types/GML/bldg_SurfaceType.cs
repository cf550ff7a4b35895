/*
 * Boundary surface kinds of a building; None is the default value.
 */
namespace AntFarmUD.Types.GML
{
    internal enum bldg_SurfaceType
    {
        None,
        WallSurface,
        RoofSurface,
        GroundSurface,
        ClosureSurface
    }
}
