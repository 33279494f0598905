using LoggerdotNET;
using System.Windows;
using System.Windows.Controls;
using UIUtility.Controls;
using UIUtility.Models;
using Utility.Common;
using Utility.Model;

namespace Views
{
    /// <summary>
    /// Interaction logic for ResetDeviceDialog.xaml
    /// </summary>
    public sealed partial class ResetDeviceDialog : UserControlBase
    {
        /// <summary>
        /// Backing field for currentDeviceId
        /// </summary>
        private string _currentDeviceId = string.Empty;

        public ResetDeviceDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// UI API to reset device id.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnResetDevice_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.AppSettings.DeviceID = string.Empty;

            MainWindow.mainWindow.ConnectionSettings.HideDeviceIdPanel();
        }

        /// <summary>
        /// UI APi to Cancel setting.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ConnectionSettings.HideDeviceIdPanel();
        }

        /// <summary>
        /// Public variable for property.
        /// Read and write.
        /// </summary>
        public string currentDeviceId
        {
            get
            {
                return _currentDeviceId;
            }
            set
            {
                _currentDeviceId = value;
                OnPropertyChanged(nameof(currentDeviceId));
            }
        }
    }
}
