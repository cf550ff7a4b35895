using AntFarmIO.Types;

namespace AntFarmIO.UI.ViewModels
{
    /// <summary>
    /// A file of the dialog's list: whether it is imported, and what the tabs must do about it.
    /// </summary>
    internal class AFIFileInfoViewModel : FileInfoViewModel
    {
        #region Fields
        private bool import;
        #endregion

        #region Properties
        /// <summary>
        /// Add: the file is read again and gets its tab and model; Remove: it loses them.
        /// </summary>
        public AFIStatus Status { get; set; }
        public bool Import
        {
            get => import;
            set
            {
                if (SetProperty(ref import, value))
                {
                    Status = value ? AFIStatus.Add : AFIStatus.Remove;
                }
            }
        }
        #endregion

        #region Constructors
        internal AFIFileInfoViewModel(FileInfo fileInfo, FileType fileType) : base(fileInfo, fileType)
        {
            Import = true;
        }
        #endregion
    }
}
