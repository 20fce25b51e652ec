/*
 * Requests AdditionalOptions. It takes arrays of print template set types and workflow object ids,
 * so several of each can be queried in one call.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Drucken;


namespace CYLATRO.WMS.MobileApp.Service.Requests;

public interface IGetAdditionalOptionsServiceRequest : IServiceObjectRequest<AdditionalOptions>
{
    VorlagensetTyp[] DruckVorlagensetTyp { get; set; }
    WorkflowObjectId[] WorkflowObjectKey { get; set; }
}
