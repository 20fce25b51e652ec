/*
 * Lists user rights as fixed integers in an MDE group and a PACKTISCH_MDE group whose members
 * largely mirror it under separate numbers. Each member's explicit value, not its position, sets
 * its integer, so sub-rights added later sit next to their parent even though their numbers are
 * much higher.
 */
namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects
{
    /// <summary>
    /// Not marked [Flags], and the values are not powers of two, so rights cannot be combined by
    /// OR: MDE (46) | MDE_Info (47) yields 47, which is just MDE_Info.
    /// </summary>
    public enum BenutzerRecht
    {
        /// <summary>
        /// As 0, None is what default(BenutzerRecht) and any unset field of this type hold.
        /// </summary>
        None = 0,
        MDE = 46,
        MDE_Info = 47,
        MDE_Minusbuchung = 48,
        MDE_Plusbuchung = 49,
        MDE_Umlagerung = 50,
        MDE_Inventur = 51,
        MDE_Einlagerung = 52,
        MDE_Wareneingang = 53,
        MDE_Sammelkommissionierung = 54,
        MDE_Sammelkommissionierung_FehlbestandAusbuchen = 55,
        MDE_Sammelkommissionierung_MengeNichtReservieren = 56,
        /// <summary>
        /// Grouped with the values 54 to 56 by name only; any ordering or range check on the
        /// integer would separate it from its group.
        /// </summary>
        MDE_Sammelkommissionierung_PicklisteAnlegen = 566,
        MDE_Sammelkommissionierung_PicklisteLöschen = 683,
        MDE_Sammelkommissionierung_ArtikelnummerUebernehmen = 775,
        /// <summary>
        /// Parent of the MDE_RollendeKommi_ members, but the prefixes differ, so matching rights by
        /// name prefix would not link them.
        /// </summary>
        MDE_Rollkomm = 57,//Rollende Kommissionierung
        MDE_RollendeKommi_FehlbestandAusbuchen = 58,
        MDE_RollendeKommi_MengeNichtReservieren = 59,
        MDE_RollendeKommi_PicklisteAnlegen = 567,
        MDE_RollendeKommi_PicklisteLöschen = 684,
        MDE_RollendeKommi_ArtikelnummerUebernehmen = 777,
        MDE_RollendeKommi_TransferBoxAtTheEnd = 857,
        MDE_Inventur_OhneReihenfolge = 68,
        MDE_BOXEN_FUELLEN = 167,
        MDE_MassenUmlagerung = 198,
        MDE_MassenUmlagerung_KomplettenPlatz = 199,
        MDE_MassenUmlagerung_KomplettenWagen = 200,
        MDE_Einlagerung_KomplettenPlatz = 201,
        MDE_MassenUmlagerung_Lager_Direkt = 311,
        MDE_MassenUmlagerung_Lager_Strecke = 312,
        MDE_ARTIKELZUSTAND = 322,
        MDE_NACHSCHUB = 353,
        MDE_MANUELLE_WORKFLOWS = 545,//Manuelle Workflows
        MDE_FreierWE = 564, //Freier Wareneingang
        MDE_SelectPlatzByTouch = 568, //QR-Code oder RFID-Tag am Lagerplatz scannen
        MDE_Inventur_anlegen = 595,  //neue Inventur anlegen
        MDE_Inventur_buchen = 596, //Inventur buchen
        MDE_Retoure = 619,
        MDE_Retoure_Bearbeiten = 620,
        MDE_Retoure_StatusSetzen = 621,
        MDE_Retoure_Löschen = 622,
        MDE_Retoure_KommentarExtern = 623,
        MDE_Mengeneingabe_Enabled = 639,
        MDE_Info_BoxTauschen = 657,
        MDE_NachschubProduktion = 671,
        MDE_LaufendeInventur = 686,
        MDE_LaufendeInventurSkip = 687,
        MDE_TransferBox = 856,

        // Packtisch
        PACKTISCH_MDE = 598,
        /// <summary>
        /// These PACKTISCH_MDE members are values distinct from their MDE counterparts, e.g.
        /// PACKTISCH_MDE_Inventur is 602 while MDE_Inventur is 51, so holding one right does not
        /// match the other.
        /// </summary>
        PACKTISCH_MDE_Informationen = 599,
        PACKTISCH_MDE_Minusbuchung = 600,
        PACKTISCH_MDE_Plusbuchung = 601,
        PACKTISCH_MDE_Inventur = 602,
        PACKTISCH_MDE_InventurAnlegen = 603,
        PACKTISCH_MDE_InventurBuchen = 604,
        PACKTISCH_MDE_Einlagerung = 605,
        PACKTISCH_MDE_Wareneingang = 606,
        PACKTISCH_MDE_FreierWareneingang = 607,
        PACKTISCH_MDE_Sammelkommissionierung = 608,
        PACKTISCH_MDE_SammelkommissionierungFehlbestandAusbuchen = 609,
        PACKTISCH_MDE_SammelkommissionierungPicklisteAnlegen = 611,
        PACKTISCH_MDE_SammelkommissionierungPicklisteLöschen = 685,
        PACKTISCH_MDE_SammelkommissionierungArtikelnummerUebernehmen = 776,
        PACKTISCH_MDE_BoxenFuellen = 612,
        PACKTISCH_MDE_Sammelumlagerung = 613,
        PACKTISCH_MDE_Sammelumlagerung_Direkt = 614,
        PACKTISCH_MDE_Sammelumlagerung_Strecke = 615,
        PACKTISCH_MDE_Artikelzustand = 616,
        PACKTISCH_MDE_ManuelleWorkflows = 617,
        PACKTISCH_MDE_Retoure = 672,
        PACKTISCH_MDE_Retoure_Bearbeiten = 673,
        PACKTISCH_MDE_Retoure_StatusSetzen = 674,
        /// <summary>
        /// Spelled Loeschen, while MDE_Retoure_Löschen and the Pickliste members use Löschen;
        /// name-based lookups must use each spelling as written.
        /// </summary>
        PACKTISCH_MDE_Retoure_Loeschen = 675,
        PACKTISCH_MDE_Retoure_KommentarExtern = 676
    }
}
