/*
 * Main agent window that holds the state shared with the mailbox window: a static reference to
 * itself, the message collection loaded from SQLite, the current selection, and the online status.
 * The constructor stores the static reference before Initialize runs, because later code,
 * including the mailbox window, reaches this instance through mainWindow. Initialize loads
 * settings, shows the device name, starts an online-status check, loads messages, removes a
 * startup shortcut and starts a timer that repeats the status check. Status checks run off the UI
 * thread and post their UI changes through the dispatcher. The settings panel is filled by copying
 * each NixSettings value into ConnectionSettings.
 */
namespace Views
{
    using LoggerdotNET;
    using QueryLanguage;
    using SQLiteUtility;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.IO;
    using System.Linq;
    using System.ServiceProcess;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;
    using UIUtility.Controls;
    using Utility.Common;
    using Utility.Enums;
    using Utility.IPC;
    using Utility.Settings;

    public sealed partial class MainWindow : WindowBase
    {
        public NixSettings AppSettings;
        private static MainWindow _mainWindow;
        private static MailboxWindow _mailboxView;
        /// <summary>
        /// Set only inside UpdateMarginForSelection and reset before that method returns, so every
        /// call starts with it false.
        /// </summary>
        private static bool hasMessageActive;
        /// <summary>
        /// Static, so StartStatusTimer creates at most one timer. The field keeps the
        /// System.Threading.Timer from being garbage collected.
        /// </summary>
        private static Timer _checkStatusTimer;
        private bool isOnline;
        private Thickness _MailViewMargin;
        /// <summary>
        /// Starts as an empty ChatMessage, and the SelectedMessage setter rejects null, so the
        /// selection is never null.
        /// </summary>
        private ChatMessage selectedMessage = new ChatMessage();
        private ObservableCollection<ChatMessage> _messages = new ObservableCollection<ChatMessage>();
        private bool _mailboxEnable = true;
        private string date_time = string.Empty;
        private string subject = string.Empty;
        private string message = string.Empty;

        public MainWindow()
        {
            this.InitializeComponent();
            _mainWindow = this;
            this.Initialize();
        }

        public bool IsOnline
        {
            get => this.isOnline;
            set  => this.isOnline = value;
        }

        /// <summary>
        /// Enumerates installed services and matches the name without regard to case. Returns false
        /// when no such service exists or it is in any state other than Running.
        /// </summary>
        public static bool NixServiceRunning
        {
            get
            {
                ServiceController controller = (from service in ServiceController.GetServices()
                    where service.ServiceName.Equals("Nix Core Agent", StringComparison.InvariantCultureIgnoreCase)
                    select service).FirstOrDefault<ServiceController>();
                return controller != null && controller.Status == ServiceControllerStatus.Running;
            }
        }

        /// <summary>
        /// mailboxView is non-null only while the mailbox window is open: MailboxButton_Click sets
        /// it and mailboxView_Closing clears it.
        /// </summary>
        public static MainWindow mainWindow =>
            _mainWindow;

        public static MailboxWindow mailboxView
        {
            get =>
                _mailboxView;
            set =>
                _mailboxView = value;
        }

        public Thickness MailViewMargin
        {
            get => this._MailViewMargin;
            set
            {
                this._MailViewMargin = value;
                base.OnPropertyChanged("MailViewMargin");
            }
        }

        /// <summary>
        /// Null assignments are ignored. An accepted message with Unread 1 is set to 0, given the
        /// same BoldFontFace that ProcessQueryResult gives read rows, and the change is stored
        /// through MessageService. The setter calls mailboxView.ShowMessageDetail, so it needs the
        /// mailbox window to be open.
        /// </summary>
        public ChatMessage SelectedMessage
        {
            get => this.selectedMessage;
            set
            {
                if (value != null)
                {
                    this.selectedMessage = value;
                    if (this.selectedMessage.Unread == 1)
                    {
                        this.selectedMessage.Unread = 0;
                        this.selectedMessage.FontProp = "BoldFontFace";
                        MessageService.UpdateStatusRecord(this.selectedMessage.Id, this.selectedMessage.Unread);
                    }
                    this.Message = this.selectedMessage.MessageProp;
                    this.Subject = this.selectedMessage.SubjectProp;
                    this.Date_Time = this.selectedMessage.Time;
                    mailboxView.ShowMessageDetail();
                    base.OnPropertyChanged("SelectedMessage");
                }
            }
        }

