/*
 * Combines the article list of an inventory booking with an AutoStoreWarenBuchung object.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;

namespace CYLATRO.WMS.MobileApp.Model.Inventur;

public class InventurBuchung
{
    public List<ArtikelInventur> ArtikelList { get; set; }

    public AutoStoreWarenBuchung AutoStoreWarenBuchung { get; set; }
}
