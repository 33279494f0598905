/*
 * Confirmation dialog for the import/export footer: both buttons close the footer's export panel,
 * and only Continue then starts the default configuration.
 */
using System.Windows;
using System.Windows.Controls;
using UIUtility.Controls;

namespace Views
{
    public sealed partial class DialogPage : UserControlBase
    {
        public DialogPage()
        {
            InitializeComponent();
        }

        private void ContinueAnyWay_Click(object sender, RoutedEventArgs e)
        {
            ImportExportView footer = MainWindow.mainWindow.Footer;
            // The panel is hidden before the default configuration starts.
            footer.HideExportPanel();
            footer.StartDefaultConfiguration();
        }

        private void Abort_Click(object sender, RoutedEventArgs e)
        {
            AbortForRecoveryMode();
        }

        private void AbortForRecoveryMode()
        {
            MainWindow.mainWindow.Footer.HideExportPanel();
        }
    }
}
