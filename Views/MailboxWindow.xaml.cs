/*
 * Shows the mailbox as a second window that reads and changes the message state held by the main
 * window, reached through MainWindow.mainWindow. When it loads, the window sets its data context
 * to the main window, loads its button icons, picks which panels to show, and sizes itself to the
 * primary monitor. Button handlers call the main window to delete messages or clear the selection,
 * then recompute panel visibility, because the main window's SelectedMessage setter only ever
 * shows the detail panels. The compose panel toggles the shared mailboxEnable flag while it is
 * open.
 */
namespace Views
{
    using Microsoft.Win32;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using UIUtility.Controls;

    public sealed partial class MailboxWindow : WindowBase
    {
        public MailboxWindow()
        {
            this.InitializeComponent();
            this.Loaded += this.Window_Loaded;
            // SystemEvents is static and keeps a reference to this handler, so the Closed handler
            // detaches it. This stops a closed window from being resized and lets it be collected.
            SystemEvents.DisplaySettingsChanged += new EventHandler(this.DisplaySettingsChanged);
            this.Closed += (sender, e) => SystemEvents.DisplaySettingsChanged -= this.DisplaySettingsChanged;
        }

        /// <summary>
        /// Keeps the window matched to the primary monitor's maximized size, less 16 pixels on each
        /// axis. For example, a maximized size of 1936x1056 gives a 1920x1040 window.
        /// </summary>
        private void DisplaySettingsChanged(object sender, EventArgs e)
        {
            base.Width = (SystemInformation.PrimaryMonitorMaximizedWindowSize.Width) - 16;
            base.Height = (SystemInformation.PrimaryMonitorMaximizedWindowSize.Height) - 16;
        }

