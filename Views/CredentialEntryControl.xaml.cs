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
            FirstTextBox.Clear();
            SecondTextBox.Clear();
        }

        private void Send_Click(object sender, RoutedEventArgs e)
        {
            MessageService.QueueSendMessage(FirstTextBox.Text, SecondTextBox.Text);
            MainWindow.mailboxView.HideComposer();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.mailboxView.HideComposer();
        }
    }
}
