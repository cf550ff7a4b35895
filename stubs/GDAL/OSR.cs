/*
 * Stand-in for GDAL's C# bindings: OSGeo.OSR, only the members the project calls, each a thin call
 * into Debian's libgdal32 C API. A transformation that can't be made or a point that can't be
 * transformed throws ApplicationException.
 */
namespace OSGeo.OSR
{
    public class SpatialReference
    {
        internal readonly IntPtr Handle;
        readonly bool owned;

        public SpatialReference(string wkt) : this(Native.OSRNewSpatialReference(wkt), true)
        {
        }

        internal SpatialReference(IntPtr handle, bool owned)
        {
            Handle = handle;
            this.owned = owned;
        }

        ~SpatialReference()
        {
            if (owned)
            {
                Native.OSRRelease(Handle);
            }
        }

        public int SetProjection(string name) => Native.OSRSetProjection(Handle, name);

        public int SetFromUserInput(string name) => Native.OSRSetFromUserInput(Handle, name);

        public string GetAttrValue(string name, int child) => Native.Text(Native.OSRGetAttrValue(Handle, name, child));
    }

    public class CoordinateTransformation
    {
        internal readonly IntPtr Handle;

        public CoordinateTransformation(SpatialReference src, SpatialReference dst)
        {
            Handle = Native.OCTNewCoordinateTransformation(src.Handle, dst.Handle);
            if (Handle == IntPtr.Zero)
            {
                throw new ApplicationException(Native.LastError());
            }
        }

        ~CoordinateTransformation()
        {
            Native.OCTDestroyCoordinateTransformation(Handle);
        }

        /// <summary>
        /// Transforms the x, y and z in place.
        /// </summary>
        public void TransformPoint(double[] inout)
        {
            double z = inout.Length > 2 ? inout[2] : 0;
            if (Native.OCTTransform(Handle, 1, ref inout[0], ref inout[1], ref z) == 0)
            {
                throw new ApplicationException(Native.LastError());
            }

            if (inout.Length > 2)
            {
                inout[2] = z;
            }
        }
    }
}
