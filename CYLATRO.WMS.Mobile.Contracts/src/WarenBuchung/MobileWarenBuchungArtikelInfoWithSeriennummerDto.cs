/*
 * Adds entered serial numbers to the article info with article key, extending the copy chain by
 * one more step.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Seriennummer;

namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenBuchung;

public class MobileWarenBuchungArtikelInfoWithSeriennummerDto : MobileWarenBuchungArtikelInfoWithArtikelKeyDto
{
    public List<MobileEnteredSeriennummerDto> Seriennummern { get; set; }

    public override void AssignValuesFromObject(MobileWarenBuchungArtikelInfo artikelInfoWithArtikelKey)
    {
        base.AssignValuesFromObject(artikelInfoWithArtikelKey);

        if (artikelInfoWithArtikelKey is MobileWarenBuchungArtikelInfoWithSeriennummerDto withSeriennummerDto)
        {
            // Assigned by reference, so source and target share the same list of serial numbers.
            Seriennummern = withSeriennummerDto.Seriennummern;
        }
    }
}
