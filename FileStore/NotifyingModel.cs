/*
 * Base class for bindable models: subclasses call OnPropertyChanged with a property name, and the
 * handler is copied first so a concurrent unsubscribe cannot null it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

public class NotifyingModel : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler handler = this.PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(propertyName));
    }
}
