/*
 * Looks up a WarenLagerPlatzWithMenge by name; unlike ILagerPlatzServiceRequest, it has no
 * CheckActive flag.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;


namespace CYLATRO.WMS.MobileApp.Service.Requests;
public interface ILagerPlatzWithMengeServiceRequest : IServiceObjectRequest<WarenLagerPlatzWithMenge>
{
    string Name { get; set; }
}
