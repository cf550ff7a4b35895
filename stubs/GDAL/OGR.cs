/*
 * Stand-in for GDAL's C# bindings: OSGeo.OGR, only the members the project calls, each a thin call
 * into Debian's libgdal32 C API. Enum values are GDAL's C values.
 */
using System.Runtime.InteropServices;

namespace OSGeo.OGR
{
    public static class Ogr
    {
        public static Driver GetDriverByName(string name)
        {
            IntPtr handle = Native.OGRGetDriverByName(name);
            return handle == IntPtr.Zero ? null : new Driver(handle);
        }
    }

    public class Driver
    {
        readonly IntPtr handle;

        internal Driver(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Null when the driver can't open the file.
        /// </summary>
        public DataSource Open(string utf8_path, int update)
        {
            IntPtr dataSource = Native.OGR_Dr_Open(handle, utf8_path, update);
            return dataSource == IntPtr.Zero ? null : new DataSource(dataSource);
        }
    }

    public class DataSource : IDisposable
    {
        IntPtr handle;

        internal DataSource(IntPtr handle)
        {
            this.handle = handle;
        }

        ~DataSource()
        {
            Dispose();
        }

        public int GetLayerCount() => Native.OGR_DS_GetLayerCount(handle);

        public Layer GetLayerByIndex(int i)
        {
            IntPtr layer = Native.OGR_DS_GetLayer(handle, i);
            return layer == IntPtr.Zero ? null : new Layer(layer, this);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                Native.OGR_DS_Destroy(handle);
                handle = IntPtr.Zero;
            }

            GC.SuppressFinalize(this);
        }
    }

    public class Layer
    {
        readonly IntPtr handle;
        // A layer lives as long as its data source, so it keeps the data source alive.
        readonly DataSource dataSource;

        internal Layer(IntPtr handle, DataSource dataSource)
        {
            this.handle = handle;
            this.dataSource = dataSource;
        }

        public FeatureDefn GetLayerDefn() => new FeatureDefn(Native.OGR_L_GetLayerDefn(handle));

        public int GetExtent(Envelope extent, int force)
        {
            int error = Native.OGR_L_GetExtent(handle, out Native.OGREnvelope envelope, force);
            extent.MinX = envelope.MinX;
            extent.MaxX = envelope.MaxX;
            extent.MinY = envelope.MinY;
            extent.MaxY = envelope.MaxY;
            return error;
        }

        public OSR.SpatialReference GetSpatialRef()
        {
            IntPtr srs = Native.OGR_L_GetSpatialRef(handle);
            return srs == IntPtr.Zero ? null : new OSR.SpatialReference(srs, false);
        }

        public Feature GetNextFeature()
        {
            IntPtr feature = Native.OGR_L_GetNextFeature(handle);
            return feature == IntPtr.Zero ? null : new Feature(feature);
        }

        public void ResetReading() => Native.OGR_L_ResetReading(handle);
    }

    public class FeatureDefn
    {
        readonly IntPtr handle;

        internal FeatureDefn(IntPtr handle)
        {
            this.handle = handle;
        }

        public string GetName() => Native.Text(Native.OGR_FD_GetName(handle));

        public int GetFieldCount() => Native.OGR_FD_GetFieldCount(handle);

        public FieldDefn GetFieldDefn(int i) => new FieldDefn(Native.OGR_FD_GetFieldDefn(handle, i));
    }

    public class FieldDefn
    {
        readonly IntPtr handle;

        internal FieldDefn(IntPtr handle)
        {
            this.handle = handle;
        }

        public string GetNameRef() => Native.Text(Native.OGR_Fld_GetNameRef(handle));

        public FieldType GetFieldType() => (FieldType)Native.OGR_Fld_GetType(handle);
    }

    /// <summary>
    /// The handle is freed only by Dispose; GDAL's bindings also free a feature from a finalizer.
    /// </summary>
    public class Feature : IDisposable
    {
        IntPtr handle;

        internal Feature(IntPtr handle)
        {
            this.handle = handle;
        }

