namespace CYLATRO.WMS.MobileApp.Model.Result;

/// <summary>
/// The values are not in order: LagerplatzTypError is 50 and sits before Error (20), and
/// SubsetUnavailable is 58. Always look up the real value before adding a code so none is used
/// twice.
/// </summary>
public enum InputErrorCode
{
    None = 0,

    /// <summary>
    /// Artikel ist ungültig, zu dem Suchbegriff konnte kein Artikel gefunden werden
    /// </summary>
    ArtikelInvalid = 1,

    /// <summary>
    /// Zwar wurde ein Artikel gefunden allerdings ist dieser inaktiv.
    /// </summary>
    ArtikelInactive = 2,

    /// <summary>
    /// Fehler falls Menge unteilbar ist
    /// </summary>
    ArtikelIndivisibles = 3,

    /// <summary>
    /// Falscher Artikel beim eingeben des passenden Barscans wurde gescannt
    /// z.B. wenn das BoxIn fehlschlägt.
    /// </summary>
    ArtikelWrong = 4,

    /// <summary>
    /// Der Suchbegriff hatte nicht eindeutig einen Artikel ergeben
    /// </summary>
    ArtikelAmbiguous = 5,

    /// <summary>
    /// Der Artikel gehört zu keinem LagerPlatz (ist inaktiv)
    /// </summary>
    LagerArtikelInactive = 6,

    /// <summary>
    /// Vom Benutzer in einem obligatorischen Feld nichts eingegeben
    /// </summary>
    EmptyInputMhd = 7,

    /// <summary>
    /// Das gescnannte MHD ist nicht mehr haltbar
    /// </summary>
    MhdExceeded = 8,

    /// <summary>
    /// Vom Benutzer in einem obligatorischen Feld nichts eingegeben
    /// </summary>
    EmptyInputCharge = 9,

    /// <summary>
    /// Fehler falls man eine negative Zahl angibt
    /// </summary>
    MengeGtNull = 10,

    /// <summary>
    /// Menge nicht abbuchbar. Platz hat zum Beispiel nicht genug abbuchbaren Bestand
    /// </summary>
    MengeError = 11,

    /// <summary>
    /// Geben Menge ein, die größer ist als die geforderte
    /// </summary>
    MengeGtDemanded = 12,

    /// <summary>
    /// Null Stück buchen bei aktivierten Mindermengenhandling wirft eine Warnung
    /// </summary>
    MengeNullOhneMindermengenHandling = 13,

    /// <summary>
    /// Diese Fehlermeldung soll angezeigt werden, wenn der Bestand am
    /// Lagerplatz aufgrund nicht abbuchbarer Chargen/MHD nicht ausreicht.
    /// Der Bestand wird der Charge/MHD zugeordnet.
    /// </summary>
    StockError = 14,

    /// <summary>
    /// Abweichung des Lagerplatz
    /// </summary>
    LagerplatzError = 15,

    /// <summary>
    /// Lagerplatz ist gesperrt, zur Zeit gesperrter Platz
    /// </summary>
    LagerplatzGesperrt = 16,

    /// <summary>
    /// Lagerplatz ist für die Inventur gesperrt
    /// </summary>
    LagerplatzInventurGesperrt = 17,

    /// <summary>
    /// Der Lagerplatz ist inaktiv
    /// </summary>
    LagerplatzInaktiv = 18,

    /// <summary>
    /// Lagerplatz ist gelöscht worden
    /// </summary>
    LagerplatzGeloescht = 19,

    /// <summary>
    /// Lagerplatz kann nicht als Ziel verwendet werden
    /// </summary>
    LagerplatzTypError = 50,

    /// <summary>
    /// General error with no more specific code.
    /// </summary>
    Error = 20,

    /// <summary>
    /// Falsche Box, in welche geboxt wird wurde gescannt ( exisitiert nicht, entsprecht nicht dem folgeboxplatz, wenn einstufige Einlagerung)
    /// </summary>
    BoxWrong = 21,

    /// <summary>
    /// Falsche Box, bei der Boxenfüllung auf Versandboxen.
    /// Box muss zum Auftrag passen
    /// </summary>
    BoxInvalid = 22,

    /// <summary>
    /// Boxplatzwechsel Plaetze gleich.
    /// </summary>
    BoxEqual = 23,

    /// <summary>
    /// Die Anzahl der Seriennummern entspricht nicht der Packmenge
    /// </summary>
    NumberOfSeriennummerWrong = 24,

    /// <summary>
    /// Beim Platzwechsel haben wir einen MHD und einen Chargenartikel geschanned
    /// Das ist nicht möglich
    /// </summary>
    InputChargeNotEmpty = 25,

