/*
 * Source-place sub-view for the free replenishment mode. It reuses its base class's selection
 * logic, with INachschub passed as the sammelUmlagerung argument. It hides the other-warehouse and
 * target-place buttons. Reset clears the chosen source place on INachschub and refreshes the
 * instruction text.
 */
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
  public class SelectQuellPlatzSubViewModel : SelectQuellLagerPlatzViewModel
  {
    private readonly INachschub _nachschub;

    public SelectQuellPlatzSubViewModel(
      IPageViewModelParams parameters,
      ILagerPlatzMitBestandServiceRequest selectLagerPlatz,
      INachschub sammelUmlagerung,
      IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest,
      IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest) :
      base(parameters, selectLagerPlatz, sammelUmlagerung, getAllArtikelAufWarenLagerPlatzServiceRequest, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest)
    {
      _nachschub = sammelUmlagerung;

      IsAnderesLagerButtonVisible = false;
      IsZielplatzButtonVisible = false;
    }

    public override void Reset()
    {
      _nachschub.QuellLagerPlatz = null;
      UpdateInstruction();
    }

    /// <summary>
    /// Left empty so the other-warehouse button's visibility is not recomputed here after the
    /// constructor hid it.
    /// </summary>
    protected override void UpdateAnderesLagerButtonVisibility()
    {
    }
  }
}
