using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Selbetra.ViewModels
{
    /// <summary>
    /// Base of every view model: pages and views bind to it, and each property setter raises
    /// OnPropertyChanged with its name.
    /// </summary>
    public abstract class IViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