    /// <summary>
    /// Beim Platzwechsel haben wir einen MHD und einen Chargenartikel geschanned
    /// Das ist nicht möglich
    /// </summary>
    InputMhdNotEmpty = 26,

    /// <summary>
    /// Abweichung der Charge beim Lagerplatzwechsel/Chargenartikelwechsel
    /// </summary>
    ChargeUnavailable = 27,

    /// <summary>
    /// Abweichung des MHD beim Lagerplatzwechsel/Chargenartikelwechsel
    /// </summary>
    MhdUnavailable = 28,

    /// <summary>
    /// Raised when serial numbers were entered where none are expected, the counterpart of
    /// EmptyInputSeriennummern.
    /// </summary>
    SeriennummernNotEmpty = 29,

    /// <summary>
    /// Keine Seriennummer erkannt
    /// </summary>
    EmptyInputSeriennummern = 30,

    /// <summary>
    /// The entered serial number is not known for this article.
    /// </summary>
    SeriennummerNotExisting = 31,

    /// <summary>
    /// Ablieferung ohne Lieferant, Lieferscheinpflicht nicht erfüllt
    /// </summary>
    LieferantKeyEmpty = 32,

    /// <summary>
    /// Der eingegebene Lagerplatz existiert nicht (mehr), wird aufgrund von Serverfehler/Undefinierter Inputprozedur gesetzt
    /// </summary>
    LagerplatzNotFound = 33,

    /// <summary>
    /// Mhd/Charge/Seriennummer Option des Artikels ist nicht aktiv
    /// </summary>
    MhdChargenSeriennummernLizenzNotActive = 34,

    /// <summary>
    /// Mhd Option des Artikels ist nicht aktiv
    /// </summary>
    MhdOptionNotActive = 35,

    /// <summary>
    /// Charge Option des Artikels ist nicht aktiv
    /// </summary>
    ChargeOptionNotActive = 36,

    /// <summary>
    /// Die Buchung darf nicht erfolgen, da der Artikel anderweitig reserviert ist
    /// </summary>
    ReservierteArtikelAufPlatz = 37,

    /// <summary>
    /// Die Pickliste ist nicht mehr aktiv bzw. in einem anderen Prozess
    /// </summary>
    NoLiefArtikel = 38,

    /// <summary>
    /// Kommissionslager (Ladenlokal) hat keine Erlaubnis
    /// </summary>
    FfnWarehouseNotAuthorized = 39,

    /// <summary>
    /// Ungültiger Abweichungswert beim Buchen einer Menge in einem Subset.
    /// </summary>
    SubsetValueLessOrEqualZero = 40,

    /// <summary>
    /// The entered subset value is larger than the base value it is taken from.
    /// </summary>
    SubsetValueHigherAsGroundValue = 41,

    /// <summary>
    /// Abweichung muss kleiner sein als die minimale Abweichung
    /// </summary>
    SubsetValueLessThenMinimum = 42,

    /// <summary>
    /// Der Rest des Subset darf nicht kleiner sein als 0
    /// </summary>
    SubsetRestLessThenZero = 43,

    /// <summary>
    /// Der Rest des Subset darf nicht kleiner sein als die minimale Abweichung
    /// </summary>
    SubsetRestLessThenMinimum = 44,

    /// <summary>
    /// Subsetoption des Artikels ist nicht aktiv.
    /// </summary>
    SubsetOptionNotSet = 45,

    /// <summary>
    /// Das Subset wurde nicht gesetzt bzw. initialisiert.
    /// </summary>
    SubsetNotInitialized = 46,

    /// <summary>
    /// Lizenz für das Subset liegt nicht vor
    /// </summary>
    SubsetNotActive = 47,

    /// <summary>
    /// Keine Subsetmenge eingegeben
    /// </summary>
    EmptyInputSubset = 48,

    /// <summary>
    /// The entered value does not match the base value of the subset.
    /// </summary>
    SubsetValueIsNotGroundValue = 49,

    /// <summary>
    /// Subset nicht am Lagerplatz verfügbar
    /// </summary>
    SubsetUnavailable = 58,

    /// <summary>
    /// Der Barcode der gescannten Box passt nicht zur erwarteten
    /// </summary>
    AutoStoreWrongBinId = 51,

    /// <summary>
    /// Gewünschtes Lagerplatz Ziel liegt nicht im AutoStore
    /// </summary>
    AutoStoreBinDoesNotMatchLagerPlatz = 52,

    /// <summary>
    /// Die gewünschte Box liegt nicht am derzeitigen Port
    /// </summary>
    AutoStoreBinNotOpen = 53,

