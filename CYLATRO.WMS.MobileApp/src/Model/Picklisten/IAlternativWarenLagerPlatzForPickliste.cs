namespace CYLATRO.WMS.MobileApp.Model.Picklisten;

/// <summary>
/// Implemented by places that can be checked against a pick list template before they are offered
/// as an alternative.
/// </summary>
public interface IAlternativWarenLagerPlatzForPickliste
{
    /// <summary>
    /// Gibt an, ob die Daten des Lagerplatz auf die Pickliste passt.
    /// Falls false, nach Lagerplatz anderweitig suchen.
    /// </summary>
    /// <value>
    /// Wenn true, darf der Lagerplatz so übernommen werden.
    /// Falls false, nach Lagerplatz anderweitig suchen.
    /// </value>
    public bool MatchPicklistenVorlage { get; }
}
