/*
 * A small notice window that shows one message; Show (from Window) opens it without blocking.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Controls
{
    public sealed class MessagePopup : Window
    {
        public MessagePopup(string message)
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(20) };
        }
    }
}
