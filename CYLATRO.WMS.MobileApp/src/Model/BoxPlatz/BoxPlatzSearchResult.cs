/*
 * Box slot search hit that adds the WarenlagerPlatz text.
 */
namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz;

public class BoxPlatzSearchResult : BoxPlatz
{
    public string WarenlagerPlatz { get; set; }
}
