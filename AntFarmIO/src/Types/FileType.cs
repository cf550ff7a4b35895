/*
 * Import file formats; Import.File passes one to the dialog.
 */
using AntFarm.API;
using AntFarmUD.Types;

namespace AntFarmIO.Types
{
    internal enum FileType
    {
        NONE,
        GEOJSON,
        GEOTIFF,
        GML,
        SHP,
        OSM,
        XML
    }
}
