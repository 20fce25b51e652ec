/*
 * Observable inventory data that carries the articles with Mhd or Charge data, plus three
 * storage-place members marked obsolete.
 */
using CYLATRO.MobileApp.Shared.Core.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using System;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public class InventurDaten : ObservableObject
{
    public List<ArtikelSpeicherMitMhdCharge> MhdOrChargeArtikel { get; set; }

    /// <summary>
    /// Is obsolete
    /// </summary>
    [Obsolete("WarenLagerPlatzKey is obsolete. Use MobileLagerPlatzInventurDatenDto instead.",false)]
    public int WarenLagerPlatzKey { get; set; }

    /// <summary>
    /// Is obsolete
    /// </summary>
    [Obsolete("WarenLagerPlatzName is obsolete. Use MobileLagerPlatzInventurDatenDto instead.", false)]
    public string WarenLagerPlatzName { get; set; }

    /// <summary>
    /// Is obsolete
    /// </summary>
    [Obsolete("GezaehlteArtikelAufPlatz is obsolete. Use MobileLagerPlatzInventurDatenDto instead.", false)]
    public List<ArtikelInventur> GezaehlteArtikelAufPlatz { get; set; }
}
