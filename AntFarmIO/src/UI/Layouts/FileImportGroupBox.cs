/*
 * Shows the view model's import files as a three-column grid: an import toggle, the file name and
 * its size. The constructor builds the columns once. Update rebuilds every row from
 * ViewModel.ImportFiles and swaps the new rows into the grid, so the grid changes only when Update
 * is called. Some argument, path and security exceptions raised while rows are built are rethrown
 * wrapped in AFIException.
 */
using AntFarmIO.Types;
using AntFarmIO.UI.Controls;
using AntFarmIO.UI.Types;
using AntFarmIO.UI.ViewModels;
using Eto.Drawing;
using Eto.Forms;
using Rhino.UI.Controls;
using System;
using System.IO;

namespace AntFarmIO.UI.Layouts
{
    internal class FileImportGroupBox : GroupBox
    {
        #region Properties
        internal FileImportViewModel ViewModel { get; private set; }
        internal TreeGridView FileTreeGridView { get; private set; }
        #endregion

        #region Constructors
        internal FileImportGroupBox(FileImportViewModel viewModel)
        {
            ViewModel = viewModel;

            Text = "Files: ";
            Font font = Font;
            // A new Font is built from the inherited one with only the style switched to bold, so
            // the header text keeps its family, size and decoration.
            Font = new Font(font.Family, font.Size, FontStyle.Bold, font.FontDecoration);
            BackgroundColor = Colors.Transparent;

            Padding = new Padding(4);

            FileTreeGridView = new TreeGridView
            {
                DataContext = ViewModel,
                GridLines = GridLines.Horizontal,
                RowHeight = 24
            };

            // Each column ID matches, in the same order, the name in the Tag array that Update
            // gives every row, so the IDs and the Tag array must be changed together.
            FileTreeGridView.Columns.Add(new GridColumn
            {
                HeaderText = "Import",
                ID = nameof(AFIFileInfoViewModel.Import),
                DataCell = new AFIImportCell(ViewModel),
                Resizable = false,
                Width = 50,
                Sortable = true
            });
            FileTreeGridView.Columns.Add(new GridColumn
            {
                HeaderText = "DataSetName",
                ID = "DataSetName",
                DataCell = new AFINameCell(),
                Resizable = true,
                MinWidth = 100,
                MaxWidth = 500,
                AutoSize = true,
                Sortable = true
            });
            FileTreeGridView.Columns.Add(new GridColumn
            {
                HeaderText = "Size",
                ID = "Size",
                DataCell = new AFISizeCell(),
                Resizable = true,
                MinWidth = 100,
                MaxWidth = 200,
                AutoSize = true,
                Sortable = true
            });

            Content = FileTreeGridView;
        }
        #endregion

        #region Methods
        internal void Update()
        {
            try
            {
                TreeGridItemCollection tgic = new TreeGridItemCollection();

                foreach (AFIFileInfo file in ViewModel.ImportFiles) 
                {
                    // Values follow the column order: the Import flag, the file name and
                    // FileInfo.Length. A file named "a.gml" with a length of 2048 gives the row
                    // {Import, "a.gml", 2048}.
                    AFITreeGridItem item = new AFITreeGridItem
                    {
                        Values = new object[]
                        {
                            file.ViewModel.Import,
                            file.ViewModel.FileInfo.Name,
                            file.ViewModel.FileInfo.Length,
                        },
                        Tag = new object[]
                        {
                            nameof(AFIFileInfoViewModel.Import),
                            "DataSetName",
                            "Size",
                        }
                    };

                    tgic.Add(item);
                }

                // Assigning a new collection replaces all earlier rows, so repeated calls never
                // duplicate rows, and files no longer in ImportFiles drop out.
                FileTreeGridView.DataStore = tgic;
            }
            catch (ArgumentNullException exception)
            {
                // Only these five exception types are wrapped, and any other exception passes
                // through unchanged. ArgumentNullException has to be caught before
                // ArgumentException because it derives from it.
                throw new AFIException(exception);
            }
            catch (ArgumentException exception)
            {
                throw new AFIException(exception);
            }
            catch (DirectoryNotFoundException exception)
            {
                throw new AFIException(exception);
            }
            catch (PathTooLongException exception)
            {
                throw new AFIException(exception);
            }
            catch (System.Security.SecurityException exception)
            {
                throw new AFIException(exception);
            }
        }
        #endregion
    }
}
