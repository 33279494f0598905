using System.Windows;
using UIUtility.Controls;

namespace Views
{
    /// <summary>
    /// The main window's device area; opens the remote-support permission choice, which returns
    /// here through PermissionDialog.UpdatePanelControl.
    /// </summary>
    public sealed partial class DevicePanel : UserControlBase
    {
        public DevicePanel()
        {
            InitializeComponent();
        }

        private void Permission_Click(object sender, RoutedEventArgs e)
        {
            pnlBlank.Opacity = 0.5;
            pnlBlank.IsEnabled = false;
            pnlContainer.Children.Clear();
            pnlContainer.Children.Add(new PermissionDialog());
            pnlContainer.Visibility = Visibility.Visible;
        }
    }
}
