using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    /// <summary>
    /// View model interface for the <see cref="SubsetInputView" />
    /// </summary>
    public interface ISubsetInputViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Current Artikel selection
        /// </summary>
        int ArtikelId { get; }

        /// <summary>
        /// Current Stueckzahl that was entered.
        /// </summary>
        decimal Stueckzahl { get; }

        /// <summary>
        /// Call to notify the parent <see cref="SubsetInputView" /> after the user finished the input.
        /// </summary>
        /// <param name="subsetInput">Indicates whether the user and accepted the input or cancelled (which results in <see cref="SubsetInputResult.Cancelled" />)</param>
        void SubsetInputFinished(SubsetInputResult subsetInput);
    }
}
