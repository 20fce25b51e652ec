/*
 * Adds the article key to the base booking article info and extends the copy method to carry it
 * over.
 */
using System.Runtime.Serialization;

using CYLATRO.WMS.Mobile.Contracts.Keys;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileWarenBuchungArtikelInfoWithArtikelKeyDto : MobileWarenBuchungArtikelInfo
{
    [DataMember]
    public ArtikelKey ArtikelKey { get; set; }

    public override void AssignValuesFromObject(MobileWarenBuchungArtikelInfo artikelInfoWithArtikelKey)
    {
        base.AssignValuesFromObject(artikelInfoWithArtikelKey);

        // The key is copied only when the source has this type; a plain
        // MobileWarenBuchungArtikelInfo leaves the current key unchanged.
        if (artikelInfoWithArtikelKey is MobileWarenBuchungArtikelInfoWithArtikelKeyDto withArtikelKeyDto)
        {
            ArtikelKey = withArtikelKeyDto.ArtikelKey;
        }
    }
}
