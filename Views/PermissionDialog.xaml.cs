/*
 * Flyout that lets the user pick one of three RSPermission levels. On creation it marks the entry
 * that matches the current setting. Setting SelectedItem writes the choice into AppSettings, saves
 * it, asks Pipe to refresh settings, and then closes the flyout in MainWindow's ServerStatus
 * panel. Cancel only closes the flyout.
 */
using System.Collections.Generic;
using System.Linq;
using LoggerdotNET;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Utility.Common;
using UIUtility.Controls;
using Utility.Enums;
using Utility.Settings;
using Utility.Model;
using Utility.IPC;

namespace Views
{
    /// <summary>
    /// Interaction logic for PermissionDialog.xaml
    /// </summary>
    public sealed partial class PermissionDialog : UserControlBase
    {

        private RelayCommand _cancel;
        private RSPermissionModel _selectedItem;
        /// <summary>
        /// Fixed set of display texts paired with permission values; Permissions returns this same
        /// list instance.
        /// </summary>
        private readonly List<RSPermissionModel> _rsPermissions = new List<RSPermissionModel>()
        {
            new RSPermissionModel(DispConstants.Everyone, RSPermission.Public),
            new RSPermissionModel(DispConstants.OnlyMe, RSPermission.OnlyMe),
            new RSPermissionModel(DispConstants.Nobody, RSPermission.Nobody)
        };

        public PermissionDialog()
        {
            InitializeComponent();

            // Only the model's IsSelected flag is set, not SelectedItem, so this step on its own
            // does not run the save path.
            EnableCurrentPermissions();

        }

        private void EnableCurrentPermissions()
        {
            var settings = MainWindow.mainWindow.AppSettings;
            if (settings != null)
            {
                // If the stored permission matches none of the three entries, nothing is marked
                // selected.
                var settingsPermission = Permissions.Where(it => it.RSPermission == settings.RSPermission).FirstOrDefault();
                if (settingsPermission != null)
                {
                    settingsPermission.IsSelected = true;
                }

            }
        }

        /// <summary>
        /// API to update previous flyout control with new permission.
        /// </summary>
        private void UpdatePanelControl()
        {
            var devicePanel = MainWindow.mainWindow.ServerStatus;

            // update the device panel

            devicePanel.pnlBlank.Opacity = 1;
            // Showing and enabling pnlBlank while collapsing pnlContainer is what closes the
            // flyout.
            devicePanel.pnlBlank.IsEnabled = true;
            devicePanel.pnlContainer.Visibility = Visibility.Collapsed;
        }

        public RSPermissionModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
                // Every assignment, including null, runs the change handler; null skips the save
                // but still closes the flyout.
                OnCheckMeOutPermissionChange();
            }
        }

        public List<RSPermissionModel> Permissions => _rsPermissions;

        public ICommand Cancel
        {
            get
            {
                // The command is created once on first access and reused after that.
                if(_cancel == null)
                {
                    _cancel = new RelayCommand(OnCancel);
                }

                return _cancel;
            }
        }

        private void OnCheckMeOutPermissionChange()
        {
            if(SelectedItem != null)
            {
                var settings = MainWindow.mainWindow.AppSettings;
                if(settings != null)
                {
                    // The new value is saved before Pipe.RefreshSettings is called.
                    settings.RSPermission = SelectedItem.RSPermission;
                    //Save Setting
                    SettingsHelper.Save(settings);
                    //Refresh Settings
                    Pipe.RefreshSettings();
                }
            }
            // The flyout closes even when nothing was saved because the item or the settings were
            // null.
            UpdatePanelControl();
        }


        private void OnCancel(object obj)
        {
            // Cancel leaves the stored permission unchanged.
            UpdatePanelControl();
        }
    }
}
