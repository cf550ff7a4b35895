namespace AntFarmUD.Types
{
    using System.IO;

    /// <summary>
    /// A file's layers as they are imported; its Name names the data set(s).
    /// </summary>
    public class AFUDModel
    {
        #region Properties

        public string Name { get; set; }
        public FileInfo FileInfo { get; private set; }
        public AFUDLayer[] Layers { get; set; }
        /// <summary>
        /// Puts each layer's objects on a document layer of the layer's name.
        /// </summary>
        public bool MergeLayer { get; set; }

        #endregion

        public AFUDModel(FileInfo fileInfo, AFUDLayer[] layers)
        {
            FileInfo = fileInfo;
            Layers = layers;
            Name = Path.GetFileNameWithoutExtension(fileInfo.Name);
        }
    }
}
