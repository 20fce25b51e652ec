/*
 * Looks up one WarenLagerPlatz by name, with a CheckActive flag passed along in the request.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;


namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface ILagerPlatzServiceRequest : IServiceObjectRequest<WarenLagerPlatz>
{
    string Name { get; set; }
    bool CheckActive { get; set; }
}
