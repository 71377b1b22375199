using System.Collections.Generic;
using System.ComponentModel;

namespace Dorlaren.xSyncUILib.UI
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged when a property really changes.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs from the field;
        /// returns whether it did.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
