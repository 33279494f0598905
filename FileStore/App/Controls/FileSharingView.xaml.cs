/*
 * The transfer panel: lists the files queued by MainWindow (SetFiles sets the list, GetFiles returns
 * it) with their direction and the model's download, upload and progress state. Remove takes a
 * file off the list and raises the handlers added through AddItemRemovedHandler with the removed
 * file as sender; Close collapses the panel, which MainWindow shows again when files are queued or
 * the transfer button is pressed.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using FileStore.Model;

namespace App.Controls
{
    public sealed partial class FileSharingView : UserControl
    {
        private event EventHandler itemRemoved;

        public FileSharingView()
        {
            InitializeComponent();
        }

        public void SetFiles(ObservableCollection<FileSharingPolicyModel> files)
        {
            QueueList.ItemsSource = files;
        }

        public ObservableCollection<FileSharingPolicyModel> GetFiles()
        {
            return QueueList.ItemsSource as ObservableCollection<FileSharingPolicyModel>;
        }

        public void AddItemRemovedHandler(EventHandler handler)
        {
            itemRemoved += handler;
        }

        void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            FileSharingPolicyModel model = ((FrameworkElement)sender).DataContext as FileSharingPolicyModel;
            ObservableCollection<FileSharingPolicyModel> files = GetFiles();
            if (model == null || files == null || !files.Remove(model))
                return;

            itemRemoved?.Invoke(model, EventArgs.Empty);
        }

        void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }
    }
}
