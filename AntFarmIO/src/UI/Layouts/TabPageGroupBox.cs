/*
 * Builds the settings panel for one imported data set and keeps it tied to a FileInfoViewModel.
 * The constructor seeds the name and target projection in the view model, creates labelled
 * controls bound to its properties, and arranges them in a four-row table whose third row gains a
 * parser picker for GML files. The name box, projection list, layer check box and parser list are
 * bound to view-model properties, while the colour changes only through the button's dialog
 * handler, which also pushes the chosen colour onto every layer in the data.
 */
using AntFarm.Kernel.Types.Colour;
using AntFarmIO.Types;
using AntFarmIO.UI.ViewModels;
using AntFarmUD.Types;
using Eto.Drawing;
using Eto.Forms;
using Rhino.UI.Controls;
using System.Collections.ObjectModel;
using static AntFarmUD.Kernel.Projections;

namespace AntFarmIO.UI.Layouts
{
    /// <summary>
    /// Provides a layout for the DataTable settings.
    /// </summary>
    internal class TabPageGroupBox : GroupBox
    {
        /// <summary>
        /// The view model that the bindings and the colour handler work on.
        /// </summary>
        internal FileInfoViewModel ViewModel { get; private set; }

        /// <summary>
        /// Initializes a new instance of the TabPageGroupBox class.
        /// </summary>
        internal TabPageGroupBox(FileInfoViewModel viewModel)
        {
            ViewModel = viewModel;
            Text = "Settings: ";
            BackgroundColor = Colors.Transparent;
            Padding = new Padding(4);
            // The name is reset to the file name without its extension before the text box is
            // bound, so for example roads.gml starts as roads and any name already in the view
            // model is replaced.
            ViewModel.DataSetName = Path.GetFileNameWithoutExtension(ViewModel.FileInfo.Name);
            Label nameLabel = new()
            {
                Text = "DataSet DataSetName: ",
                BackgroundColor = Colors.Transparent,
                Width = 120,
                Wrap = WrapMode.None
            };
            TextBox nameTextBox = new()
            {
                Width = 200
            };
            nameTextBox.TextBinding.Bind(ViewModel, vm => vm.DataSetName);

            Label colourLabel = new()
            {
                Text = "DataSet Colour: ",
                BackgroundColor = Colors.Transparent,
                Width = 100,
                Wrap = WrapMode.None
            };
            Button colourButton = new()
            {
                Width = 24,
                Height = 20,
                MinimumSize = new Size(20, 24),
                ToolTip = "Click to set DataSet Colour"
            };
            // The button shows the data set colour as its background; clicking it opens the dialog
            // handled below.
            colourButton.Bind(c => c.BackgroundColor, ViewModel, vm => vm.DataSetColour);
            colourButton.Click += OnDataSetColourButtonClick;

            Label numRecordsLabel = new()
            {
                Text = "#Records: ",
                BackgroundColor = Colors.Transparent,
                Width = 100,
                Wrap = WrapMode.None
            };
            Label numRecordsValue = new()
            {
                BackgroundColor = Colors.Transparent,
                Width = 100,
                Height = 24,
                Wrap = WrapMode.None
            };
            // NumRecords is shown through a converter because a Label's Text needs a string.
            numRecordsValue.Bind(
                c => c.Text,
                Binding.Property(ViewModel, vm => vm.NumRecords)
                    .Convert(v => v.ToString())
                    );

            Label sourceProjectionLabel = new()
            {
                Text = "Source Projection: ",
                BackgroundColor = Colors.Transparent,
                Width = 120,
                Wrap = WrapMode.None
            };
            Label sourceProjectionText = new()
            {
                BackgroundColor = Colors.Transparent,
                Width = 140,
                Wrap = WrapMode.None
            };
            sourceProjectionText.TextBinding.Bind(ViewModel, vm => vm.SourceProjection);
            Label targetProjectionLabel = new()
            {
                Text = "Target Projection: ",
                BackgroundColor = Colors.Transparent,
                Width = 120,
                Wrap = WrapMode.None
            };
            // The drop-down lists the values of WellKnownProjections, and its selected value is
            // bound to TargetProjection.
            DropDown projectionList = new()
            {
                Width = 140,
                DataStore = WellKnownProjections.Values
            };
            projectionList.SelectedValueBinding.Bind(ViewModel, vm => vm.TargetProjection);
            // The target projection is set to the value of the first well-known projection equal
            // to the source, so where the source is in the list both start out the same.
            ViewModel.TargetProjection = WellKnownProjections.Where(p => p.Value == ViewModel.SourceProjection).FirstOrDefault().Value;

            Label addLayerLabel = new()
            {
                Text = "Create Layer: ",
                BackgroundColor = Colors.Transparent,
                Width = 100,
                Height = 24,
            };
            // ThreeState is off, so the user can only set the bound CreateLayer value to checked
            // or unchecked.
            CheckBox addLayer = new()
            {
                ThreeState = false,
            };
            addLayer.CheckedBinding.Bind(ViewModel, vm => vm.CreateLayer);

            TableLayout tableLayout = new()
            {
                BackgroundColor = Colors.Transparent,
                Padding = new Padding(0),
                Spacing = new Size(0, 6)
            };

            tableLayout.Rows.Add(new TableRow
            {
                Cells =
                {
                    new TableCell(nameLabel, false),
                    new TableCell(nameTextBox, false),
                    new TableCell(new Divider
                    {
                        Color = Colors.Transparent,
                        BackgroundColor = Colors.Transparent,
                        Width = 20,
                    }, false),
                    new TableCell(sourceProjectionLabel, false),
                    new TableCell(sourceProjectionText, false),
                }
            });
            tableLayout.Rows.Add(new TableRow
            {
                Cells =
                {
                    new TableCell(colourLabel, false),
                    new TableCell(colourButton, false),
                    new TableCell(new Divider
                    {
                        Color = Colors.Transparent,
                        BackgroundColor = Colors.Transparent,
                        Width = 20,
                    }, false),
                    new TableCell(targetProjectionLabel, false),
                    new TableCell(projectionList, false),
                }
            });
            Collection<TableCell> cells = new()
            {
                new TableCell(addLayerLabel, false),
                new TableCell(addLayer, false)
            };
            // Only GML files get the parser picker, appended to the create-layer row after a
            // spacer.
            if (ViewModel.FileType == FileType.GML)
            {
                Label gmlParserLabel = new()
                {
                    Text = "Parser: ",
                    BackgroundColor = Colors.Transparent,
                };
                EnumDropDown<AFUDGMLParser> gmlParser = new()
                {
                    Width = 140,
                };
                gmlParser.SelectedValueBinding.Bind(ViewModel, vm => vm.SelectedGMLParser);
                cells.Add(new TableCell(new Divider
                {
                    Color = Colors.Transparent,
                    BackgroundColor = Colors.Transparent,
                    Width = 20,
                }, false));
                cells.Add(new TableCell(gmlParserLabel, false));
                cells.Add(new TableCell(gmlParser, false));
            }
            // Rows in order: name and source projection, colour and target projection,
            // create-layer with an optional parser, then the record count.
            tableLayout.Rows.Add(new TableRow(cells));
            Collection<TableCell> row = new Collection<TableCell>();
            row.Add(new TableCell(numRecordsLabel, false));
            row.Add(new TableCell(numRecordsValue, false));
            tableLayout.Rows.Add(new TableRow(row));

            // AutoSized wraps the table so it keeps its natural size instead of stretching to fill
            // the group box.
            Content = TableLayout.AutoSized(tableLayout);
        }

        private void OnDataSetColourButtonClick(object sender, EventArgs e)
        {
            // The dialog opens on the current colour, so cancelling leaves it as it was.
            ColorDialog colourDialog = new()
            {
                Color = ViewModel.DataSetColour
            };
            var result = colourDialog.ShowDialog(this);
            // Every result but Ok returns without changing anything.
            switch (result)
            {
                case DialogResult.Cancel:
                    return;
                case DialogResult.None:
                    return;
                case DialogResult.Abort:
                    return;
                case DialogResult.Yes:
                    return;
                case DialogResult.No:
                    return;
                case DialogResult.Ok:
                    break;
                default:
                    return;
            }
            ViewModel.DataSetColour = colourDialog.Color;
            // Each layer in the data gets its own AFColour made from the chosen colour, so the
            // layers match the data set setting after a change.
            foreach (AFUDLayer layer in ViewModel.Data)
            {
                layer.Colour = new AFColour(ViewModel.DataSetColour);
            }
        }
    }
}
