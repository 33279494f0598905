using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using UIUtility.Controls;
using Utility;
using Utility.Enums;
using Utility.Settings;

namespace Views
{
    /// <summary>
    /// Interaction logic for ImportExportView.xaml
    /// </summary>
    public sealed partial class ImportExportView : UIUtility.Controls.UserControlBase
    {
        #region "Variable Declarations"
        private bool _loading;
        public bool Loading
        {
            get
            {
                return _loading;
            }

            set
            {
                _loading = value;
                OnPropertyChanged("Loading");
            }
        }

        private bool _importExportEnable = true;
        public bool ImportExportPanelEnable
        {
            get
            {
                return _importExportEnable;
            }

            set
            {
                _importExportEnable = value;
                OnPropertyChanged("ImportExportPanelEnable");
            }
        }
        #endregion //"Variable Declarations"

        #region "Constructor"
        public ImportExportView()
        {
            InitializeComponent();
        }
        #endregion //"Constructor"

        #region "Event Handlers"

        /// <summary>
        /// Event raised to open system profile settings window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemProfileSetting_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ConnectionSettings.ShowSystemProfilePage();
        }

        /// <summary>
        /// Event raised to open import export control screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportSettings_Selected(object sender, RoutedEventArgs e)
        {
            ImportExportPanelEnable = false;
            this.importPanel.Children.Add(new FileBrowser(ImportExportEnum.Export));
            this.importPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Event raised to open import control screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportSettings_Selected(object sender, RoutedEventArgs e)
        {
            ImportExportPanelEnable = false;
            this.importPanel.Children.Add(new FileBrowser(ImportExportEnum.Import));
            this.importPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Event raised to open the export panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailSetting_Click(object sender, RoutedEventArgs e)
        {
            ImportExportPanelEnable = false;
            this.exportPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Event Raise to select none of the list item.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GeneralSettingsView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.itemList.UnselectAll();
        }

        /// <summary>
        /// Hides the import export window.
        /// </summary>
        public void HideImportExportPanel()
        {
            this.importPanel.Children.Clear();
            this.importPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Used to hide the export panel
        /// </summary>
        public void HideExportPanel()
        {
            this.exportPanel.Visibility = Visibility.Collapsed;
            this.ImportExportPanelEnable = true;
        }

        /// <summary>
        /// Runs the import or export with the selected settings xml file.
        /// </summary>
        public void RunImportExport(string FilePath, ImportExportEnum type)
        {
            switch (type)
            {
                case ImportExportEnum.Export:
                    ExportExecute(FilePath);
                    break;
                case ImportExportEnum.Import:
                    ImportExecute(FilePath);
                    break;
                default:
                    break;
            }
            HideImportExportPanel();
        }

        /// <summary>
        /// calls the method to use the default configuration file for the application.
        /// </summary>
        public void StartDefaultConfiguration()
        {
            new Thread(DefaultApplicationConfiguration).Start();
        }

        /// <summary>
        /// Executes the configuration export operation.
        /// </summary>
        /// <param name="FilePath"></param>
        private void ExportExecute(string FilePath)
        {
            if (!string.IsNullOrWhiteSpace(FilePath) && Directory.Exists(Path.GetDirectoryName(FilePath)))
            {
                bool canContinue = true;
                if (File.Exists(FilePath))
                {
                    canContinue = System.Windows.MessageBox.Show("File already exist, do you want to overwrite the file", "Export Settings", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                }

                if (canContinue)
                {
                    //save DeviceId as empty to avoid same device id
                    NixSettings _settings = (NixSettings)MainWindow.mainWindow.AppSettings.ShallowCopy();
                    _settings.DeviceID = string.Empty;
                    SettingsHelper.Save(_settings, FilePath);
                }
            }
            else
            {
                Toast.ShowToast("File path is not a valid.");
            }
            EndLoading();
        }

        /// <summary>
        /// Executes the configuration import operation.
        /// </summary>
        /// <param name="FilePath"></param>
        private void ImportExecute(string FilePath)
        {
            var configurationFile = SettingsHelper.Load(FilePath);
            if (configurationFile != null)
            {
                var request = (HttpWebRequest)WebRequest.Create(UtilityClass.GetServerPath(configurationFile, true));
                request.Timeout = 20000;
                request.KeepAlive = true;

                bool executeSettings = false;
                BeginLoading();// disabled control while execution of import settings

                request.BeginGetResponse((ar) =>
                {
                    try
                    {
                        if (ar != null)
                        {
                            HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(ar);
                            executeSettings = response.StatusCode == HttpStatusCode.OK;

                        }
                    }
                    catch (Exception e)
                    {

                        LoggerdotNET.Logger.LogException(e);
                    }
                    finally
                    {
                        if (!executeSettings)
                        {
                            MessageBoxResult Result = AskQuestion();
                            executeSettings = Result == MessageBoxResult.Yes;
                        }

                        if (executeSettings)
                        {
                            UpdateSettingsfile(configurationFile);
                        }
                        EndLoading();
                    }
                }, null);
            }
            else
            {
                Toast.ShowToast("unable to retrieve configuration file");
                ImportExportPanelEnable = true;
            }
        }

        /// <summary>
        /// Shows message box to get user input whether he wants to continue the configuration import process.
        /// </summary>
        /// <returns>MessageBoxResult</returns>
        private MessageBoxResult AskQuestion()
        {
            MessageBoxResult Result = System.Windows.MessageBox.Show("Not able to establish connection with the specified server. Do you want to continue with the import operation?", "Import Settings", MessageBoxButton.YesNo, MessageBoxImage.Information);
            return Result;
        }

        /// <summary>
        /// Updates the configuration.
        /// </summary>
        /// <param name="configurationFile"></param>
        private void UpdateSettingsfile(NixSettings configurationFile)
        {
            try
            {
                SystemHelper.SetServiceRunning(false);
                configurationFile.DeviceID = string.Empty;
                MainWindow.mainWindow.AppSettings = configurationFile;
                SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
                MainWindow.mainWindow.ConnectionSettings.NixService = configurationFile.EnableNix;

                this.Dispatcher.BeginInvoke(new Action(ConfigurationFileUpdated));
            }
            catch (Exception x)
            {
                LoggerdotNET.Logger.LogException(x);
            }
        }

        /// <summary>
        /// Handles the configuration update event.
        /// </summary>
        private void ConfigurationFileUpdated()
        {
            MainWindow.mainWindow.FooterGrid.Visibility = Visibility.Collapsed;
            MainWindow.mainWindow.HideSettingsPanel();
        }

        /// <summary>
        /// Disables the panel and shows the loading state.
        /// </summary>
        public void BeginLoading()
        {
            ImportExportPanelEnable = false;
            Loading = true;
        }

        /// <summary>
        /// Enables the panel and hides the loading state.
        /// </summary>
        public void EndLoading()
        {
            ImportExportPanelEnable = true;
            Loading = false;
        }

        /// <summary>
        /// Import Default configuration .
        /// </summary>
        private void DefaultApplicationConfiguration()
        {
            ImportExportPanelEnable = false;
            Loading = true;
            Thread.Sleep(3000);
            //create deafult Setting instance.
            var systemSettings = new NixSettings();
            systemSettings.CheckSettings();
            MainWindow.mainWindow.ConnectionSettings.NixService = systemSettings.EnableNix;
            MainWindow.mainWindow.AppSettings = systemSettings;
            SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
            MainWindow.mainWindow.ScheduleSettingsSync();
            SystemHelper.ClearCachedTables();
            ImportExportPanelEnable = true;
            Loading = false;
        }
        #endregion //"Event Handlers"
    }
}
