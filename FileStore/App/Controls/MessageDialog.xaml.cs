/*
 * A confirm/cancel window that shows a message. Confirm raises the handlers registered through
 * AddSubmitted and then closes; cancel only closes. A left-button press anywhere on the window drags
 * it.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace App.Controls
{
    /// <summary>
    /// Interaction logic for MessageDialog.xaml
    /// </summary>
    public sealed partial class MessageDialog : Window
    {
        /// <summary>
        /// The event is private, so outside code can subscribe only through AddSubmitted and
        /// RemoveSubmitted; it is raised only by the confirm button, not when the window closes in
        /// other ways.
        /// </summary>
        private event EventHandler submitted;

        public MessageDialog(string message)
        {
            InitializeComponent();
           
            messageText.Text = message;
        }

        public void AddSubmitted(EventHandler handler)
        {
            submitted += handler;
        }

        public void RemoveSubmitted(EventHandler handler)
        {
            submitted -= handler;
        }

        void ClickOKBtn()
        {
            Close();
        }

        void submitBtn_Click(object sender, RoutedEventArgs e)
        {
            if (submitted != null)
            {
                // Handlers receive null event args, not EventArgs.Empty.
                submitted(this, null);
            }

            // Close runs after the handlers, so they still see the dialog open.
            ClickOKBtn();
        }

        void cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            ClickOKBtn();
        }

        void CaptionBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, which this MouseLeftButtonDown handler
            // ensures.
            DragMove();
        }
    }
}
