/*
 * Holds the import dialog's state and carries out its Cancel and Import commands. AddFiles lists
 * each file once by name, wrapping it in a tab page with its own view model. Models is filled
 * outside this class, and OnImport finds each ticked file's model by file name, so a model must
 * exist for every ticked file before Import runs, or First throws. OnImport fills each model's
 * name and layers, then sets DialogResult to Ok, or to Cancel after showing a library failure.
 */
using AntFarmIO.Types;
using AntFarmIO.UI.Types;
using AntFarmUD.Types;
using Eto.Drawing;
using Eto.Forms;
using static AntFarmUD.Kernel.Projections;

namespace AntFarmIO.UI.ViewModels
{
    /// <summary>
    /// The import dialog's state: its files, their models, the global settings and the dialog's
    /// commands. FileInfo is the file the host handed over.
    /// </summary>
    internal class FileImportViewModel : AFIFile
    {
        #region Fields
        private string folder;
        private bool useGlobalImportSettings;
        private bool mergeData;
        private bool mergeDataSetNameTextBoxEnabled;
        private string mergeDataSetName;
        private Color mergeDataSetColour = Colors.SteelBlue;
        private string globalTargetProjection;
        private AFUDGMLParser selectedGMLParser;
        #endregion

        #region Properties
        public FileType FileType { get; private set; }
        public DialogResult DialogResult { get; private set; }
        public List<AFIFileInfo> ImportFiles { get; } = new List<AFIFileInfo>();
        /// <summary>
        /// One model per ticked file, as TabLayout.Update keeps them.
        /// </summary>
        public List<AFUDModel> Models { get; } = new List<AFUDModel>();
        public IEnumerable<string> Projections { get; } = WellKnownProjections.Values;
        public string BrowseButtonText { get; } = "Browse";
        public string CancelButtonText { get; } = "Cancel";
        public string ImportButtonText { get; } = "Import";
        public string Folder
        {
            get => folder;
            private set => SetProperty(ref folder, value);
        }
        public bool UseGlobalImportSettings
        {
            get => useGlobalImportSettings;
            set
            {
                SetProperty(ref useGlobalImportSettings, value);
                // The enabled flag is recomputed after either of its two inputs changes. For
                // example, with global settings on and Merge Data off it is false, and ticking
                // Merge Data makes it true.
                MergeDataSetNameTextBoxEnabled = UseGlobalImportSettings && MergeData;
            }
        }
        public bool MergeData
        {
            get => mergeData;
            set
            {
                SetProperty(ref mergeData, value);
                MergeDataSetNameTextBoxEnabled = UseGlobalImportSettings && MergeData;
            }
        }
        /// <summary>
        /// The merge name counts only when global settings are on and Merge Data is ticked.
        /// </summary>
        public bool MergeDataSetNameTextBoxEnabled
        {
            get => mergeDataSetNameTextBoxEnabled;
            private set => SetProperty(ref mergeDataSetNameTextBoxEnabled, value);
        }
        public string MergeDataSetName
        {
            get => mergeDataSetName;
            set => SetProperty(ref mergeDataSetName, value);
        }
        public Color MergeDataSetColour
        {
            get => mergeDataSetColour;
            set => SetProperty(ref mergeDataSetColour, value);
        }
        public string GlobalTargetProjection
        {
            get => globalTargetProjection;
            set => SetProperty(ref globalTargetProjection, value);
        }
        public AFUDGMLParser SelectedGMLParser
        {
            get => selectedGMLParser;
            set => SetProperty(ref selectedGMLParser, value);
        }
        public Command BrowseButtonCommand { get; } = new Command();
        public Command CancelButtonCommand { get; } = new Command();
        public Command ImportButtonCommand { get; } = new Command();
        public Command UpdateTabControlCommand { get; } = new Command();
        #endregion

        #region Constructors
        /// <summary>
        /// The base gets FileState.None and the host's file. These handlers are attached before
        /// ImportDialog attaches its Close handlers, and event handlers run in the order they were
        /// added, so DialogResult is set before the dialog closes.
        /// </summary>
        internal FileImportViewModel(string fileName, FileType fileType) : base(FileState.None, new FileInfo(fileName))
        {
            FileType = fileType;
            CancelButtonCommand.Executed += OnCancel;
            ImportButtonCommand.Executed += OnImport;
            // The host's file is listed first, and Folder starts as its directory.
            AddFiles(new[] { fileName });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists each file not listed yet, to get its tab and model at the next TabLayout.Update;
        /// the folder becomes theirs.
        /// </summary>
        internal void AddFiles(IEnumerable<string> fileNames)
        {
            foreach (FileInfo fileInfo in fileNames.Select(f => new FileInfo(f)))
            {
                // Only the file name and extension are compared, with ordinal Equals. For example,
                // after "a\x.gml", "b\x.gml" is skipped, while "X.gml" is added.
                if (!ImportFiles.Any(i => i.ViewModel.FileInfo.Name.Equals(fileInfo.Name)))
                {
                    ImportFiles.Add(new AFIFileInfo(new AFIFileInfoViewModel(fileInfo, FileType)));
                }

                // Folder is set even for a skipped name, so it ends as the directory of the last
                // name given; Browse opens there.
                Folder = fileInfo.DirectoryName;
            }
        }

        private void OnCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Hands each file's settings to its model; with global settings on, the global target
        /// projection and parser stand in for each file's own, and only then does Merge Data count.
        /// </summary>
        private void OnImport(object sender, EventArgs e)
        {
            try
            {
                // Unticked files and their models are left untouched.
                foreach (AFIFileInfo file in ImportFiles.Where(f => f.ViewModel.Import))
                {
                    // This lookup runs outside the AFUDException catch, so a missing model escapes
                    // as an InvalidOperationException.
                    AFUDModel model = Models.First(m => m.FileInfo.Name.Equals(file.ViewModel.FileInfo.Name));
                    model.Name = file.ViewModel.DataSetName;
                    // GetLayers reuses the layers already read only when the projection is empty
                    // or equals the source's and the parser is the one shown; otherwise it reads
                    // the file again.
                    model.Layers = UseGlobalImportSettings
                        ? file.ViewModel.GetLayers(GlobalTargetProjection, SelectedGMLParser)
                        : file.ViewModel.GetLayers(file.ViewModel.TargetProjection, file.ViewModel.SelectedGMLParser);
                }

                // After this, MergeData is true only if both it and global settings were on; its
                // setter also refreshes the merge name's enabled flag.
                MergeData &= UseGlobalImportSettings;
                DialogResult = DialogResult.Ok;
            }
            catch (AFUDException exception)
            {
                new AFIException(exception).Display();
                // Models already filled for earlier files keep their new names and layers.
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion
    }
}
