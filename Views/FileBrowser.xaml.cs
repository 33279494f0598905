using System;
using System.Linq;
using LoggerdotNET;
using System.Windows;
using System.Windows.Controls;
using UIUtility.Controls;
using Utility.Enums;
using SQLiteUtility;


namespace Views
{
    /// <summary>
    /// Interaction logic for FileBrowser.xaml
    /// Action dialog.
    /// It is the dialog reusable for Importing as well as Exporting files to and From NiX DB.
    /// Encapsulated the two major tasks with "ImportExport" logic.
    /// </summary>
    public sealed partial class FileBrowser : UserControlBase
    {
        private ImportExportEnum _dialogType;
        private string _heading;
        private string _defaultPath;

        public FileBrowser(ImportExportEnum dialogType)
        {
            InitializeComponent();
            DialogType = dialogType;
            UpdateDialogText();
        }

        #region Private Callbacks
        /// <summary>
        /// This API is to update dialog text.
        /// </summary>
        private void UpdateDialogText()
        {
            switch (DialogType)
            {
                case ImportExportEnum.Import:
                    Heading = DispConstants.ImportFileText;
                    break;
                case ImportExportEnum.Export:
                    Heading = DispConstants.ExportFileText;
                    break;
            }
            DefaultPath = DispConstants.DefaultImportExportPath;
        }

        /// <summary>
        /// Open file system in dialog to save a file.
        /// This API executes when DialogType = Export
        /// </summary>
        private void BrowseFileSystemToSave()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.Filter = AppConstants.ImportExportSupportedFiles;
            dialog.InitialDirectory = AppConstants.DefaultImportExportFolder;

            // show dialog
            if (dialog.ShowDialog() == true && !string.IsNullOrWhiteSpace(dialog.SafeFileName))
            {
                PathTextBox.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Open file system in dialog to open a file.
        /// This api executes when DialogType = Import;
        /// </summary>
        private void BrowseFileSystemToOpen()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = AppConstants.ImportExportSupportedFiles;
            dialog.InitialDirectory = AppConstants.DefaultImportExportFolder;

            // show dialog
            if (dialog.ShowDialog() == true && !string.IsNullOrWhiteSpace(dialog.FileName))
            {
                PathTextBox.Text = dialog.FileName;
            }
        }


        #endregion

        #region UI Callbacks
        /// <summary>
        /// UI API to open file systems.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenFileSystems(object sender, RoutedEventArgs e)
        {
            switch (DialogType)
            {
                case ImportExportEnum.Import:
                    BrowseFileSystemToOpen();
                    break;
                case ImportExportEnum.Export:
                    BrowseFileSystemToSave();
                    break;
            }
        }

        /// <summary>
        /// UI API to process specific import export operation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GoAction(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.Footer.RunImportExport(PathTextBox.Text, DialogType);
        }

        /// <summary>
        /// Close this panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClosePanel(object sender, RoutedEventArgs e)
        {
            var footer = MainWindow.mainWindow.Footer;

            footer.ImportExportPanelEnable = true;
            footer.HideImportExportPanel();
        }
        #endregion

        #region Public Variables
        
        /// <summary>
        /// To differentiate this object as part of import or export dialog.
        /// </summary>
        public ImportExportEnum DialogType
        {
            get { return _dialogType; }
            set { _dialogType = value; }
        }

        /// <summary>
        /// Header text for this dialog
        /// Either "Import from File" or "Export to File"
        /// </summary>
        public string Heading
        {
            get { return _heading; }
            set
            {
                _heading = value;
                OnPropertyChanged(nameof(Heading));
            }
        }

        /// <summary>
        /// Default path for import/export
        /// </summary>
        public string DefaultPath
        {
            get { return _defaultPath; }
            set
            {
                _defaultPath = value;
                OnPropertyChanged(nameof(DefaultPath));
            }
        }

        #endregion
    }
}
