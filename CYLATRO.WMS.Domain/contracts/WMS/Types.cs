namespace CYLATRO.WMS.Domain.Types.Enums
{
    /// <summary>Which interface a shipping method's labels are created through.</summary>
    public enum VersandSchnittstelle
    {
        Keine = 0,
        Wawi = 1
    }

    /// <summary>Whether a tracking id must be entered for a shipping method.</summary>
    public enum TrackingIdEingabePflicht
    {
        Nein = 0,
        Ja = 1
    }
}

namespace CYLATRO.WMS.Domain.Types.ErrorLog
{
    /// <summary>The process an error log entry belongs to.</summary>
    public enum WmsErrorLogProzesse
    {
        Unbekannt = 0
    }

    public enum WmsErrorLogTyp
    {
        Keine = 0
    }
}

namespace CYLATRO.WMS.Domain.Types.Warenlagerplatz
{
    /// <summary>Standard warehouses and WMS warehouses.</summary>
    public enum WarehouseKind
    {
        Standard = 0,
        Wms = 1
    }
}