        /// <summary>
        /// Only msg value 36 is marked handled, and that case is passed to OnGetMinMaxInfo; every
        /// other message is left for default processing. The return value is always IntPtr.Zero.
        /// </summary>
        public static IntPtr HandleWindowMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 36)
            {
                OnGetMinMaxInfo(hwnd, lParam);
                handled = true;
            }
            return IntPtr.Zero;
        }

        public static void OnGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshMailbox();
        }

        public void RefreshMailbox()
        {
            // HandleBindings is queued on the dispatcher rather than run inline, so the data
            // context is set after the rest of this method and the Loaded event finish.
            base.Dispatcher.BeginInvoke(new Action(this.HandleBindings), new object[0]);
            this.SetButtonImages();
            this.UpdateVisibility();
            base.Width = (SystemInformation.PrimaryMonitorMaximizedWindowSize.Width) - 16;
            base.Height = (SystemInformation.PrimaryMonitorMaximizedWindowSize.Height) - 16;
        }

        /// <summary>
        /// Picks one of three states. With no messages, only the empty-mailbox text shows. With
        /// messages but no real selection, the list and the no-selection text show. With a
        /// selection, the list and both detail grids show.
        /// </summary>
        public void UpdateVisibility()
        {
            if (MainWindow.mainWindow.Messages.Count == 0)
            {
                this.MessageListHost.Visibility = Visibility.Collapsed;
                this.EmptyMailboxText.Visibility = Visibility.Visible;
            }
            else
            {
                this.MessageListHost.Visibility = Visibility.Visible;
                this.EmptyMailboxText.Visibility = Visibility.Collapsed;
                if (this.HasSelectedMessage())
                {
                    this.MessageViewGrid.Visibility = Visibility.Visible;
                    this.MessageDetailGrid.Visibility = Visibility.Visible;
                    this.NoSelectionText.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.MessageViewGrid.Visibility = Visibility.Collapsed;
                    this.MessageDetailGrid.Visibility = Visibility.Collapsed;
                    this.NoSelectionText.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// After a delete the main window stores a fresh ChatMessage as its selection. A message
        /// whose Message, Time and Subject are all null therefore counts as no selection, the same
        /// as null.
        /// </summary>
        public bool HasSelectedMessage()
        {
            ChatMessage selectedMessage = MainWindow.mainWindow.SelectedMessage;
            if ((selectedMessage == null) || ((selectedMessage.Message == null) && ((selectedMessage.Time == null) && (selectedMessage.Subject == null))))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called from MainWindow's SelectedMessage setter. It shows the detail panels without
        /// checking whether the selection is real.
        /// </summary>
        public void ShowMessageDetail()
        {
            this.MessageViewGrid.Visibility = Visibility.Visible;
            this.MessageDetailGrid.Visibility = Visibility.Visible;
            this.NoSelectionText.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The images load as relative pack resources from the application's
        /// Resources/Icons/Mailbox folder. A new Image is built for each button because one WPF
        /// element can only be the content of one parent.
        /// </summary>
        public void SetButtonImages()
        {
            Image refreshImage = new Image();
            Image markAsReadImage = new Image();
            Image deleteImage = new Image();
            Image newImage = new Image();
            refreshImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Resources/Icons/Mailbox/refresh2.png", UriKind.Relative));
            markAsReadImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Resources/Icons/Mailbox/markasread.png", UriKind.Relative));
            deleteImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Resources/Icons/Mailbox/delete2.png", UriKind.Relative));
            newImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Resources/Icons/Mailbox/new2.png", UriKind.Relative));
            this.ComposeButton.Content = newImage;
            this.DeleteButton.Content = deleteImage;
            this.CloseButton.Content = refreshImage;
            this.ClearButton.Content = markAsReadImage;
        }

        private void CloseMailboxViewClick(object sender, RoutedEventArgs e)
        {
            base.Close();
        }

        private void Message_List_View_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.MessageList.UnselectAll();
        }

        private void DeleteSelectedButton_Click(object sender, RoutedEventArgs e)
        {
            // UpdateMarginForSelection runs after the delete so the selection bar and bottom
            // margin match the smaller collection. UpdateVisibility then hides the detail panels
            // that the delete's placeholder selection made visible.
            MainWindow.mainWindow.DeleteSelectedMessages();
            MainWindow.mainWindow.UpdateMarginForSelection();
            this.UpdateVisibility();
        }

        private void CancelSelectionButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.ClearSelection();
            MainWindow.mainWindow.UpdateMarginForSelection();
        }

        /// <summary>
        /// Does the same delete as DeleteSelectedButton_Click but leaves the selection bar and
        /// margin as they are.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mainWindow.DeleteSelectedMessages();
            this.UpdateVisibility();
        }

        private void ComposeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Composer.ClearFields();
            this.ShowComposeSubject();
        }

        /// <summary>
        /// Fills the subject box from the current selection. MainWindow's setter ignores null and
        /// the field starts as a new ChatMessage, so SelectedMessage is never null here.
        /// mailboxEnable stays false until HideComposer sets it back.
        /// </summary>
        public void ShowComposeSubject()
        {
            string subjectProp = MainWindow.mainWindow.SelectedMessage.SubjectProp;
            this.Composer.SubjectTextBox.Text = subjectProp;
            this.ComposePanelHost.Visibility = Visibility.Visible;
            MainWindow.mainWindow.mailboxEnable = false;
        }

        public void HideComposer()
        {
            this.ComposePanelHost.Visibility = Visibility.Collapsed;
            MainWindow.mainWindow.mailboxEnable = true;
        }

        /// <summary>
        /// Clears both composer text boxes directly, then refills the subject from the selection
        /// the same way the compose button does.
        /// </summary>
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            this.Composer.MessageTextBox.Clear();
            this.Composer.SubjectTextBox.Clear();
            this.ShowComposeSubject();
        }

        /// <summary>
        /// The XAML bindings in this window resolve against MainWindow properties such as Messages,
        /// Subject, Message, Date_Time and MailViewMargin.
        /// </summary>
        private void HandleBindings()
        {
            base.DataContext = MainWindow.mainWindow;
        }
    }
}
