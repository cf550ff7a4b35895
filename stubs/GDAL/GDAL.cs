/*
 * Stand-in for GDAL's C# bindings: OSGeo.GDAL and GdalConfiguration, only the members the project
 * calls, each a thin call into Debian's libgdal32 C API.
 */
namespace OSGeo.GDAL
{
    public class Driver
    {
        internal readonly IntPtr Handle;

        internal Driver(IntPtr handle)
        {
            Handle = handle;
        }
    }

    public static class Gdal
    {
        public static Driver GetDriverByName(string name)
        {
            IntPtr handle = Native.GDALGetDriverByName(name);
            return handle == IntPtr.Zero ? null : new Driver(handle);
        }
    }
}

/// <summary>
/// Registers GDAL's drivers, as the helper that ships with the bindings does.
/// </summary>
public static class GdalConfiguration
{
    public static void ConfigureGdal() => OSGeo.Native.GDALAllRegister();
}
