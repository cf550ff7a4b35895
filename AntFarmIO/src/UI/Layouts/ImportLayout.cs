/*
 * Builds the import window as a vertical stack, with the content area (file list and tabs) on top
 * and a 50-high button bar at the bottom. The buttons run view model commands and take their
 * captions from view model text properties, and the folder label follows ViewModel.Folder, so the
 * bar holds no logic of its own. The content area fills itself in its own constructor, so it shows
 * the view model as it is when this layout is created.
 */
using AntFarmIO.UI.ViewModels;
using Eto.Forms;
using Rhino.UI.Controls;
using Eto.Drawing;

namespace AntFarmIO.UI.Layouts
{
    internal class ImportLayout : StackLayout
    {
        #region Properties
        internal FileImportViewModel ViewModel { get; private set; }
        internal ContentLayout ContentLayout { get; private set; }
        #endregion

        #region Constructors
        internal ImportLayout(FileImportViewModel viewModel)
        {
            ViewModel = viewModel;

            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VerticalContentAlignment = VerticalAlignment.Stretch;
            BackgroundColor = Colors.Transparent;
            Orientation = Orientation.Vertical;
            Padding = new Padding(0);
            // Zero padding and spacing let the content area reach the window edges. The button bar
            // adds its own padding instead.
            Spacing = 0;

            Button browseButton = new Button
            {
                Width = 100,
                Height = 30,
                Command = ViewModel.BrowseButtonCommand
            };
            // The caption is bound rather than fixed, so a change to BrowseButtonText in the view
            // model relabels the button.
            browseButton.TextBinding.Bind(ViewModel, vm => vm.BrowseButtonText);
            Label folderLabel = new Label
            {
                BackgroundColor = Colors.Transparent,
                Wrap = WrapMode.None
            };
            // WrapMode.None keeps a long folder path on one line, so the bar does not grow taller.
            folderLabel.TextBinding.Bind(ViewModel, vm => vm.Folder);
            Button cancelButton = new Button
            {
                Width = 100,
                Height = 30,
                Command = ViewModel.CancelButtonCommand
            };
            cancelButton.TextBinding.Bind(ViewModel, vm => vm.CancelButtonText);
            Button importButton = new Button
            {
                Width = 100,
                Height = 30,
                Command = ViewModel.ImportButtonCommand
            };
            importButton.TextBinding.Bind(ViewModel, vm => vm.ImportButtonText);
            // The divider without a width is the only expanding item. It takes all the spare
            // width, which pushes Cancel and Import to the right edge while Browse and the folder
            // label stay on the left.
            StackLayout buttonLayout = new StackLayout
            {
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Top,
                Orientation = Orientation.Horizontal,
                Items =
                {
                    new StackLayoutItem(browseButton, false),
                    new StackLayoutItem(new Divider
                    {
                        BackgroundColor = Colors.Transparent,
                        Color = Colors.Transparent,
                        Width = 2,
                    }, HorizontalAlignment.Stretch, false),
                    new StackLayoutItem(folderLabel, false),
                    new StackLayoutItem(new Divider
                    {
                        BackgroundColor = Colors.Transparent,
                        Color = Colors.Transparent,
                    }, true),
                    new StackLayoutItem(cancelButton, HorizontalAlignment.Left, false),
                    new StackLayoutItem(new Divider
                    {
                        BackgroundColor = Colors.Transparent,
                        Color = Colors.Transparent,
                        Width = 2,
                    }, false),
                    new StackLayoutItem(importButton, false),
                },
                Height = 50,
                Padding = new Padding(10, 5),
                Spacing = 4
            };

            ContentLayout = new ContentLayout(ViewModel);
            // Added before the button bar so it sits above it. Its expand flag gives it all the
            // height left over after the bar's fixed 50.
            Items.Add(new StackLayoutItem(ContentLayout, VerticalAlignment.Stretch, true));
            Items.Add(new StackLayoutItem(buttonLayout, VerticalAlignment.Bottom, false));
        }
        #endregion
    }
}
