/*
 * Runs the main window of a folder-by-folder file browser: MainModel holds the whole tree,
 * CurrentModel is the folder the list shows, and backHistory is a stack of earlier folders used
 * for back navigation. On load, settings and policies are read and a sync starts; the sync
 * disables the grid until its callback re-enables it on the UI thread. A FileSystemWatcher on the
 * data folder reloads permissions or policies when their files are written, then finds the shown
 * folder again by GUID in the new tree. UpdateButtons recomputes the button states after
 * navigation, selection changes and syncs. The delete and upload actions check the static
 * Permissions first and pass queued items to TransferPanel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using FileStore.Model;
using Utility.Settings;

namespace App.Controls
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public sealed partial class MainWindow : Window, INotifyPropertyChanged
  {
    /// <summary>
    /// Static, so the whole process shares one copy. It is filled in the Loaded handler and read
    /// for DeviceID by the upload button and path-message logic.
    /// </summary>
    internal static NixSettings DeviceSettings;
    /// <summary>
    /// Shared permission flags, reloaded by ReloadModel and by the watcher. DeleteButton_Click and
    /// btnUpload_Click read them before acting.
    /// </summary>
    internal static ClientConfig Permissions;
    private static MainWindow _instance;

    private FileSharingPolicyModel currentModel;
    /// <summary>
    /// Holds the folders left when a subfolder was opened, with the most recent on top. A non-empty
    /// stack means the view is below the root, which shows the back button and is one of the
    /// conditions for enabling upload.
    /// </summary>
    private Stack<FileSharingPolicyModel> backHistory = new Stack<FileSharingPolicyModel>();

    public event PropertyChangedEventHandler PropertyChanged;

    #region Constructor/Deconstructor

    public MainWindow()
    {
      // InitializeComponent must run first because every later step, including the Loaded handler,
      // uses named controls from the XAML.
      InitializeComponent();
      // The OR keeps the protocols already enabled process-wide and adds TLS 1.2 to them.
      EnableTls12();

      // Logger enabled
      SharingPolicyHelper.InitializeLogger();
      // The logger is initialised on the line above, before the first LogInfo call.
      SharingPolicyHelper.LogInfo("FileStore - Started");

      _instance = this;
      // Settings are loaded in the Loaded handler, before ReloadModel, because later button and
      // path logic reads DeviceSettings.DeviceID. SyncFiles runs last because it does nothing
      // until MainModel is set.
      Loaded += (sender, e) =>
      {
        DeviceSettings = SharingPolicyHelper.LoadNixSettings();
        ReloadModel();
        SyncFiles();
      };

      // Start the File system watcher
      StartFileSystemWatcher();
    }
    #endregion

    #region INotifyPropertyChanged implementation

    protected void RaisePropertyChanged(string propertyName)
    {
      // The handler is copied to a local so that an unsubscribe between the null check and the
      // call cannot leave it null.
      var handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion

    public static void EnableTls12()
    {
      // The flag is process-wide, so it affects every WebRequest this process makes after this
      // call.
      ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
    }

    public FileStore.Model.FileSharingPolicyModel MainModel { get; set; }

    public FileSharingPolicyModel CurrentModel
    {
      get => currentModel;
      // Raising CurrentModel makes the ListView binding re-read CurrentModel.subItemsJsonArray.
      set 
      {
        currentModel = value;
        RaisePropertyChanged(nameof(CurrentModel));
      }
    }

    private void StartFileSystemWatcher()
    {
      try
      {
        // Create directory if not exists
        if (!Directory.Exists(AppPaths.DataFolder))
          Directory.CreateDirectory(AppPaths.DataFolder);

        // Create file too
        if (!File.Exists(SharingPolicyHelper.GetPoliciesPath()))
          File.Create(SharingPolicyHelper.GetPoliciesPath()).Dispose();
          
        // The directory and policy file are created above before the watcher is built, because
        // FileSystemWatcher rejects a Path that does not exist. File.Create returns an open
        // stream, and it is disposed at once so the file is not left locked.
        var _fileWatcher = new FileSystemWatcher()
        {
          Path = AppPaths.DataFolder,
          Filter = StringTable.Get(465518929),
          NotifyFilter = NotifyFilters.LastWrite
        };
        // Only LastWrite is watched, so only writes to matching files under the data folder raise
        // Changed, and one save can raise it more than once.
        _fileWatcher.Changed += FileWatcher_Changed;

        _fileWatcher.EnableRaisingEvents = true;
      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }


    private void FileWatcher_Changed(object sender, FileSystemEventArgs e)
    {
      // Watcher events arrive on a thread-pool thread, so the work is queued onto the window's
      // Dispatcher before it touches bound properties and controls.
      Dispatcher.BeginInvoke(new Action(() =>
      {
        try
        {
          string name = e.Name;

          if (name == StringTable.Get(465519396))
          {
            // Services Changed
            MainWindow.Permissions = SharingPolicyHelper.LoadClientConfig();
          }
          else if (name == StringTable.Get(465519377))
          {
            // Only a result with at least one sub-item is applied. A null or empty load leaves the
            // current tree unchanged.
            FileSharingPolicyModel tempModel = SharingPolicyHelper.LoadPolicies(false, null);

            if (tempModel != null && tempModel.subItemsJsonArray != null && tempModel.subItemsJsonArray.Count > 0)
            {
              string customerGuid = SharingPolicyHelper.BuildCustomerToken();
              string deviceGuid = SharingPolicyHelper.BuildDeviceToken();
              // Matches a top-level item whose GUID equals either token. If any item matches, the
              // whole new tree replaces MainModel; otherwise the new items are merged into the
              // existing tree.
              Func<FileSharingPolicyModel, bool> isRootFolder = (FileSharingPolicyModel model) => model.GUID.Equals(customerGuid) || model.GUID.Equals(deviceGuid);

              // For File Service, just update the existing GUIDs and add the missing ones
              if (tempModel.subItemsJsonArray.Any(isRootFolder))
              {
                // Update the File Service Model
                MainModel = tempModel;

                // Update Current model if it exists inside it
                if (CurrentModel != null)
                {
                  // Find the new model 
                  FileSharingPolicyModel newFileService = SharingPolicyHelper.FindByGuid(CurrentModel.GUID, MainModel);

                  // Found the GUID
                  if (newFileService != null)
                  {
                    // Set-up the new FileServiceModel
                    CurrentModel = newFileService;

                    // Keep the queued items that are missing in the new model
                    ObservableCollection<FileSharingPolicyModel> itemsSource = TransferPanel.GetFiles();
                    // Items queued in TransferPanel may not exist in the freshly loaded tree yet.
                    // Re-adding those whose GUID is missing keeps pending items visible in the
                    // current folder's list.
                    if(itemsSource != null && itemsSource.Count > 0)
                    {
                      foreach (FileSharingPolicyModel item in itemsSource)
                      {
                        // For a new model
                        if (CurrentModel.subItemsJsonArray.Where(x => x.GUID == item.GUID).Count() == 0)
                          CurrentModel.subItemsJsonArray.Add(item);
                      }
                    }
                  }
                  else
                  {
                    // The current model does not exist anymore
                    LoadFiles(MainModel.subItemsJsonArray);
                  }
                }
                
              }
              else
              {
                // For any other items, merge the relevant items
                // preserving the rest as it is.
                ObservableCollection<FileSharingPolicyModel> itemsSource = MainModel.subItemsJsonArray;
                // The list is passed by ref, so MergePolicies may replace it. The possibly new
                // reference is the one handed to LoadFiles.
                SharingPolicyHelper.MergePolicies(ref itemsSource, tempModel.subItemsJsonArray);
                
                // Set up the Current Model
                LoadFiles(itemsSource);
              }
            }
          }
        }
        catch (Exception ex)
        {
          // Any failure while applying a reload is logged, and the previously shown tree stays in
          // place.
          SharingPolicyHelper.LogError(ex);
        }
      }));
    }

    /// <summary>
    /// On startup CurrentModel and MainModel are assigned the same root object, so the list first
    /// shows the root's sub-items. UpdateButtons runs while CurrentModel is still null, so the
    /// upload button returns early and keeps its XAML state.
    /// </summary>
    private void ReloadModel()
    {
      try
      {
        // Refresh the buttons
        UpdateButtons();

        // Reload Access
        MainWindow.Permissions = SharingPolicyHelper.LoadClientConfig();

        // Set-up the model
        CurrentModel = MainModel = SharingPolicyHelper.LoadPolicies(true, null);

      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }

    /// <summary>
    /// Assigns the given list as the current folder's contents and clears back history, so the back
    /// button hides and upload stays disabled until a subfolder is opened again.
    /// </summary>
    private void LoadFiles(ObservableCollection<FileSharingPolicyModel> items)
    {
      try
      {
        // Clear History
        ClearBackHistory();

        // Refresh the buttons
        UpdateButtons();

        // Set-up model
        CurrentModel.subItemsJsonArray = items;

        // platform view component changed
        RaisePropertyChanged(nameof(CurrentModel));

      }
      catch(Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }

    /// <summary>
    /// Navigation (into a folder or back out) ends here. UpdateButtons runs after CurrentModel
    /// changes, so the upload button is judged against the folder being entered.
    /// </summary>
    private void ShowFolder(FileSharingPolicyModel currentFolder)
    {
      try{
        CurrentModel = currentFolder;

        // Refresh the buttons
        UpdateButtons();

        // platform view component changed
        RaisePropertyChanged(nameof(CurrentModel));
      }
      catch(Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }

    private void btnUpDirectory_Click(object sender, RoutedEventArgs e)
    {
      // clear search filter
      SearchBox.Clear();

      // Pops one level. If the stack is empty, nothing changes.
      FileSharingPolicyModel lastModel = PopBackHistory();

      // if model exists
      if (lastModel != null)
      {
        // GET THE NEW MODEL 
        FileSharingPolicyModel newFolderModel = SharingPolicyHelper.FindByGuid(lastModel.GUID, MainModel);
        // The popped folder object may come from a tree the watcher has since replaced. Looking it
        // up by GUID in MainModel gets the current instance, and the old object is only used if
        // the GUID is gone.
        if (newFolderModel == null) newFolderModel = lastModel;

        // Refresh Back Folder
        ShowFolder(newFolderModel);

        // Refresh The UI
        ShowHideBottomMessage();
      }
    }

    private void RefreshButton_Click(object sender, RoutedEventArgs e)
    {
      SyncFiles();
    }

    // Just to send back
    private void OnSyncCompleted(string outcome)
    {
      // For UI, all interactions
      Dispatcher.BeginInvoke(new Action(delegate
      {
        // If error happened in the run
        if (outcome.Equals(StringTable.Get(465518738)))
        {
          // A popup is shown only when the callback value equals that table string. Any other
          // value just ends the sync.
          new MessagePopup(outcome).Show();
        }

        // Hide the loading overlay
        LoadingOverlay.Visibility = Visibility.Hidden;

        // UnFreeze grid
        RootGrid.IsEnabled = true;

        // Refresh the buttons
        UpdateButtons();

      }), null);
    }

    private void SelectAllButton_Click(object sender, RoutedEventArgs e)
    {
      // The label is the state: FileList_SelectionChanged sets it to the second string when every
      // item is selected, so a click then unselects all and otherwise selects all.
      if (SelectAllText.Text.Equals(StringTable.Get(465518939)))
      {
        FileList.SelectAll();
        FileList.Focus();
        return;
      }

      FileList.UnselectAll();
    }

    private void FileList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      try
      {
        // The element under the mouse inherits the item's DataContext. A double-click on empty
        // list space resolves to the window itself (DataContext is Self in the XAML), so the cast
        // gives null and nothing opens.
        FileSharingPolicyModel model = ((FrameworkElement)e.OriginalSource).DataContext as FileSharingPolicyModel;
        if (model != null)
        {
          if (model.isFile)
          {
            // Open the downloaded file
            if (model.isFileDownloaded)
              Process.Start(SharingPolicyHelper.BuildFilePath(model.GUID, model.fileExtension));
          }
          else
          {
            // Open the folder
            PushBackHistory(CurrentModel);
            // The current folder is pushed before navigating so the back button can return to it.
            // The double-clicked item is then looked up again in MainModel so the newest copy of
            // that folder is shown.
            FileSharingPolicyModel newFolderModel = SharingPolicyHelper.FindByGuid(model.GUID, MainModel);
            if (newFolderModel == null) newFolderModel = model;

            // ShowHideBottomMessage below runs even when the try block failed, so the path text
            // follows whatever CurrentModel ended up as.
            ShowFolder(newFolderModel);
          }
        }
      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }

      ShowHideBottomMessage();
    }

    /// <summary>
    /// The whole tree's URLs are joined recursively, not just the current folder's. The grid is
    /// disabled and the overlay shown until OnSyncCompleted reverses both.
    /// </summary>
    private void SyncFiles()
    {
      if (MainModel != null)
      {
        string baseUrls = SharingPolicyHelper.JoinRecursiveBaseUrls(MainModel.subItemsJsonArray);
        SharingPolicyHelper.LogInfo("JSON: " + baseUrls);

        // Disable the main grid
        RootGrid.IsEnabled = false;

        // Show the loading overlay
        LoadingOverlay.Visibility = Visibility.Visible;

        SharingPolicyHelper.ValidateClientConfig();

        // Run the sync
        SyncUploader.Upload(XmlRequestBuilder.BuildQueryXml(baseUrls), new Action<string>(OnSyncCompleted));
      }
    }

    private void TransferButton_Click(object sender, RoutedEventArgs e)
    {
      TransferPanel.Visibility = Visibility.Visible;
    }

    private void UpdateButtons()
    {
      UpdateBackButton();
      UpdateMarkForUploadButton();
      UpdateUploadButton();
      UpdateDeleteButton();
    }

    /// <summary>
    /// Enabled only when a segment of the folder URL equals the device ID exactly and the view is
    /// below the root. For example, "a/DEV1/b/" splits into a, DEV1, b and an empty entry, so
    /// DeviceID "DEV1" enables it, but "DEV" does not.
    /// </summary>
    private void UpdateUploadButton()
    {
      if (CurrentModel == null)
        return;

      // Upload only inside the device folder
      if (CurrentModel.s3BaseUrl != null && CurrentModel.s3BaseUrl.Split('/').Contains(DeviceSettings.DeviceID) && backHistory.Count > 0)
      {
        UploadButton.Opacity = 1d;
        UploadButton.IsHitTestVisible = true;
      }
      else
      {
        // Lowered opacity together with IsHitTestVisible false is how disabled buttons look and
        // behave here, matching the initial XAML state.
        UploadButton.Opacity = 0.7;
        UploadButton.IsHitTestVisible = false;
      }
    }

    private void UpdateBackButton()
    {
      if (backHistory != null && backHistory.Count > 0)
        BackButton.Visibility = Visibility.Visible;
      else
        BackButton.Visibility = Visibility.Collapsed;
    }

    private void UpdateMarkForUploadButton()
    {
      if (FileList.SelectedItems != null && FileList.SelectedItems.Count > 0)
      {
        MarkForUploadButton.Opacity = 1d;
        MarkForUploadButton.IsHitTestVisible = true;
      }
      else
      {
        MarkForUploadButton.Opacity = 0.7;
        MarkForUploadButton.IsHitTestVisible = false;
      }
    }

    private void PushBackHistory(FileSharingPolicyModel folder)
    {
      if (backHistory != null)
        backHistory.Push(folder);
    }

    private void ClearBackHistory()
    {
      if (backHistory != null)
        backHistory.Clear();
    }

    /// <summary>
    /// Returns null when there is no earlier folder. btnUpDirectory_Click treats that as a no-op.
    /// </summary>
    private FileSharingPolicyModel PopBackHistory()
    {
      FileSharingPolicyModel lastModel = null;
      if (backHistory != null && backHistory.Count > 0)
        lastModel = backHistory.Pop();

      return lastModel;
    }

    private bool SearchFileTerm(object item)
    {
      if (string.IsNullOrEmpty(SearchBox.Text))
        return true;

      // Case-insensitive substring match on fileName. For example, "rep" matches "Report.pdf".
      return (item as FileSharingPolicyModel).fileName.IndexOf(SearchBox.Text, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private void DeleteButton_Click(object sender, RoutedEventArgs e)
    {
      if (!MainWindow.Permissions.DeletePermission)
      {
        SharingPolicyHelper.ShowNotice(StringTable.Get(465520227));
        return;
      }

      IList selectedItems = FileList.SelectedItems;
      // Selected folders contribute every downloaded file beneath them, so one selected folder can
      // produce a multi-file confirmation.
      List<FileSharingPolicyModel> files = GetDownloadedFiles(selectedItems);

      if (files != null && files.Count > 0)
      {
        MessageDialog dialog;
        if (files.Count == 1)
        {
          string fileName = files[0].fileName;
          string fileSize = SharingPolicyHelper.FormatBytes(files[0].fileSize);
          dialog = new MessageDialog(string.Format(StringTable.Get(465518864), fileName, fileSize));
        }
        else
        {
          string filesCount = files.Count.ToString();
          dialog = new MessageDialog(string.Format(StringTable.Get(465519058), filesCount));
        }

        // Delete the local copies when confirmed
        dialog.AddSubmitted(new EventHandler((s, args) => DeleteLocalFiles(files)));
        dialog.ShowDialog();
        return;
      }

      // Reached when the selection holds no downloaded files, including when GetDownloadedFiles
      // returned null. The notice wording depends on whether one item or several were selected.
      if (selectedItems.Count == 1)
        SharingPolicyHelper.ShowNotice(StringTable.Get(465518990));
      else
        SharingPolicyHelper.ShowNotice(StringTable.Get(465519033));
    }

    private List<FileSharingPolicyModel> GetDownloadedFiles(IList selectedItems)
    {
      // Stays null for an empty selection, and on an exception it returns whatever was gathered so
      // far.
      List<FileSharingPolicyModel> files = null;
      try
      {
        if (selectedItems != null && selectedItems.Count > 0)
        {
          files = new List<FileSharingPolicyModel>();
          for (int i = 0; i < selectedItems.Count; i++)
          {
            FileSharingPolicyModel model = selectedItems[i] as FileSharingPolicyModel;
            if (model == null)
              continue;

            if (model.isFile && model.isFileDownloaded)
            {
              files.Add(model);
            }
            else
            {
              // Anything that is not a downloaded file is walked as a folder. A file with no
              // sub-items adds nothing, and IsFileDownloaded filters the collected files a second
              // time.
              List<FileSharingPolicyModel> subFiles = CollectDownloadedFiles(model, null);
              for (int j = 0; j < subFiles.Count; j++)
              {
                if (SharingPolicyHelper.IsFileDownloaded(subFiles[j]))
                  files.Add(subFiles[j]);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }

      return files;
    }

    /// <summary>
    /// The same list is passed down the recursion, so nested folders append to one result. Any
    /// exception is swallowed and returns the files collected up to that point.
    /// </summary>
    private List<FileSharingPolicyModel> CollectDownloadedFiles(FileSharingPolicyModel folder, List<FileSharingPolicyModel> files)
    {
      if (files == null)
        files = new List<FileSharingPolicyModel>();

      try
      {
        if (folder != null && folder.subItemsJsonArray != null && folder.subItemsJsonArray.Count != 0)
        {
          ObservableCollection<FileSharingPolicyModel> items = folder.subItemsJsonArray;
          for (int i = 0; i < items.Count; i++)
          {
            FileSharingPolicyModel item = items[i];
            if (item.isFile)
            {
              if (item.isFileDownloaded)
                files.Add(item);
            }
            else
            {
              CollectDownloadedFiles(item, files);
            }
          }
        }
      }
      catch (Exception)
      {
      }

      return files;
    }

    public void DeleteLocalFiles(List<FileSharingPolicyModel> files)
    {
      try
      {
        for (int i = 0; i < files.Count; i++)
        {
          FileSharingPolicyModel file = files[i];
          // The local copy's path comes from GUID and extension. Items whose file is already gone
          // are skipped and their state is not reset.
          string filePath = SharingPolicyHelper.BuildFilePath(file.GUID, file.fileExtension);
          if (File.Exists(filePath))
          {
            File.Delete(filePath);

            // Reset the state of the deleted file
            FileSharingPolicyModel model = SharingPolicyHelper.FindByGuid(file.GUID, CurrentModel);
            if (model != null)
            {
              model.UpdateDownloadStatus(false);
              model.Update(FileUpdateFlags.None);
              model.UpdateFileSize(-1d, -1d);
            }
          }
        }
      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }

    /// <summary>
    /// Mirrors CollectDownloadedFiles but gathers files that are not yet downloaded.
    /// </summary>
    private List<FileSharingPolicyModel> CollectPendingFiles(FileSharingPolicyModel folder, List<FileSharingPolicyModel> files)
    {
      if (files == null)
        files = new List<FileSharingPolicyModel>();

      try
      {
        if (folder != null && folder.subItemsJsonArray != null && folder.subItemsJsonArray.Count != 0)
        {
          ObservableCollection<FileSharingPolicyModel> items = folder.subItemsJsonArray;
          for (int i = 0; i < items.Count; i++)
          {
            FileSharingPolicyModel item = items[i];
            if (item.isFile)
            {
              if (!item.isFileDownloaded)
                files.Add(item);
            }
            else
            {
              CollectPendingFiles(item, files);
            }
          }
        }
      }
      catch (Exception)
      {
      }

      return files;
    }

    private void UpdateDeleteButton()
    {
      if (FileList.SelectedItems != null && FileList.SelectedItems.Count > 0)
      {
        DeleteButton.Opacity = 1d;
        DeleteButton.IsHitTestVisible = true;
      }
      else
      {
        DeleteButton.Opacity = 0.7;
        DeleteButton.IsHitTestVisible = false;
      }
    }

    private void tbxSearch_TextChanged(object sender, TextChangedEventArgs e)
    {
      if (CurrentModel.subItemsJsonArray != null)
      {
        // Filter the items view that I will be displaying
        CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(CurrentModel.subItemsJsonArray);

        // Filter it using predicate set up above
        view.Filter = SearchFileTerm;

        // Show a warning message saying nothing to be displayed

        if ((view.Count > 0) || (SearchBox.Text.Length < 1))
        {
          // view.Count counts filtered items. For example, typing "zz" with no match gives 0 with
          // length 2, so the no-results text shows; clearing the box gives length 0, so the list
          // returns.
          CollectionViewSource.GetDefaultView(FileList.ItemsSource).Refresh();
          NoResultsText.Visibility = Visibility.Hidden;
          ListPanel.Visibility = Visibility.Visible;
        }
        else
        {
          NoResultsText.Visibility = Visibility.Visible;
          ListPanel.Visibility = Visibility.Hidden;
        }

      }
    }

    private void MarkForUploadButton_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        IList selectedItems = FileList.SelectedItems;
        if (selectedItems != null && selectedItems.Count > 0)
        {
          ObservableCollection<FileSharingPolicyModel> downloadQueue = new ObservableCollection<FileSharingPolicyModel>();
          for (int i = 0; i < selectedItems.Count; i++)
          {
            FileSharingPolicyModel model = selectedItems[i] as FileSharingPolicyModel;
            if (model == null)
              continue;

            // A file that is not yet downloaded goes straight in. Anything else is walked for
            // pending files, so a downloaded file with no sub-items adds nothing. A file selected
            // together with its parent folder is added once for each.
            if (model.isFile && !model.isFileDownloaded)
            {
              // Upload status and ToUpload are cleared, unlike btnUpload_Click, which sets
              // ToUpload for new local files.
              model.UpdateUploadStatus(false, false);
              model.ToUpload = false;
              downloadQueue.Add(model);
            }
            else
            {
              List<FileSharingPolicyModel> pendingFiles = CollectPendingFiles(model, null);
              for (int j = 0; j < pendingFiles.Count; j++)
              {
                if (!SharingPolicyHelper.IsFileDownloaded(pendingFiles[j]))
                {
                  pendingFiles[j].UpdateUploadStatus(false, false);
                  pendingFiles[j].ToUpload = false;
                  downloadQueue.Add(pendingFiles[j]);
                }
              }
            }
          }

          if (downloadQueue.Count > 0)
          {
            TransferPanel.SetFiles(downloadQueue);
            TransferPanel.Visibility = Visibility.Visible;
          }
          else
          {
            SharingPolicyHelper.ShowNotice(StringTable.Get(465520177));
          }
        }
      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }

    private void FileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      try
      {
        UpdateButtons();

        // Items.Count reflects the filtered view, so selecting every visible match also flips the
        // label.
        if (FileList.Items.Count > 0 && FileList.SelectedItems.Count == FileList.Items.Count)
          SelectAllText.Text = StringTable.Get(465518975);
        else
          SelectAllText.Text = StringTable.Get(465518939);
      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }

    private void ShowHideBottomMessage()
    {
      // default message
      var message = "Please select a file (double click) or folder to open (single click).";

      // Blank relative paths, such as at the root, show only the default message.
      string buildURL = SharingPolicyHelper.GetRelativePath(CurrentModel.s3BaseUrl, DeviceSettings);
      if (string.IsNullOrWhiteSpace(buildURL))
      {
        PathText.Text = message;
      }
      else
      {
        PathText.Text = string.Format(message + "     Current URL Path is:    {0}", buildURL);
      }
    }

    private void btnUpload_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (MainWindow.Permissions.UploadPermission)
        {
          Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();

          Nullable<bool> result = dialog.ShowDialog();
          // ShowDialog returns a nullable bool that is true only when the user confirmed a file.
          if (result == true)
          {
            if (dialog != null && !string.IsNullOrWhiteSpace(dialog.FileName))
            {
              // Get the fileInfo
              System.IO.FileInfo uploadFileInfo = new FileInfo(dialog.FileName);

              FileSharingPolicyModel processFile = new FileStore.Model.FileSharingPolicyModel();

              // The folder URL is used as a prefix, so it must end with a separator. For example,
              // "root/DEV1/docs/" plus "a.txt" gives "root/DEV1/docs/a.txt".
              string targetUrl = CurrentModel.s3BaseUrl + uploadFileInfo.Name;

              processFile.fileExtension = uploadFileInfo.Extension.Trim('.');
              processFile.fileSource = uploadFileInfo.FullName;
              processFile.fileName = uploadFileInfo.Name;
              // Convert.ToInt32 throws OverflowException for a file larger than int.MaxValue
              // bytes, and the catch below logs it.
              processFile.fileSize = Convert.ToInt32(uploadFileInfo.Length);
              // The GUID is derived from the target URL, so the same name in the same folder
              // always yields the same GUID. The duplicate check below relies on that.
              processFile.GUID = SharingPolicyHelper.EncodeBase64(targetUrl);
              processFile.s3BaseUrl = targetUrl;
              processFile.isFile = true;
              processFile.ToUpload = true;

              bool found = false;
              // Is only name duplicated warning
              for (int i = 0; i < CurrentModel.subItemsJsonArray.Count(); i++)
              {
                FileSharingPolicyModel model = CurrentModel.subItemsJsonArray[i];

                // The whole list is scanned without stopping at the first match. Since the GUID
                // already encodes the file name with its extension, the extension comparison only
                // narrows an equal GUID.
                if ((model.GUID == processFile.GUID) && (model.fileExtension == processFile.fileExtension))
                  found = true;
              }

              // Add only if not found
              if (!found)
              {
                // Add to the current directory
                CurrentModel.subItemsJsonArray.Add(processFile);

                // Display One file ready to upload...
                ObservableCollection<FileSharingPolicyModel> uploadCollections = new ObservableCollection<FileSharingPolicyModel>();
                uploadCollections.Add(processFile);

                // Set up a callback when user delete
                TransferPanel.AddItemRemovedHandler(new EventHandler((s, eArgs) =>
                {
                  // The handler reads CurrentModel when it runs, not when it is added, so the item
                  // is removed from whichever folder is shown at that moment. Remove does nothing
                  // if the lookup finds nothing.
                  FileSharingPolicyModel model = SharingPolicyHelper.FindByGuid(((FileSharingPolicyModel)s).GUID, MainModel);
                  // Remove from the list, because it wasn't uploaded
                  CurrentModel.subItemsJsonArray.Remove(model);
                }));

                TransferPanel.SetFiles(uploadCollections);
                TransferPanel.Visibility = Visibility.Visible;
              }
              else
              {
                MessageBox.Show("File " + processFile.fileName + " Already exists!", "File Upload", MessageBoxButton.OK, MessageBoxImage.Warning);
              }
            }
          }
        }
        else
        {
          SharingPolicyHelper.ShowNotice(StringTable.Get(465520452));
        }
      }
      catch (Exception ex)
      {
        SharingPolicyHelper.LogError(ex);
      }
    }

    /// <summary>
    /// The XAML wires this to RootGrid's MouseDown, so a press that bubbles up to the grid clears
    /// the selection. That fires SelectionChanged, which refreshes the buttons.
    /// </summary>
    private void grdPathMessage_MouseDown(object sender, MouseButtonEventArgs e)
    {
      if(FileList != null && FileList.SelectedItems != null && FileList.SelectedItems.Count > 0)
      {
        FileList.UnselectAll();
      }
    }
  }
}
