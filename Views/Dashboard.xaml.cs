/*
 * Settings page of the agent UI: its bindable properties mirror fields of
 * MainWindow.mainWindow.AppSettings, and each change raises OnPropertyChanged so the XAML
 * refreshes. While the Nix service is enabled, the handlers that open an editor or flip an option
 * refuse with a toast, so configuration is changed only with the service off. An editor opens by
 * disabling the settings panel and dimming rootGrid, and its Hide method undoes that and reloads
 * the shown value from AppSettings. Toggling the service saves the settings, calls
 * Pipe.RefreshSettings, and starts or stops the service on a worker thread while Loading is shown.
 */
using System;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Utility.Common;
using UIUtility.Controls;
using Utility.IPC;
using Utility.Settings;

namespace Views
{
    public sealed partial class Dashboard : UserControlBase
    {
        /// <summary>
        /// Created by ListView_NixService on first read and reused after that.
        /// </summary>
        private RelayCommand cmd;
        #region Properties

        private bool loading;

        private string deviceName = string.Empty;

        /// <summary>
        /// Static, so every Dashboard instance shares it. It holds the customer ID as it was when
        /// the account editor last opened, and it stays empty until then.
        /// </summary>
        private static string _oldCustomerId = string.Empty;
        private string macAddress;
        private bool nix;
        private bool https;

        private bool settingsPanelEnable = true;
        private string accountId = string.Empty;
        private string serverPath = string.Empty;

        private bool mailbox = false;
        private bool udid = false;

        private string deviceId = string.Empty;