        public int GetFieldCount() => Native.OGR_F_GetFieldCount(handle);

        public int GetFieldAsInteger(int id) => Native.OGR_F_GetFieldAsInteger(handle, id);

        public long GetFieldAsInteger64(int id) => Native.OGR_F_GetFieldAsInteger64(handle, id);

        public int[] GetFieldAsIntegerList(int id, out int count) => CopyList<int>(Native.OGR_F_GetFieldAsIntegerList(handle, id, out count), count, Marshal.Copy);

        public long[] GetFieldAsInteger64List(int id, out int count) => CopyList<long>(Native.OGR_F_GetFieldAsInteger64List(handle, id, out count), count, Marshal.Copy);

        public double GetFieldAsDouble(int id) => Native.OGR_F_GetFieldAsDouble(handle, id);

        public double[] GetFieldAsDoubleList(int id, out int count) => CopyList<double>(Native.OGR_F_GetFieldAsDoubleList(handle, id, out count), count, Marshal.Copy);

        /// <summary>
        /// Copies a list GDAL keeps (count values at the pointer) into an array.
        /// </summary>
        static T[] CopyList<T>(IntPtr values, int count, Action<IntPtr, T[], int, int> copy)
        {
            T[] list = new T[count];
            if (count > 0)
            {
                copy(values, list, 0, count);
            }

            return list;
        }

        public string GetFieldAsString(int id) => Native.Text(Native.OGR_F_GetFieldAsString(handle, id));

        public string[] GetFieldAsStringList(int id)
        {
            IntPtr values = Native.OGR_F_GetFieldAsStringList(handle, id);
            List<string> list = new List<string>();
            for (int i = 0; values != IntPtr.Zero && Marshal.ReadIntPtr(values, i * IntPtr.Size) != IntPtr.Zero; i++)
            {
                list.Add(Native.Text(Marshal.ReadIntPtr(values, i * IntPtr.Size)));
            }

            return list.ToArray();
        }

        public void GetFieldAsDateTime(int id, out int pnYear, out int pnMonth, out int pnDay, out int pnHour, out int pnMinute, out float pfSecond, out int pnTZFlag)
        {
            Native.OGR_F_GetFieldAsDateTimeEx(handle, id, out pnYear, out pnMonth, out pnDay, out pnHour, out pnMinute, out pfSecond, out pnTZFlag);
        }

