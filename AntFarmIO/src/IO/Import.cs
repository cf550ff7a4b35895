/*
 * Runs one file import in Rhino. A modal import dialog collects the models and merge options, and
 * on Ok those settings are copied into an AFUDIO object whose Import call does the work. The
 * dialog's view model is the only channel between the two steps, and it is read only after
 * ShowModal returns. AFUDException from either step is rethrown as AFIException; other exceptions
 * pass through unchanged.
 */
using System;
using System.IO;
using AntFarmUD.Kernel;
using AntFarmIO.UI.Views;
using AntFarmIO.Types;
using AntFarm.API;
using Rhino;
using System.Runtime.CompilerServices;

namespace AntFarmIO.IO
{
    internal class Import
    {
        internal static void File (RhinoDoc doc, string fileName, FileType fileType)
        {
            try
            {
                // ShowInTaskbar gives the modal window its own taskbar entry.
                ImportDialog importDialog = new ImportDialog(doc, fileName, fileType)
                {
                    ShowInTaskbar = true
                };
                importDialog.ShowModal(Rhino.UI.RhinoEtoApp.MainWindow);
                // The result comes from the view model, not from ShowModal. Results other than Ok
                // or Cancel fall through with no action and no message.
                switch (importDialog.ViewModel.DialogResult)
                {
                    case Eto.Forms.DialogResult.Ok:
                        // Ok with an empty model list is reported as a failure and logged the same
                        // way as a cancel.
                        if (importDialog.ViewModel.Models.Count > 0)
                        {
                            AFUDIO io = new AFUDIO
                            {
                                ApiId = AntFarmIO.Instance.APIId,
                                Doc = doc,
                                Models = importDialog.ViewModel.Models,
                                MergeData = importDialog.ViewModel.MergeData,
                                MergeDataSetName = importDialog.ViewModel.MergeDataSetName,
                                GlobalTargetProjection = importDialog.ViewModel.GlobalTargetProjection,
                                MergeDataSetColour = importDialog.ViewModel.MergeDataSetColour
                            }; 
                            io.Import();
                        }
                        else
                        {
                            Rhino.UI.Dialogs.ShowMessage("Nothing to import here.", "Import Failure");
                            RhinoApp.WriteLine("File '" + fileName + "' import canceled.");
                        }
                        break;
                    case Eto.Forms.DialogResult.Cancel:
                        RhinoApp.WriteLine("File '" + fileName + "' import canceled.");
                        break;
                }
            }
            catch (AntFarmUD.Types.AFUDException ex)
            {
                throw new AFIException(ex);
            }
        }
    }
}