        /// <summary>
        /// Enumerates the installed Windows services on every read and matches the name
        /// case-insensitively, so each binding to the two colour properties below queries the
        /// service list again.
        /// </summary>
        public bool NixServiceInstalled => ServiceController.GetServices().Where(s => s.ServiceName.Equals("NixService", StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() != null;
        public string List_Service_Background
        {
            get
            {
                // ARGB colour strings for the binding; the first value applies when the service is
                // installed.
                if (NixServiceInstalled)
                    return "#FF202020";
                else
                    return "#FFFF3A3B";
            }
        }
        public string List_Service_Text
        {
            get
            {
                if (NixServiceInstalled)
                    return "#FFFFFFFF";
                else
                    return "#FF303030";
            }
        }
        public string DeviceName
        {
            get
            {
                return deviceName;
            }
            set
            {
                deviceName = value;
                OnPropertyChanged("DeviceName");
            }
        }

        public System.Windows.Input.ICommand ListView_NixService
        {
            get
            {
                if (cmd == null)
                    cmd = new RelayCommand((s) => NixServiceAction());

                return cmd;
            }
        }

        public bool SettingsPanelEnable
        {
            get
            {
                return settingsPanelEnable;
            }
            set
            {
                settingsPanelEnable = value;
                OnPropertyChanged("SettingsPanelEnable");
            }
        }

        public bool Loading
        {
            get
            {
                return loading;
            }
            set
            {
                loading = value;
                OnPropertyChanged("Loading");
            }
        }


        public string MacAddress
        {
            get
            {
                return macAddress;
            }
            set
            {
                macAddress = value;
                OnPropertyChanged("MacAddress");
            }
        }



        /// <summary>
        /// Sets the state and raises a notification without touching settings or the service.
        /// NixService below builds on it, and both report their changes under the name nixService.
        /// </summary>
        public bool nixService
        {
            get
            {
                return nix;
            }
            set
            {
                nix = value;
                OnPropertyChanged("nixService");
            }
        }

        public bool NixService
        {
            get
            {
                return nixService;
            }
            set
            {
                // Locks the settings panel and shows loading until the worker thread below resets
                // both.
                SettingsPanelEnable = false;
                Loading = true;

                nixService = value;
                // Saved and passed to Pipe.RefreshSettings before the service changes, so the
                // stored settings already match the requested state.
                MainWindow.mainWindow.AppSettings.EnableNix = nixService;
                SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
                Pipe.RefreshSettings();

                // Starting or stopping the service runs off the UI thread; the notification and
                // the unlocking of the panel happen only after SetServiceRunning returns.
                Thread t = new Thread(delegate ()
                {
                    SystemHelper.SetServiceRunning(nixService);
                    OnPropertyChanged("nixService");

                    SettingsPanelEnable = true;
                    Loading = false;
                });

                t.Start();
            }
        }

        public bool useHttps
        {
            get
            {
                return https;
            }
            set
            {
                https = value;
                // Saved at once, unlike EnableMailbox.
                MainWindow.mainWindow.AppSettings.UseHttps = value;
                SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
                OnPropertyChanged("useHttps");
            }
        }

        public string AccountId
        {
            get
            {
                return accountId;
            }
            set
            {
                accountId = value;
                OnPropertyChanged("AccountId");
            }
        }

        public string ServerPath
        {
            get
            {
                return serverPath;
            }
            set
            {
                serverPath = value;
                OnPropertyChanged("ServerPath");
            }
        }

        public bool EnableMailbox
        {
            get
            {
                return mailbox;
            }
            set
            {
                mailbox = value;
                // Changed only in memory; it reaches disk when SaveSettings_Selected, or another
                // setter, saves AppSettings.
                MainWindow.mainWindow.AppSettings.EnableMailbox = value;
                OnPropertyChanged("EnableMailbox");
            }
        }

        public bool EnableUDID
        {
            get
            {
                return udid;
            }
            set
            {
                udid = value;
                MainWindow.mainWindow.AppSettings.EnableUDID = value;
                SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
                OnPropertyChanged("EnableUDID");
            }
        }

        public string DeviceId
        {
            get
            {
                return deviceId;
            }
            set
            {
                deviceId = value;
                OnPropertyChanged("DeviceId");
            }
        }

        public string AgentVersion
        {
            get
            {
                return VersionClass.Version;
            }
        }
        #endregion

        public Dashboard()
        {
            InitializeComponent();
        }

        #region Commands
        private void NixServiceAction()
        {
            NixService = !NixService;
        }
        #endregion

        #region Panel Settings
        /// <summary>
        /// Works on MainWindow's ConnectionSettings instance, not on this instance's own grid and
        /// panel.
        /// </summary>
        public void RestoreMainPanel()
        {
            SettingsPanelEnable = true;
            MainWindow.mainWindow.ConnectionSettings.rootGrid.Opacity = 1.0;
            MainWindow.mainWindow.ConnectionSettings.deviceNamePanel.Visibility = Visibility.Hidden;
        }

        private void DeviceNameSetting_Selected(object sender, RoutedEventArgs e)
        {
            // Editing is refused while the service runs. Otherwise the panel is locked, the page
            // is dimmed to half opacity and the device-name editor is loaded.
            if (!NixService)
            {
                SettingsPanelEnable = false;
                rootGrid.Opacity = 0.5;
                deviceNamePanel.Visibility = Visibility.Visible;
                deviceNamePanelView.LoadDeviceNameSelection();
            }
            else
                Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");
        }
        private void AccountSetting_Selected(object sender, RoutedEventArgs e)
        {
            if (!NixService)
            {
                accountPanelView.CurrentAccountID = MainWindow.mainWindow.AppSettings.CustomerID;
                // Records the current ID so that ClearStaleDeviceId can later tell whether the
                // editor changed the account.
                _oldCustomerId = MainWindow.mainWindow.AppSettings.CustomerID;
                accountPanelView.CustomerIdTextBox.Text = MainWindow.mainWindow.AppSettings.CustomerID;
                ShowAccountPanel();
            }
            else
                Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");
        }

        private void PasswordSetting_Selected(object sender, RoutedEventArgs e)
        {
            ShowPasswordPanel();
        }
        private void ServerPathSetting_Selected(object sender, RoutedEventArgs e)
        {
            if (!NixService)
            {
                SyncServerPathToEditor();
                SettingsPanelEnable = false;
                rootGrid.Opacity = 0.5;
                serverPanel.Visibility = Visibility.Visible;
            }
            else
                Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");
        }
        
        private void DeviceIdSetting_Selected(object sender, RoutedEventArgs e)
        {
            // With no device ID there is nothing to edit, so the click is ignored without a toast.
            if (!string.IsNullOrWhiteSpace(DeviceId))
            {
                if (!NixService)
                {
                    RefreshDeviceId();
                    SettingsPanelEnable = false;
                    rootGrid.Opacity = 0.5;
                    deviceIdPanel.Visibility = Visibility.Visible;
                }
                else
                    Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");
            }
        }

        private void RefreshDeviceId()
        {
            deviceIdPanelView.currentDeviceId = MainWindow.mainWindow.AppSettings.DeviceID;
        }

        private void HTTPS_Setting_Selected(object sender, RoutedEventArgs e)
        {
            if (!NixService)
                useHttps = !useHttps;
            else
                Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");
        }

        private void HttpsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // While the service runs the change is refused: after the toast, useHttps is flipped
            // once more through its setter, which also saves the settings.
            if (NixService)
            {
                Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");
                useHttps = !useHttps;
            }
        }

        private void EnableUDID_Selected(object sender, RoutedEventArgs e)
        {
            if (!NixService)
                EnableUDID = !EnableUDID;
            else
                Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");

        }

        private void SaveSettings_Selected(object sender, RoutedEventArgs e)
        {
            // Writes every change held in memory, EnableMailbox included, then calls
            // Pipe.RefreshSettings, syncs the window's device name and closes the settings panel.
            SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
            Pipe.RefreshSettings();

            MainWindow.mainWindow.SyncDeviceName();
            MainWindow.mainWindow.HideSettingsPanel();
        }
        #endregion

        #region Password Panel
        public void ShowPasswordPanel()
        {
            SettingsPanelEnable = false;
            passwordPanel.Visibility = Visibility.Visible;
        }

        public void HidePasswordPanel()
        {
            SettingsPanelEnable = true;
            passwordPanel.Visibility = Visibility.Hidden;
        }
        #endregion

        #region AccountID
        public void ShowAccountPanel()
        {
            SettingsPanelEnable = false;
            accountPanel.Visibility = Visibility.Visible;
        }
        public void HideAccountPanel()
        {
            SettingsPanelEnable = true;
            accountPanel.Visibility = Visibility.Hidden;
            AccountId = MainWindow.mainWindow.AppSettings.CustomerID;
        }

        public void ResetPanels()
        {
            // Runs before the panels close, so a changed customer ID drops the old device ID
            // first.
            ClearStaleDeviceId();
            SettingsPanelEnable = true;
            rootGrid.Opacity = 1.0;
            accountPanel.Visibility = Visibility.Hidden;
        }

        public void ClearStaleDeviceId()
        {
            MainWindow tWindow = MainWindow.mainWindow;
            // Does nothing before the main window exists.
            if (tWindow == null)
                return;

            NixSettings settings = tWindow.AppSettings;

            // Example: the editor opened with customer ID A and was saved as B, so A differs from
            // B and the device ID is cleared and saved. If the account editor never opened,
            // _oldCustomerId is empty, and any non-empty customer ID also clears it.
            if (!_oldCustomerId.Equals(settings.CustomerID))
            {
                settings.DeviceID = string.Empty;
                this.DeviceId = settings.DeviceID;
                SettingsHelper.Save(settings);
            }
        }
        #endregion

        #region Server Path Panel
        public void SyncServerPathToEditor()
        {
            // Gives the server editor the saved path as its starting value.
            serverPanelView.currentServerPath = MainWindow.mainWindow.AppSettings.ServerPath;
        }
        public void HideServerPanel()
        {
            SettingsPanelEnable = true;
            rootGrid.Opacity = 1.0;
            serverPanel.Visibility = Visibility.Hidden;
            ServerPath = MainWindow.mainWindow.AppSettings.ServerPath;
        }
        #endregion

        #region Device ID Panel
        public void HideDeviceIdPanel()
        {
            SettingsPanelEnable = true;
            rootGrid.Opacity = 1.0;
            deviceIdPanel.Visibility = Visibility.Hidden;
            // Shows the device ID that the editor left in AppSettings, then saves it.
            DeviceId = MainWindow.mainWindow.AppSettings.DeviceID;
            SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
        }
        #endregion

        #region Mailbox Behavior
        private void EnableMailboxCheckBox_Selected(object sender, RoutedEventArgs e)
        {
            EnableMailbox = !EnableMailbox;
        }

        private void UDIDCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Same refusal as HttpsCheckBox_Click, for the UDID option.
            if (NixService)
            {
                Toast.ShowToast("Unable to Modify Configuration with Nix Service Active");
                EnableUDID = !EnableUDID;
            }
        }
        #endregion

        #region System Profile
        /// <summary>
        /// Shows this settings page as the Settings button does: behind the password when one is set.
        /// </summary>
        public void ShowSystemProfilePage()
        {
            MainWindow.mainWindow.SettingsBtn_Click(this, null);
        }
        #endregion

        #region Import Export
        private void ImportExportSetting_Selected(object sender, RoutedEventArgs e)
        {
            // The import/export and connection views live in MainWindow, so these handlers only
            // toggle its grids.
            MainWindow.mainWindow.FooterGrid.Visibility = Visibility.Visible;
        }

        public void HideImportExportPanel()
        {
            MainWindow.mainWindow.FooterGrid.Visibility = Visibility.Hidden;
        }

        private void ConnectionSetting_Selected(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ConnectionGrid.Visibility = Visibility.Visible;
        }
        #endregion

        private void List_Service_Selected(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection lets the same item raise SelectionChanged again when it is
            // picked next.
            this.deviceListView.UnselectAll();
        }
    }
}
