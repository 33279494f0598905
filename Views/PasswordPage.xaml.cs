/*
 * Password gate in front of the settings: the stored password is turned back with
 * MD5.DecryptString and Constants.KeyResource and compared with the entered text. A match hides
 * the page and fills the settings panel, and the box is cleared on every outcome.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UIUtility.Controls;
using Utility.Common;

namespace Views
{
    public sealed partial class PasswordPage : UserControlBase
    {
        public PasswordPage()
        {
            InitializeComponent();
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            // Decrypted on every click, even when the box is empty.
            string pwd = MD5.DecryptString(MainWindow.mainWindow.AppSettings.Password, Constants.KeyResource);
            // An empty box does nothing, and the page stays open.
            if (!string.IsNullOrEmpty(passwordBox.Password))
            {
                if (pwd.Equals(passwordBox.Password))
                {
                    MainWindow.mainWindow.HidePasswordPage();
                    MainWindow.mainWindow.ApplySettingsToPanel();
                    ClearPasswordBox();
                }
                else
                {
                    // A wrong entry also closes the page, so the user has to open it again to
                    // retry.
                    MainWindow.mainWindow.HidePasswordPage();
                    ClearPasswordBox();
                    MessageBox.Show("Wrong Password Try Again!", "Nix Agent", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.HidePasswordPage();
            ClearPasswordBox();
        }

        private void ClearPasswordBox()
        {
            passwordBox.Password = string.Empty;
        }
    }
}
