namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects
{
    /// <summary>
    /// Anstatt ein Merkmal per Dll-Versionsabhängigkeit immer dem neusten Stand zu halten, arbeiten die MDE mit festen, magischen Werten.
    /// Damit nicht mit zeitgebundenen Datumswerten gearbeitet werden muss, ist es ggf. nötig, stattdessen den Bereich großer grpc-Fehlercodes zu missbrauchen.
    /// z.B. top = 202999999
    /// bottom = 202000000
    /// => dann einfach einen Wert kleiner 202000000 als Fehlercode von der API zurück liefern!
    /// </summary>
    public enum PicklisteNeuReservierenError
    {
        /// <summary>
        /// The values are fixed codes. Unbekannt and NichtsReserviert are negative, while
        /// TeilmengeReserviert and DarfNichtReserviertWerden are positive.
        /// </summary>
        None = 0,
        Unbekannt = -203000105,
        TeilmengeReserviert = 203000159,
        NichtsReserviert = -203000106,
        DarfNichtReserviertWerden = 203000160
    }
}
