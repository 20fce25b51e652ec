namespace CYLATRO.WMS.MobileApp.Model.Info;

/// <summary>
/// Values are implicit, so the member order fixes the numbers; append new types at the end only.
/// </summary>
public enum InfoSearchType
{
    Artikel,

    /// <summary>
    /// Lagerplatz im allgeinen: Es wird nicht gesagt um welchen typ es sich handelt, sondern es wird nur der name angegeben
    /// </summary>
    LagerPlatz,

    BoxPlatz,

    Kunde,

    Auftrag,

    /// <summary>
    /// Lagerkommentar eines Artikels.
    /// </summary>
    LagerKommentar,
}
