/*
 * Bindable script model holding an observable collection of Step objects, created empty so callers
 * can add steps at once.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace IDEA.UI.PrismTestApp.ViewModels
{
    public class Script : BindableBase
    {
        #region Properties
        private ObservableCollection<Step> _steps;

        public ObservableCollection<Step> Steps
        {
            get => _steps;
            // Replacing the whole collection raises PropertyChanged so bound views pick up the new
            // instance.
            set => SetProperty(ref _steps, value);
        }
        #endregion

        public Script()
        {
            Steps = new ObservableCollection<Step>();
        }

    }
}
