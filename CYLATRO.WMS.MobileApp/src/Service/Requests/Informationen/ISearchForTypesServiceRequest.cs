/*
 * Search contract combining an InfoSearchType array, a Query string and an InfoSearchMatch,
 * answered with an InfoSearchResult.
 */
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Info;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen;

public interface ISearchForTypesServiceRequest : IServiceObjectWithListRequest<InfoSearchResult>
{
    InfoSearchType[] Types { get; set; }

    string Query { get; set; }

    InfoSearchMatch Match { get; set; }
}
