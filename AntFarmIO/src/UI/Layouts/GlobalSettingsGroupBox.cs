using AntFarmIO.Types;
using AntFarmIO.UI.ViewModels;
using AntFarmUD.Types;
using Eto.Drawing;
using Eto.Forms;
#if WPF
using Eto.Wpf.Forms.Controls;
#endif
using Rhino.UI.Controls;
using System;

namespace AntFarmIO.UI.Layouts
{
    /// <summary>
    /// Shared import settings that, when the header check box is ticked, override each file's own
    /// settings.
    /// </summary>
    internal class GlobalSettingsGroupBox : GroupBox
    {
        #region Properties
        internal FileImportViewModel ViewModel { get; private set; }
        #endregion

        #region Constructors
        internal GlobalSettingsGroupBox(FileImportViewModel viewModel)
        {
            ViewModel = viewModel;

            ToolTip = "Overrides each file settings with global settings when importing.";
            Padding = new Padding(10);

            // The header check box is a native WPF control placed into the WPF group box header,
            // so this only works on the WPF platform; elsewhere the group box has no check box and
            // the global settings stay at their view model default.
#if WPF
            if (ControlObject is EtoGroupBox controlObject)
            {
                System.Windows.Controls.CheckBox useGlobalSettingsCheckBox = new System.Windows.Controls.CheckBox
                {
                    Content = "Use Global Settings: ",
                    IsChecked = ViewModel.UseGlobalImportSettings,
                    Margin = new System.Windows.Thickness(4, 2, 4, 0),
                    FontWeight = System.Windows.FontWeights.Bold,
                };
                // Checked and Unchecked are separate WPF events; both are needed so the flag
                // follows the box in both directions.
                useGlobalSettingsCheckBox.Checked += OnUseGlobalSettingsChecked;
                useGlobalSettingsCheckBox.Unchecked += OnUseGlobalSettingsUnChecked;
                controlObject.Header = useGlobalSettingsCheckBox;
            }
#endif

            StackLayout stackLayout = new StackLayout
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Top,
                Orientation = Orientation.Horizontal,
                BackgroundColor = Colors.Transparent,
                Padding = new Padding(4)
            };

            CheckBox mergeDataCheckBox = new CheckBox
            {
                Text = "Merge Data",
                ThreeState = false
            };
            mergeDataCheckBox.CheckedBinding.Bind(ViewModel, vm => vm.MergeData);
            // Every global control has Enabled bound to UseGlobalImportSettings, so they are
            // greyed out until the header box is ticked.
            mergeDataCheckBox.Bind(c => c.Enabled, ViewModel, vm => vm.UseGlobalImportSettings);

            TextBox mergeDataSetNameTextBox = new TextBox
            {
                PlaceholderText = "<dataset name>"
            };
            mergeDataSetNameTextBox.TextBinding.Bind(ViewModel, vm => vm.MergeDataSetName, DualBindingMode.TwoWay);
            // Enabled follows its own view model property rather than UseGlobalImportSettings, so
            // the name box can depend on more than the global switch.
            mergeDataSetNameTextBox.Bind(c => c.Enabled, ViewModel, vm => vm.MergeDataSetNameTextBoxEnabled);

            Label mergeDataSetColourLabel = new Label
            {
                Text = "DataSet Colour: ",
                BackgroundColor = Colors.Transparent
            };

            Button mergeDataSetColourButton = new Button
            {
                Width = 20,
                Height = 20,
                MinimumSize = new Size(20, 20),
                ToolTip = "Click to set DataSet Colour",
            };
            mergeDataSetColourButton.Bind(c => c.Enabled, ViewModel, vm => vm.UseGlobalImportSettings);
            // The button has no text; its background shows the current merge colour and updates
            // when the view model colour changes.
            mergeDataSetColourButton.Bind(c => c.BackgroundColor, ViewModel, vm => vm.MergeDataSetColour);
            mergeDataSetColourButton.Click += OnMergeDataSetColourButtonClick;

            Eto.Forms.Label targetProjectionLabel = new Eto.Forms.Label
            {
                Text = "Target Projection: ",
                BackgroundColor = Colors.Transparent,
            };
            DropDown targetProjectionDropDown = new DropDown
            {
                DataStore = ViewModel.Projections,
                Width = 140
            };
            targetProjectionDropDown.SelectedValueBinding.Bind(ViewModel, vm => vm.GlobalTargetProjection);
            targetProjectionDropDown.Bind(c => c.Enabled, ViewModel, vm => vm.UseGlobalImportSettings);

