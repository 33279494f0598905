/*
 * Change-password panel for the password held in the app settings. On OK it checks the typed
 * current password against the stored one decrypted with Constants.KeyResource, requires the new
 * and confirm boxes to match, then stores the new password encrypted with the same key, saves the
 * settings and hides the panel. A blank new password clears the stored one. Every OK click ends by
 * clearing all three boxes.
 */
using System;
using LoggerdotNET;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using UIUtility.Controls;
using Utility.Common;
using System.Security.Principal;
using System.Windows.Threading;
using Utility.Model;

namespace Views
{
    /// <summary>
    /// Interaction logic for PasswordDialog.xaml
    /// </summary>
    public sealed partial class PasswordDialog : UserControlBase
    {
        public PasswordDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OK Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            string decryptedPassword = null;
            try
            {
                // If decryption throws, the stored value itself is used for the comparison below.
                decryptedPassword = global::Utility.Common.MD5.DecryptString(MainWindow.mainWindow.AppSettings.Password, Constants.KeyResource);
            }
            catch (Exception) { decryptedPassword = MainWindow.mainWindow.AppSettings.Password; }
            // string.Equals here is ordinal, so the match is case-sensitive.
            if (currentPasswordBox.Password.Equals(decryptedPassword))
            {
                if (newPasswordBox.Password.Equals(confirmPasswordBox.Password))
                {
                    // An empty new password is stored as String.Empty rather than being encrypted.
                    if (string.IsNullOrEmpty(newPasswordBox.Password))
                        MainWindow.mainWindow.AppSettings.Password = String.Empty;
                    else
                        MainWindow.mainWindow.AppSettings.Password = global::Utility.Common.MD5.EncryptString(newPasswordBox.Password, Constants.KeyResource);
                    // Settings are saved before the success message is shown and the panel is
                    // hidden.
                    global::Utility.Settings.SettingsHelper.Save(MainWindow.mainWindow.AppSettings);
                    MessageBox.Show("Successfully Updated password", "Change password", MessageBoxButton.OK, MessageBoxImage.Information);
                    MainWindow.mainWindow.ConnectionSettings.HidePasswordPanel();
                }
                else
                {
                    MessageBox.Show("New and Confirm password not match.", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                MessageBox.Show("Old password not valid.", "Error!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // This runs after success and after both errors, so the boxes never keep typed
            // passwords once OK is pressed.
            ClearPasswordFields();
        }

        /// <summary>
        /// Clear all password boxes.
        /// </summary>
        public void ClearPasswordFields()
        {
            currentPasswordBox.Password = string.Empty;
            newPasswordBox.Password = string.Empty;
            confirmPasswordBox.Password = string.Empty;
        }

        /// <summary>
        /// Cancel hides the panel without clearing the boxes.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ConnectionSettings.HidePasswordPanel();
        }


    }
}
