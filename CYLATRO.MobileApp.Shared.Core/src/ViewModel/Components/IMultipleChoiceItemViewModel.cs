/*
 * One choice in a multiple-choice list: a title and a settable Selected flag, with change
 * notification.
 */
using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Components
{
    public interface IMultipleChoiceItemViewModel : INotifyPropertyChanged
    {
        string Title { get; }

        bool Selected { get; set; }
    }
}