        /// <summary>
        /// The geometry belongs to the feature and is valid until the feature is disposed.
        /// </summary>
        public Geometry GetGeometryRef()
        {
            IntPtr geometry = Native.OGR_F_GetGeometryRef(handle);
            return geometry == IntPtr.Zero ? null : new Geometry(geometry);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                Native.OGR_F_Destroy(handle);
                handle = IntPtr.Zero;
            }
        }
    }

    public class Geometry
    {
        readonly IntPtr handle;

        internal Geometry(IntPtr handle)
        {
            this.handle = handle;
        }

        /// <summary>
        /// Returns GDAL's error code, 0 on success.
        /// </summary>
        public int Transform(OSR.CoordinateTransformation trans) => Native.OGR_G_Transform(handle, trans.Handle);

        public wkbGeometryType GetGeometryType() => (wkbGeometryType)Native.OGR_G_GetGeometryType(handle);

        public int GetGeometryCount() => Native.OGR_G_GetGeometryCount(handle);

        public Geometry GetGeometryRef(int geom)
        {
            IntPtr geometry = Native.OGR_G_GetGeometryRef(handle, geom);
            return geometry == IntPtr.Zero ? null : new Geometry(geometry);
        }

        public int GetPointCount() => Native.OGR_G_GetPointCount(handle);

        public int CoordinateDimension() => Native.OGR_G_CoordinateDimension(handle);

        public double GetX(int point) => Native.OGR_G_GetX(handle, point);

        public double GetY(int point) => Native.OGR_G_GetY(handle, point);

        public double GetZ(int point) => Native.OGR_G_GetZ(handle, point);

        /// <summary>
        /// Fills the array with the point's x, y and z, as far as it reaches.
        /// </summary>
        public void GetPoint(int iPoint, double[] argout)
        {
            Native.OGR_G_GetPoint(handle, iPoint, out double x, out double y, out double z);
            double[] values = { x, y, z };
            Array.Copy(values, argout, Math.Min(argout.Length, values.Length));
        }
    }

    public class Envelope
    {
        public double MinX { get; set; }
        public double MaxX { get; set; }
        public double MinY { get; set; }
        public double MaxY { get; set; }
    }

    public enum FieldType
    {
        OFTInteger = 0,
        OFTIntegerList = 1,
        OFTReal = 2,
        OFTRealList = 3,
        OFTString = 4,
        OFTStringList = 5,
        OFTWideString = 6,
        OFTWideStringList = 7,
        OFTBinary = 8,
        OFTDate = 9,
        OFTTime = 10,
        OFTDateTime = 11,
        OFTInteger64 = 12,
        OFTInteger64List = 13,
    }

    public enum wkbGeometryType
    {
        wkbUnknown = 0,
        wkbPoint = 1,
        wkbLineString = 2,
        wkbPolygon = 3,
        wkbMultiPoint = 4,
        wkbMultiLineString = 5,
        wkbMultiPolygon = 6,
        wkbGeometryCollection = 7,
        wkbCircularString = 8,
        wkbCompoundCurve = 9,
        wkbCurvePolygon = 10,
        wkbMultiCurve = 11,
        wkbMultiSurface = 12,
        wkbCurve = 13,
        wkbSurface = 14,
        wkbPolyhedralSurface = 15,
        wkbTIN = 16,
        wkbTriangle = 17,
        wkbNone = 100,
        wkbLinearRing = 101,
        wkbCircularStringZ = 1008,
        wkbCompoundCurveZ = 1009,
        wkbCurvePolygonZ = 1010,
        wkbMultiCurveZ = 1011,
        wkbMultiSurfaceZ = 1012,
        wkbCurveZ = 1013,
        wkbSurfaceZ = 1014,
        wkbPolyhedralSurfaceZ = 1015,
        wkbTINZ = 1016,
        wkbTriangleZ = 1017,
        wkbPointM = 2001,
        wkbLineStringM = 2002,
        wkbPolygonM = 2003,
        wkbMultiPointM = 2004,
        wkbMultiLineStringM = 2005,
        wkbMultiPolygonM = 2006,
        wkbGeometryCollectionM = 2007,
        wkbCircularStringM = 2008,
        wkbCompoundCurveM = 2009,
        wkbCurvePolygonM = 2010,
        wkbMultiCurveM = 2011,
        wkbMultiSurfaceM = 2012,
        wkbCurveM = 2013,
        wkbSurfaceM = 2014,
        wkbPolyhedralSurfaceM = 2015,
        wkbTINM = 2016,
        wkbTriangleM = 2017,
        wkbPointZM = 3001,
        wkbLineStringZM = 3002,
        wkbPolygonZM = 3003,
        wkbMultiPointZM = 3004,
        wkbMultiLineStringZM = 3005,
        wkbMultiPolygonZM = 3006,
        wkbGeometryCollectionZM = 3007,
        wkbCircularStringZM = 3008,
        wkbCompoundCurveZM = 3009,
        wkbCurvePolygonZM = 3010,
        wkbMultiCurveZM = 3011,
        wkbMultiSurfaceZM = 3012,
        wkbCurveZM = 3013,
        wkbSurfaceZM = 3014,
        wkbPolyhedralSurfaceZM = 3015,
        wkbTINZM = 3016,
        wkbTriangleZM = 3017,
        wkbPoint25D = unchecked((int)0x80000001),
        wkbLineString25D = unchecked((int)0x80000002),
        wkbPolygon25D = unchecked((int)0x80000003),
        wkbMultiPoint25D = unchecked((int)0x80000004),
        wkbMultiLineString25D = unchecked((int)0x80000005),
        wkbMultiPolygon25D = unchecked((int)0x80000006),
        wkbGeometryCollection25D = unchecked((int)0x80000007),
    }
}
