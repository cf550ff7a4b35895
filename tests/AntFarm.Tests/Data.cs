using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AntFarm.Tests
{
    /// <summary>
    /// The test files, copied to a folder of their own for each test, since GDAL writes beside them.
    /// </summary>
    internal static class Data
    {
        static readonly string Source = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "data");

        /// <summary>
        /// Copies the file and those beside it with the same name (a shapefile's parts).
        /// </summary>
        internal static string Copy(string fileName)
        {
            string folder = Directory.CreateTempSubdirectory("antfarm").FullName;
            foreach (string file in Directory.GetFiles(Source, Path.GetFileNameWithoutExtension(fileName) + ".*"))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }

            return Path.Combine(folder, fileName);
        }
    }
}
