using System.Windows;
using UIUtility.Controls;
using Utility.Settings;

namespace Views
{
    /// <summary>
    /// Edits the account (customer) id; a changed id is saved and the stale device id cleared.
    /// </summary>
    public sealed partial class CustomerLookupControl : UserControlBase
    {
        public CustomerLookupControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The account id in the settings when the panel was opened.
        /// </summary>
        public string CurrentAccountID { get; set; }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            string customerId = CustomerIdTextBox.Text.Trim();
            Dashboard dashboard = MainWindow.mainWindow.ConnectionSettings;
            if (customerId != CurrentAccountID)
            {
                MainWindow.mainWindow.AppSettings.CustomerID = customerId;
                SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
                dashboard.ResetPanels();
            }
            dashboard.HideAccountPanel();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ConnectionSettings.HideAccountPanel();
        }
    }
}
