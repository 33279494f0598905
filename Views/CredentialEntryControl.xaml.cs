using System.Windows;
using UIUtility.Controls;

namespace Views
{
    /// <summary>
    /// The mailbox's composer: a subject and a message, sent through MessageService.
    /// </summary>
    public sealed partial class CredentialEntryControl : UserControlBase
    {
        public CredentialEntryControl()
        {
            InitializeComponent();
        }

        public void ClearFields()
        {
            SubjectTextBox.Clear();
            MessageTextBox.Clear();
        }

        private void Send_Click(object sender, RoutedEventArgs e)
        {
            MessageService.QueueSendMessage(SubjectTextBox.Text, MessageTextBox.Text);
            MainWindow.mailboxView.HideComposer();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mailboxView.HideComposer();
        }
    }
}