        public ObservableCollection<ChatMessage> Messages
        {
            get => this._messages;
            set
            {
                this._messages = value;
                base.OnPropertyChanged("Messages");
            }
        }

        public bool mailboxEnable
        {
            get => this._mailboxEnable;
            set
            {
                this._mailboxEnable = value;
                base.OnPropertyChanged("mailboxEnable");
            }
        }

        public string Date_Time
        {
            get => this.date_time;
            set
            {
                this.date_time = value;
                base.OnPropertyChanged("Date_Time");
            }
        }

        public string Subject
        {
            get => this.subject;
            set
            {
                this.subject = value;
                base.OnPropertyChanged("Subject");
            }
        }

        public string ProductVersion => VersionClass.Version;

        public string Message
        {
            get => this.message;
            set
            {
                this.message = value;
                base.OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// DeleteStartupShortcut and StartStatusTimer run after the UI state is loaded. The timer's
        /// first tick fires immediately, so a second status check starts alongside the one started
        /// by LoadDeviceName.
        /// </summary>
        public void Initialize()
        {
            this.AppSettings = SettingsHelper.Load(null);
            this.LoadDeviceName();
            this.InitMailBox();
            this.DeleteStartupShortcut();
            this.StartStatusTimer();
        }

        private void StartStatusTimer()
        {
            if (_checkStatusTimer == null)
            {
                // A due time of 0 fires the first tick at once; after that, OnTimedEvent runs
                // every 120000 ms, which is two minutes, on a thread-pool thread.
                _checkStatusTimer = new Timer(new TimerCallback(this.OnTimedEvent), null, 0, 120000);
            }
        }

        /// <summary>
        /// Deletes the .url file of that name from the current user's Startup folder if it exists.
        /// Any I/O error is logged and not rethrown, so startup continues.
        /// </summary>
        private void DeleteStartupShortcut()
        {
            string shortcutName = "Nix Agent_2";
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            string shortcutPath = $"{folderPath}\\{shortcutName}.url";
            try
            {
                if (File.Exists(shortcutPath))
                {
                    File.Delete(shortcutPath);
                }
            }
            catch (Exception exception)
            {
                Logger.LogException(exception);
            }
        }

        private void InitMailBox()
        {
            this.UpdateMailboxButton();
            this.LoadMessages();
            MessageService.RefreshUnreadCount();
        }

        /// <summary>
        /// When at least one message is selected, the selection bar shows the count, for example
        /// "Selected ( 2 )", and the mail view gets a 50-pixel bottom margin so the bar does not
        /// cover the list. With no selection, the bar is collapsed and the margin goes back to
        /// zero.
        /// </summary>
        public void UpdateMarginForSelection()
        {
            foreach (ChatMessage message in this.Messages)
            {
                if (message.isSelected)
                {
                    int count = this.GetSelectedCount();
                    mailboxView.SelectionButton.Content = "Selected ( " + count + " )";
                    mailboxView.SelectionBarGrid.Visibility = Visibility.Visible;
                    hasMessageActive = true;
                    break;
                }
            }
            if (!hasMessageActive)
            {
                mailboxView.SelectionBarGrid.Visibility = Visibility.Collapsed;
                this.MailViewMargin = new Thickness(0.0, 0.0, 0.0, 0.0);
            }
            else
            {
                hasMessageActive = false;
                this.MailViewMargin = new Thickness(0.0, 0.0, 0.0, 50.0);
            }
        }

        private int GetSelectedCount()
        {
            int num = 0;
            foreach (ChatMessage message in this.Messages)
            {
                if (message.isSelected)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Can be called from any thread, because all control changes are posted to the dispatcher.
        /// A connected state wins over accessDenied, and only the disconnected case tells access
        /// denied apart from other failures.
        /// </summary>
        public void SetOnlineStatus(bool connected, bool accessDenied)
        {
            base.Dispatcher.BeginInvoke(new Action(delegate ()
            {
                IsOnline = connected;
                if (connected)
                {
                    StatusText.Text = "Connected";
                    StatusText.Foreground = Brushes.Green;
                    this.StatusIcon.Source = new BitmapImage(new Uri("Resources/Icons/online.png", UriKind.RelativeOrAbsolute));
                }
                else if (accessDenied)
                {
                    StatusText.Text = "Not Connected: Access Denied";
                    StatusText.Foreground = Brushes.Red;
                    this.StatusIcon.Source = new BitmapImage(new Uri("Resources/Icons/offline.png", UriKind.RelativeOrAbsolute));
                }
                else
                {
                    StatusText.Text = "Not Connected";
                    StatusText.Foreground = Brushes.Red;
                    this.StatusIcon.Source = new BitmapImage(new Uri("Resources/Icons/offline.png", UriKind.RelativeOrAbsolute));
                }
            }));
        }

        public void UpdateMailboxButton()
        {
            if (this.AppSettings.EnableMailbox)
            {
                MailboxButton.Visibility = Visibility.Visible;
            }
            else
            {
                MailboxButton.Visibility = Visibility.Collapsed;
            }
        }

        public void LoadDeviceName()
        {
            this.DeviceNameText.Text = this.AppSettings.DeviceName;
            this.InitOnlineStatus();
        }

        /// <summary>
        /// Shows the disconnected state right away and then asks for the real status on a new
        /// thread, so the pipe call never blocks the UI. Each timer tick repeats this, so the
        /// status briefly reads Not Connected before the answer arrives.
        /// </summary>
        private void InitOnlineStatus()
        {
            this.SetOnlineStatus(false, false);
            new Thread(new ThreadStart(this.CheckOnlineStatus)).Start();
        }

        public void SyncDeviceName()
        {
            this.DeviceNameText.Text = this.AppSettings.DeviceName;
            this.ConnectionSettings.DeviceName = this.AppSettings.DeviceName;
        }

        public void SyncServerPath()
        {
            this.ConnectionSettings.ServerPath = this.AppSettings.ServerPath;
        }

        private void UpdateDeviceId()
        {
            this.ConnectionSettings.DeviceId = this.AppSettings.DeviceID;
        }

        private void UpdateCompanyID()
        {
            this.ConnectionSettings.AccountId = this.AppSettings.CustomerID;
        }

        /// <summary>
        /// Posts InitSettingsData to the dispatcher so callers on other threads can ask for the
        /// panel to be refreshed from AppSettings.
        /// </summary>
        public void ScheduleSettingsSync()
        {
            base.Dispatcher.BeginInvoke(new Action(this.InitSettingsData));
        }

        private void UpdateEnableUDID()
        {
            this.ConnectionSettings.EnableUDID = this.AppSettings.EnableUDID;
        }

        private void UpdateEnableMailbox()
        {
            this.ConnectionSettings.EnableMailbox = this.AppSettings.EnableMailbox;
        }

        private void UpdateUseHttps()
        {
            this.ConnectionSettings.useHttps = this.AppSettings.UseHttps;
        }

        /// <summary>
        /// The online text is forced to Not Connected only when the panel's NixService flag is off.
        /// Otherwise the last status is kept until the next timer check.
        /// </summary>
        public void HideSettingsPanel()
        {
            this.UpdateMailboxButton();
            if (!this.ConnectionSettings.NixService)
            {
                this.SetOnlineStatus(false, false);
            }
            this.SettingsGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// With no settings object or an empty password, the panel opens directly. Otherwise the
        /// password page is shown first.
        /// </summary>
        internal void SettingsBtn_Click(object sender, RoutedEventArgs e)
        {
            if (this.AppSettings == null || string.IsNullOrEmpty(this.AppSettings.Password))
            {
                this.ApplySettingsToPanel();
            }
            else
            {
                this.ShowPasswordPage();
            }
        }

        /// <summary>
        /// Keeps one mailbox window at a time. A second click brings the existing window to the
        /// front instead of opening another.
        /// </summary>
        private void MailboxButton_Click(object sender, RoutedEventArgs e)
        {
            if (mailboxView == null)
            {
                mailboxView = new MailboxWindow();
                mailboxView.Closing += new CancelEventHandler(this.mailboxView_Closing);
                mailboxView.Show();
            }
            else
            {
                Win32.SwitchToThisWindow(new WindowInteropHelper(mailboxView).Handle, true);
            }
        }

        public void ShowPasswordPage()
        {
            this.PasswordGrid.Visibility = Visibility.Visible;
            // Focus is posted at Render priority so it runs after the grid's visibility change is
            // laid out, because WPF cannot focus an element that is still collapsed.
            base.Dispatcher.BeginInvoke(new Action(this.SetPasswordFocus), DispatcherPriority.Render);
        }

        public void HidePasswordPage()
        {
            this.PasswordGrid.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Copies every setting into the panel, reads the service's running state live, then saves
        /// AppSettings.
        /// </summary>
        public void ApplySettingsToPanel()
        {
            this.SettingsGrid.Visibility = Visibility.Visible;
            this.ConnectionSettings.DeviceName = this.AppSettings.DeviceName;
            this.ConnectionSettings.DeviceId = this.AppSettings.DeviceID;
            this.ConnectionSettings.ServerPath = this.AppSettings.ServerPath;
            this.ConnectionSettings.AccountId = this.AppSettings.CustomerID;
            this.ConnectionSettings.useHttps = this.AppSettings.UseHttps;
            this.ConnectionSettings.EnableMailbox = this.AppSettings.EnableMailbox;
            this.ConnectionSettings.EnableUDID = this.AppSettings.EnableUDID;
            this.ConnectionSettings.nixService = NixServiceRunning;
            SettingsHelper.Save(this.AppSettings, null);
        }

        /// <summary>
        /// Refreshes the unread count and clears every selection flag before the window goes.
        /// Setting mailboxView to null makes the next mailbox click open a fresh window.
        /// </summary>
        private void mailboxView_Closing(object sender, CancelEventArgs e)
        {
            MessageService.RefreshUnreadCount();
            this.ClearSelection();
            mailboxView = null;
        }

        /// <summary>
        /// If no message is flagged, the current selection is deleted when it is one of the
        /// messages. When the deletion covers every message, null is passed, and
        /// RemoveMessagesFromCollection treats that as clear all. For example, with 3 messages and
        /// 3 selected, null is passed; with 2 selected, the list is passed. The final placeholder
        /// assignment shows the detail panels through the setter, so callers recompute visibility
        /// afterward.
        /// </summary>
        public void DeleteSelectedMessages()
        {
            List<ChatMessage> source = Enumerable.ToList<ChatMessage>(from message in this.Messages
                where message.isSelected
                select message);
            // After a delete SelectedMessage is a blank placeholder, not one of the messages.
            if ((source.Count == 0) && (this.SelectedMessage != null) && this.Messages.Contains(this.SelectedMessage))
            {
                source.Add(this.SelectedMessage);
            }
            if (source.Count == this.Messages.Count)
            {
                this.DeleteLocalMessages(null);
            }
            else
            {
                this.DeleteLocalMessages(source);
            }
            this.SelectedMessage = new ChatMessage();
        }

        private void DeleteLocalMessages(List<ChatMessage> messages)
        {
            MessageService.DeleteMessagesByIds(messages);
            this.RemoveMessagesFromCollection(messages);
        }

        /// <summary>
        /// Null means remove everything; otherwise each listed instance is removed by reference.
        /// </summary>
        private void RemoveMessagesFromCollection(List<ChatMessage> messages)
        {
            if (messages == null)
            {
                this.Messages.Clear();
            }
            else
            {
                foreach (ChatMessage message in messages)
                {
                    this.Messages.Remove(message);
                }
            }
        }

        public void ClearSelection()
        {
            foreach (ChatMessage message in this.Messages)
            {
                if (message.isSelected)
                {
                    message.isSelected = false;
                }
            }
        }

        /// <summary>
        /// Settings are saved before shutdown, and shutdown also ends the mailbox window. Any
        /// failure is logged so that closing does not raise an error.
        /// </summary>
        private void mainWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                SettingsHelper.Save(this.AppSettings, null);
                Application.Current.Shutdown();
            }
            catch (Exception exception)
            {
                Logger.LogException(exception);
            }
        }

        /// <summary>
        /// Rows are appended to Messages without clearing it first. The query is built from
        /// SQLQueryString parts, and the newest-first order fixes the list order.
        /// </summary>
        public void LoadMessages()
        {
            DBUtility.ExecuteQuery("SELECT * FROM " + SQLQueryString.MailBoxString + SQLQueryString.NewestFirstOrder, null, null, new DBUtility.DBResult(this.ProcessQueryResult));
        }

        /// <summary>
        /// Reads columns by position: id, time, subject, message, unread. Non-numeric id or unread
        /// text makes Convert.ToInt32 throw. Rows with unread 0 get BoldFontFace and all others get
        /// RegularFontFace. A null reader adds nothing.
        /// </summary>
        private object ProcessQueryResult(SQLiteDataReader rdr)
        {
            if (rdr != null)
            {
                while (rdr.Read())
                {
                    int id = Convert.ToInt32(rdr.GetValue(0).ToString());
                    string time = rdr.GetValue(1).ToString();
                    string subject = rdr.GetValue(2).ToString();
                    string message = rdr.GetValue(3).ToString();
                    int unread = Convert.ToInt32(rdr.GetValue(4).ToString());
                    ChatMessage item = new ChatMessage(id, subject, message, time, unread);
                    if (unread == 0)
                    {
                        item.FontProp = "BoldFontFace";
                    }
                    else
                    {
                        item.FontProp = "RegularFontFace";
                    }
                    this.Messages.Add(item);
                }
                rdr.Close();
            }
            return null;
        }

        private void OnTimedEvent(object o)
        {
            this.InitOnlineStatus();
        }

        /// <summary>
        /// Runs on a worker thread. Any status other than Connected or AccessDenied is shown as
        /// plain Not Connected.
        /// </summary>
        private void CheckOnlineStatus()
        {
            ConnectionStatus deviceStatus = Pipe.GetDeviceStatus();
            if (deviceStatus == ConnectionStatus.Connected)
            {
                this.SetOnlineStatus(true, false);
            }
            else if (deviceStatus == ConnectionStatus.AccessDenied)
            {
                this.SetOnlineStatus(false, true);
            }
            else
            {
                this.SetOnlineStatus(false, false);
            }
        }

        /// <summary>
        /// Copies each setting except the service flag, which only ApplySettingsToPanel reads.
        /// </summary>
        private void InitSettingsData()
        {
            this.SyncDeviceName();
            this.UpdateDeviceId();
            this.UpdateCompanyID();
            this.SyncServerPath();
            this.UpdateEnableMailbox();
            this.UpdateUseHttps();
            this.UpdateEnableUDID();
        }

        private void SetPasswordFocus()
        {
            Keyboard.Focus(this.FocusTarget.passwordBox);
        }

    }
}
