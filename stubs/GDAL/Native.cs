/*
 * Stand-in for GDAL's C# bindings (OSGeo.GDAL, OSGeo.OGR, OSGeo.OSR and GdalConfiguration), which are
 * not served on NuGet. Only the members the project calls are here, each a thin call into Debian's
 * libgdal32 C API. This file holds the native entry points.
 */
using System.Runtime.InteropServices;

namespace OSGeo
{
    internal static class Native
    {
        /// <summary>
        /// Calls go straight to GDAL's C API in the shared library libgdal.so.32, so they load only
        /// where that file is installed; GDAL's own C# bindings instead call through their SWIG
        /// wrapper libraries.
        /// </summary>
        const string Lib = "libgdal.so.32";

        [DllImport(Lib)] internal static extern void GDALAllRegister();
        [DllImport(Lib)] internal static extern IntPtr CPLGetLastErrorMsg();
        [DllImport(Lib)] internal static extern IntPtr GDALGetDriverByName(string name);

        [DllImport(Lib)] internal static extern IntPtr OGRGetDriverByName(string name);
        [DllImport(Lib)] internal static extern IntPtr OGR_Dr_Open(IntPtr driver, string name, int update);
        [DllImport(Lib)] internal static extern void OGR_DS_Destroy(IntPtr dataSource);
        [DllImport(Lib)] internal static extern int OGR_DS_GetLayerCount(IntPtr dataSource);
        [DllImport(Lib)] internal static extern IntPtr OGR_DS_GetLayer(IntPtr dataSource, int index);

        [DllImport(Lib)] internal static extern IntPtr OGR_L_GetLayerDefn(IntPtr layer);
        [DllImport(Lib)] internal static extern int OGR_L_GetExtent(IntPtr layer, out OGREnvelope envelope, int force);
        [DllImport(Lib)] internal static extern IntPtr OGR_L_GetSpatialRef(IntPtr layer);
        [DllImport(Lib)] internal static extern IntPtr OGR_L_GetNextFeature(IntPtr layer);
        [DllImport(Lib)] internal static extern void OGR_L_ResetReading(IntPtr layer);

        [DllImport(Lib)] internal static extern IntPtr OGR_FD_GetName(IntPtr defn);
        [DllImport(Lib)] internal static extern int OGR_FD_GetFieldCount(IntPtr defn);
        [DllImport(Lib)] internal static extern IntPtr OGR_FD_GetFieldDefn(IntPtr defn, int index);
        [DllImport(Lib)] internal static extern IntPtr OGR_Fld_GetNameRef(IntPtr field);
        [DllImport(Lib)] internal static extern int OGR_Fld_GetType(IntPtr field);

        [DllImport(Lib)] internal static extern void OGR_F_Destroy(IntPtr feature);
        [DllImport(Lib)] internal static extern int OGR_F_GetFieldCount(IntPtr feature);
        [DllImport(Lib)] internal static extern int OGR_F_GetFieldAsInteger(IntPtr feature, int index);
        [DllImport(Lib)] internal static extern long OGR_F_GetFieldAsInteger64(IntPtr feature, int index);
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetFieldAsIntegerList(IntPtr feature, int index, out int count);
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetFieldAsInteger64List(IntPtr feature, int index, out int count);
        [DllImport(Lib)] internal static extern double OGR_F_GetFieldAsDouble(IntPtr feature, int index);
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetFieldAsDoubleList(IntPtr feature, int index, out int count);
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetFieldAsString(IntPtr feature, int index);
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetFieldAsStringList(IntPtr feature, int index);
        [DllImport(Lib)] internal static extern int OGR_F_GetFieldAsDateTimeEx(IntPtr feature, int index, out int year, out int month, out int day, out int hour, out int minute, out float second, out int timeZone);
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetGeometryRef(IntPtr feature);

        [DllImport(Lib)] internal static extern int OGR_G_Transform(IntPtr geometry, IntPtr transformation);
        [DllImport(Lib)] internal static extern int OGR_G_GetGeometryType(IntPtr geometry);
        [DllImport(Lib)] internal static extern int OGR_G_GetGeometryCount(IntPtr geometry);
        [DllImport(Lib)] internal static extern IntPtr OGR_G_GetGeometryRef(IntPtr geometry, int index);
        [DllImport(Lib)] internal static extern int OGR_G_GetPointCount(IntPtr geometry);
        [DllImport(Lib)] internal static extern int OGR_G_CoordinateDimension(IntPtr geometry);
        [DllImport(Lib)] internal static extern double OGR_G_GetX(IntPtr geometry, int index);
        [DllImport(Lib)] internal static extern double OGR_G_GetY(IntPtr geometry, int index);
        [DllImport(Lib)] internal static extern double OGR_G_GetZ(IntPtr geometry, int index);
        [DllImport(Lib)] internal static extern void OGR_G_GetPoint(IntPtr geometry, int index, out double x, out double y, out double z);

        [DllImport(Lib)] internal static extern IntPtr OSRNewSpatialReference(string wkt);
        [DllImport(Lib)] internal static extern void OSRRelease(IntPtr srs);
        [DllImport(Lib)] internal static extern int OSRSetProjection(IntPtr srs, string projection);
        [DllImport(Lib)] internal static extern int OSRSetFromUserInput(IntPtr srs, string definition);
        [DllImport(Lib)] internal static extern IntPtr OSRGetAttrValue(IntPtr srs, string name, int child);
        [DllImport(Lib)] internal static extern IntPtr OCTNewCoordinateTransformation(IntPtr source, IntPtr target);
        [DllImport(Lib)] internal static extern void OCTDestroyCoordinateTransformation(IntPtr transformation);
        [DllImport(Lib)] internal static extern int OCTTransform(IntPtr transformation, int count, ref double x, ref double y, ref double z);

        [StructLayout(LayoutKind.Sequential)]
        internal struct OGREnvelope
        {
            internal double MinX, MaxX, MinY, MaxY;
        }

        internal static string Text(IntPtr value) => Marshal.PtrToStringUTF8(value);

        internal static string LastError() => Text(CPLGetLastErrorMsg());
    }
}
