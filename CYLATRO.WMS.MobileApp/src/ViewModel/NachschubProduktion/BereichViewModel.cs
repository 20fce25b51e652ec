/*
 * List entry for a production replenishment area. Its title is the area's name. Its details are
 * the area's quantity, formatted by IMengeFormatter and inserted into a localized text.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
  public class BereichViewModel : PreviewModel<BereichForNachschubProduktion>
  {
    private readonly IMengeFormatter _mengeFormatter;

    public BereichViewModel(IBaseViewModelParams parameters, BereichForNachschubProduktion pickBereich, IMengeFormatter mengeFormatter)
      : base(parameters, pickBereich)
    {
      // A missing formatter fails here with ArgumentNullException, not later while building
      // details.
      _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
      DefinedModel = pickBereich;
    }

    protected override string GetDetails()
    {
      string menge = _mengeFormatter?.FormatMenge(DefinedModel.Menge);
      // The formatted quantity is the argument placed into the localized detail text.
      return LocalizationProvider.Localize("NachschubProduktion_Bereich_Detail", menge);
    }

    protected override string GetTitle()
    {
      return DefinedModel.Name;
    }
  }
}
