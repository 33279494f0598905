using System.ComponentModel;
using System.Windows.Controls;

namespace UIUtility.Controls
{
    /// <summary>
    /// A user control that tells its bindings when a property changes.
    /// </summary>
    public class UserControlBase : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
