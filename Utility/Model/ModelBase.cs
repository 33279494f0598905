/*
 * Base class for models that report property changes; OnPropertyChanged does nothing when no
 * handler is subscribed.
 */
using System.ComponentModel;

namespace Utility.Model
{
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
