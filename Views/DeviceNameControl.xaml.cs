using System;
using System.Windows;
using System.Windows.Controls;
using UIUtility.Controls;
using Utility;
using Utility.Common;
using Utility.Enums;
using Utility.Model;
using Utility.Settings;

namespace Views
{
    /// <summary>
    /// Chooses how the device is named: by machine name, by MAC address or by hand.
    /// </summary>
    public sealed partial class DeviceNameControl : UserControlBase
    {
        public DeviceNameControl()
        {
            InitializeComponent();
            nameTypeBox.ItemsSource = Enum.GetValues(typeof(DeviceNameType));
        }

        /// <summary>
        /// Shows the naming that the settings hold.
        /// </summary>
        public void LoadDeviceNameSelection()
        {
            NixSettings settings = MainWindow.mainWindow.AppSettings;
            nameTypeBox.SelectedItem = settings.NameType ?? DeviceNameType.Manual;
            deviceNameTextBox.Text = settings.DeviceName;
        }

        private void NameType_Changed(object sender, SelectionChangedEventArgs e)
        {
            DeviceNameType nameType = (DeviceNameType)nameTypeBox.SelectedItem;
            deviceNameTextBox.IsEnabled = nameType == DeviceNameType.Manual;
            if (nameType == DeviceNameType.MachineName)
                deviceNameTextBox.Text = Environment.MachineName;
            else if (nameType == DeviceNameType.MacAddress)
                deviceNameTextBox.Text = ModelDeserializer.ToModel<MacDetailsModel>(AssetTrackingInfo.GetMacAddresses())?.MacAddress;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(deviceNameTextBox.Text))
            {
                NixSettings settings = MainWindow.mainWindow.AppSettings;
                settings.NameType = (DeviceNameType)nameTypeBox.SelectedItem;
                settings.DeviceName = deviceNameTextBox.Text.Trim();
                SettingsHelper.Save(settings);
                MainWindow.mainWindow.SyncDeviceName();
            }
            MainWindow.mainWindow.ConnectionSettings.RestoreMainPanel();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ConnectionSettings.RestoreMainPanel();
        }
    }
}
