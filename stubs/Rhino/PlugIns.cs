/*
 * Plain stand-in for the Rhino CAD host's plug-in side (Rhino.PlugIns, Rhino.FileIO, Rhino.UI):
 * only what the project calls. A plug-in registers itself when the host makes it; the host's Import
 * (RhinoDoc.Import) asks each import plug-in for its file types.
 */
using Eto.Forms;

namespace Rhino.PlugIns
{
    public abstract class PlugIn
    {
        /// <summary>
        /// Every plug-in the host has made, in load order.
        /// </summary>
        public static List<PlugIn> Loaded { get; } = new List<PlugIn>();

        protected PlugIn()
        {
            Loaded.Add(this);
        }
    }

    public abstract class FileImportPlugIn : PlugIn
    {
        protected internal abstract FileTypeList AddFileTypes(FileIO.FileReadOptions options);

        protected internal abstract bool ReadFile(string filename, int index, RhinoDoc doc, FileIO.FileReadOptions options);
    }

    public class FileTypeList
    {
        readonly List<string[]> extensions = new List<string[]>();

        /// <summary>
        /// Returns the index that ReadFile is given for a file of this type.
        /// </summary>
        public int AddFileType(string description, params string[] extensionList)
        {
            extensions.Add(extensionList);
            return extensions.Count - 1;
        }

        internal int IndexOf(string extension) => extensions.FindIndex(e => e.Any(x => x.Equals(extension.TrimStart('.'), StringComparison.OrdinalIgnoreCase)));
    }
}

namespace Rhino.FileIO
{
    public class FileReadOptions
    {
    }
}

namespace Rhino.UI
{
    public static class RhinoEtoApp
    {
        public static Window MainWindow => Application.Instance?.MainForm;
    }

    public static class Dialogs
    {
        public static void ShowMessage(string message, string title) => MessageBox.Show(message, title);
    }
}

namespace Rhino.UI.Controls
{
    using Eto.Drawing;

    /// <summary>
    /// A space between controls, filled with one colour.
    /// </summary>
    public class Divider : Panel
    {
        public Color Color
        {
            get => BackgroundColor;
            set => BackgroundColor = value;
        }
    }
}
