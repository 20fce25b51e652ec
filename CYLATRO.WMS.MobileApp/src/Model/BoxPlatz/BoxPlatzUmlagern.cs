using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz;

public class BoxPlatzUmlagern : ObservableObject
{
    /// <summary>
    /// Box Platz von denen die Artikel umgelagert werden sollen
    /// </summary>
    public BoxPlatz QuellBox { get; set; }

    /// <summary>
    /// Box Platz denen die Artikel umgelagert werden sollen
    /// </summary>
    public BoxPlatz ZielBox { get; set; }

    /// <summary>
    /// BoxPlatz Key zu dem der Platz angelegt/gesperrt werden soll
    /// </summary>
    public int ZielBoxPlatz { get; set; }
}
