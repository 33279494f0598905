using System.ComponentModel;

namespace UIUtility.Models
{
    /// <summary>
    /// A mailbox message: its id, sender (Subject), text, time, unread flag and the font it is shown in.
    /// </summary>
    public class MessageFormatModel : INotifyPropertyChanged
    {
        private int unread;
        private string fontProp;

        public MessageFormatModel()
        {
        }

        public MessageFormatModel(long id, string sender, string message, string time, int unread)
        {
            Id = id;
            Subject = sender;
            Message = message;
            Time = time;
            Unread = unread;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public long Id { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public string Time { get; set; }

        public string SubjectProp => Subject;
        public string MessageProp => Message;

        public int Unread
        {
            get { return unread; }
            set
            {
                unread = value;
                OnPropertyChanged(nameof(Unread));
            }
        }

        public string FontProp
        {
            get { return fontProp; }
            set
            {
                fontProp = value;
                OnPropertyChanged(nameof(FontProp));
            }
        }

        public virtual bool isSelected { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
