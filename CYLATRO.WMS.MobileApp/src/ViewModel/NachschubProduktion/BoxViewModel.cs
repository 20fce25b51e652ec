/*
 * List entry for a production replenishment box. Its title is a localized text built from the
 * box's place id and order number. Its details put the box's formatted quantity into the same
 * localized text key that areas use.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.ViewModel.Generic;
using CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.NachschubProduktion
{
  public class BoxViewModel : PreviewModel<BoxForNachschubProduktion>
  {
    private readonly IMengeFormatter _mengeFormatter;

    public BoxViewModel(IBaseViewModelParams parameters, BoxForNachschubProduktion pickBox, IMengeFormatter mengeFormatter)
      : base(parameters, pickBox)
    {
      // A missing formatter fails here with ArgumentNullException, not later while building
      // details.
      _mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
      DefinedModel = pickBox;
    }

    protected override string GetDetails()
    {
      string menge = _mengeFormatter?.FormatMenge(DefinedModel.Menge);
      return LocalizationProvider.Localize("NachschubProduktion_Bereich_Detail", menge);
    }

    protected override string GetTitle()
    {
      // Box place id and order number are passed, in that order, as the arguments of the localized
      // title text.
      return LocalizationProvider.Localize("NachschubProduktion_Box_Title", DefinedModel.BoxPlatzId, DefinedModel.AuftragNr);
    }
  }
}
