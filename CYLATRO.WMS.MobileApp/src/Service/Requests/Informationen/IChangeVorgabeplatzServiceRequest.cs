/*
 * Request contract keyed by ArtikelId and answered with a Vorgabe; its target is given through the
 * SetVorgabe overloads, not through a property.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface IChangeVorgabeplatzServiceRequest : IServiceObjectRequest<Vorgabe>
{
    int ArtikelId { get; set; }

    void SetVorgabe(string lagerPlatzName);

    void SetVorgabe(WarenLagerBereich warenLagerBereich);
}