    /// <summary>
    /// Der Content Code ist veraltet. Dies passiert wenn kein neuer Bestandsabgleich aus AutoStore heraus gestartet wurde
    /// </summary>
    AutoStoreContentCodeMissing = 54,

    /// <summary>
    /// Es gibt keine Box mehr am Port, aber laut WMS besw noch zu kommisionieren. Minmal ein Bestandsgleich aus Autostore erfolgreich ausgeführt?
    /// </summary>
    AutoStoreNoBinInPort = 55,

    /// <summary>
    /// Die Platze der Picklisten wird von auto Store verwaltet, die Box ist aber nicht am Port geöffnet
    /// Prüfen ob überhaupt eine Box am Port ist, ob die richtige am richtigen Platz im richtigen Port liegt.
    /// </summary>
    AutoStoreBinWithoutPort = 56,

    /// <summary>
    /// Zur Mengeneingabe hätte eigentlich gerundet werden müssen, jedoch
    /// kann der Mobile Client diesen Subset-Typ aus technischen Gründen nicht ordnungsgemäß und manipulationssicher behandeln
    /// (Beispielsweise weil der Client zu alt ist).
    /// </summary>
    SubsetNotSupportedByClient = 59,

    /// <summary>
    /// Eine identische Seriennummer existiert für einen Artikel.
    /// </summary>
    SeriennummerExisting = 62,

    /// <summary>
    /// Mehrere identische Seriennummern Ausgebucht im selben Vorgang
    /// </summary>
    SeriennummerDuplicate = 63,

    /// <summary>
    /// Warenannahme: Artikel am Lagerplatz ist mit einem anderen MHD/Charge gebucht
    /// Es kann nur dieser Lagerplatz + MHD/Charge benutzt werden, oder eine anderer Lagerplatz
    /// Information aus Log übernehmen
    /// </summary>
    OtherMhdChargeExist = 65,

    /// <summary>
    /// Warenannahme: Artikel ist am lagerplatz vorhanden
    /// Diese Menge wird um den eingebuchten Wert erhöht
    /// Information aus Log übernehmen.
    /// </summary>
    MhdChargeExist = 66,

    /// <summary>
    /// Warenannahme: Posteingang, der ausgewählte MHD/Charge passt nicht zum Posteingang
    /// Buchungswert wird im Log gespeichert
    /// </summary>
    PostDifferentMhdCharge = 67,

    /// <summary>
    /// Teilbuchung ohne Fehlmengenhandling und Handling, Buchung wird nicht durchgeführt
    /// </summary>
    FehlendeSubsetEingabeOhneFehlmengenHandling = 68,

    /// <summary>
    /// Teilpaketbuchung im Lieferavis
    /// </summary>
    LieferAvisPaketTeilmengen = 69,

    /// <summary>
    /// Lizenz für MHC/S-Nr nicht Aktiv
    /// aber: MHC/S-Nr ist vorhanden
    /// </summary>
    LieferAvisPaketMhdChargenSeriennummernLizenzNotActive = 70,

    /// <summary>
    /// MHD Option des Artikels ist nicht aktiv für den Client
    /// aber: MHD ist vorhanden
    /// </summary>
    LieferAvisPaketMhdNotActive = 71,

    /// <summary>
    /// Charge Option des Artikels ist nicht aktiv für den Client
    /// aber: Charge ist vorhanden
    /// </summary>
    LieferAvisPaketChargenNotActive = 72,

    /// <summary>
    /// Charge/MHC/S-Nr nicht vorhanden/eingegeben
    /// aber: Artikel ist MHC/S-Nr
    /// </summary>
    LieferAvisPaketMhdChargenUndefined = 73,

    /// <summary>
    /// MHD ist abgelaufen
    /// MHD Datum kleiner Heute
    /// anlieferung des abgelaufenen Artikels erfordert pers. Löschung
    /// </summary>
    LieferAvisPaketMhdExceeded = 74,

    /// <summary>
    /// Mehrlieferung ist nicht vorgesehen im Mobile Client.
    /// </summary>
    LieferAvisPaketMehrlieferung = 75,

    /// <summary>
    /// Keine Seriennummer erkannt
    /// </summary>
    LieferAvisPaketSeriennummerUndefined = 76,

    /// <summary>
    /// Seriennummer existiert bereits
    /// </summary>
    LieferAvisPaketSeriennummerExisting = 77,

    /// <summary>
    /// keine Buchung im Log, unbekannte Antwort
    /// </summary>
    LieferAvisPaketUnknownError = 78,
}
