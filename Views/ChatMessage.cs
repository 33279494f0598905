using UIUtility.Models;
using Views;

/// <summary>
/// Message shown in the mailbox list.
/// </summary>
public sealed class ChatMessage : MessageFormatModel
{
    private bool _isSelected;

    public ChatMessage(long id, string sender, string message, string time, int unread) : base(id, sender, message, time, unread)
    {
    }

    public ChatMessage()
    {
    }

    /// <summary>
    /// Selection state; updates the main window layout when changed.
    /// </summary>
    public override bool isSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            MainWindow.mainWindow.UpdateMarginForSelection();
            OnPropertyChanged(nameof(isSelected));
        }
    }
}