            // A default projection is set only when none has been chosen, so reopening the dialog
            // keeps an earlier choice.
            if (ViewModel.GlobalTargetProjection == null)
            {
                // Indexing WellKnownProjections throws if key 43006 is missing from that
                // collection.
                ViewModel.GlobalTargetProjection = AntFarmUD.Kernel.Projections.WellKnownProjections[43006];
            }

            stackLayout.Items.Add(new StackLayoutItem(mergeDataCheckBox, false));
            // Transparent dividers of fixed width act as horizontal spacers: 10 between groups, 2
            // between a label and its control.
            stackLayout.Items.Add(new StackLayoutItem(new Divider
            {
                BackgroundColor = Colors.Transparent,
                Color = Colors.Transparent,
                Width = 10,
            }, false));
            stackLayout.Items.Add(new StackLayoutItem(mergeDataSetNameTextBox, false));
            stackLayout.Items.Add(new StackLayoutItem(new Divider
            {
                BackgroundColor = Colors.Transparent,
                Color = Colors.Transparent,
                Width = 10,
            }, false));
            stackLayout.Items.Add(new StackLayoutItem(mergeDataSetColourLabel, false));
            stackLayout.Items.Add(new StackLayoutItem(new Divider
            {
                BackgroundColor = Colors.Transparent,
                Color = Colors.Transparent,
                Width = 2,
            }, false));
            stackLayout.Items.Add(new StackLayoutItem(mergeDataSetColourButton, false));
            stackLayout.Items.Add(new StackLayoutItem(new Divider
            {
                BackgroundColor = Colors.Transparent,
                Color = Colors.Transparent,
                Width = 10,
            }, false));
            stackLayout.Items.Add(new StackLayoutItem(targetProjectionLabel, false));
            stackLayout.Items.Add(new StackLayoutItem(new Divider
            {
                BackgroundColor = Colors.Transparent,
                Color = Colors.Transparent,
                Width = 2,
            }, false));
            stackLayout.Items.Add(new StackLayoutItem(targetProjectionDropDown, false));

            // The parser choice is only offered for GML imports; for other file types
            // SelectedGMLParser is never shown or changed here.
            if (ViewModel.FileType == FileType.GML)
            {
                Label parserLabel = new Label
                {
                    Text = "Parser: ",
                    BackgroundColor = Colors.Transparent
                };

                EnumDropDown<AFUDGMLParser> parserDropDown = new EnumDropDown<AFUDGMLParser>
                {
                    Width = 140,
                };
                parserDropDown.SelectedValueBinding.Bind(ViewModel, vm => vm.SelectedGMLParser);
                parserDropDown.Bind(c => c.Enabled, ViewModel, vm => vm.UseGlobalImportSettings);

                stackLayout.Items.Add(new StackLayoutItem(new Divider
                {
                    BackgroundColor = Colors.Transparent,
                    Color = Colors.Transparent,
                    Width = 10,
                }, false));
                stackLayout.Items.Add(new StackLayoutItem(parserLabel, false));
                stackLayout.Items.Add(new StackLayoutItem(new Divider
                {
                    BackgroundColor = Colors.Transparent,
                    Color = Colors.Transparent,
                    Width = 2,
                }, false));
                stackLayout.Items.Add(new StackLayoutItem(parserDropDown, false));
            }

            Content = stackLayout;
        }
        #endregion

        #region Methods
#if WPF
        private void OnUseGlobalSettingsChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.UseGlobalImportSettings = true;
        }
        private void OnUseGlobalSettingsUnChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.UseGlobalImportSettings = false;
        }
#endif
        /// <summary>
        /// Cancelling the colour dialog keeps the previous colour.
        /// </summary>
        private void OnMergeDataSetColourButtonClick(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog() 
            { 
                Color = ViewModel.MergeDataSetColour 
            };

            if (dialog.ShowDialog(this) != DialogResult.Ok)
            {
                return;
            }

            ViewModel.MergeDataSetColour = dialog.Color;
        }
        #endregion
    }
}
