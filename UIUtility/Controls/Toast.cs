using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace UIUtility.Controls
{
    /// <summary>
    /// Shows a short message in a small window that closes itself after a few seconds.
    /// </summary>
    public static class Toast
    {
        private static readonly TimeSpan Duration = TimeSpan.FromSeconds(3);

        public static void ShowToast(string message)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var toast = new Window
                {
                    Content = new TextBlock { Text = message, Margin = new Thickness(16), TextWrapping = TextWrapping.Wrap },
                    SizeToContent = SizeToContent.WidthAndHeight,
                    MaxWidth = 400,
                    WindowStyle = WindowStyle.None,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen,
                    ShowInTaskbar = false,
                    ShowActivated = false,
                    Topmost = true
                };
                var timer = new DispatcherTimer { Interval = Duration };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    toast.Close();
                };
                toast.Show();
                timer.Start();
            }));
        }
    }
}
