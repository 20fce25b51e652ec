/*
 * A choice item that carries a typed value. TValue is covariant, so items can be read through a
 * base value type.
 */
using System.ComponentModel;

namespace CYLATRO.MobileApp.Shared.Core.ViewModel.Components
{
    public interface IMultipleChoiceValueItemViewModel<out TValue> : IMultipleChoiceItemViewModel, INotifyPropertyChanged
    {
        TValue Value { get; }
    }
}
