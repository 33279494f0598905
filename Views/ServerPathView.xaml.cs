using System;
using System.Windows;
using System.Windows.Controls;
using Utility;
using Utility.Settings;

namespace Views
{
    /// <summary>
    /// Interaction logic for ServerPathView.xaml
    /// </summary>
    public sealed partial class ServerPathView : UIUtility.Controls.UserControlBase
    {
        /// <summary>
        /// Record the configuration in a variable
        /// </summary>
        private string _serverPath = string.Empty;
        public string currentServerPath
        {
            get
            {
                return _serverPath;
            }

            set
            {
                _serverPath = value;
                OnPropertyChanged("currentServerPath");
            }
        }

        public ServerPathView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When user click on Save button serverpath from text box will be saved to nix settings file .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetServer(object sender, RoutedEventArgs e)
        {
            try
            {
                currentServerPath = this.pathTextBox.Text;

                if (!string.IsNullOrWhiteSpace(this.pathTextBox.Text.Trim()))
                {
                    MainWindow.mainWindow.AppSettings.ServerPath = this.pathTextBox.Text.Trim();
                    SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
                }
            }
            catch (Exception x)
            {

                LoggerdotNET.Logger.LogException(x);
            }
            finally
            {
                MainWindow.mainWindow.ConnectionSettings.HideServerPanel();
            }
        }

        /// <summary>
        /// When user click on cancel button dialogbox will be closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelSettings(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ConnectionSettings.HideServerPanel();
        }
    }
}
