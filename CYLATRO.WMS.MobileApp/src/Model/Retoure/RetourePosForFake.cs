/*
 * One Retoure position: article id, a reason and a state each with a free-text comment, a
 * quantity, and a status that carries a RetourenStatusTyp.
 */
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Retoure
{
    public class RetourePosForFake : KeyObject
    {
        public int ArtikelId { get; set; }

        public ReturnReason Grund { get; set; }

        public Zustand.Zustand Zustand { get; set; }

        public string GrundKommentar { get; set; }

        public string ZustandKommentar { get; set; }

        public decimal Menge { get; set; }

        public RetoureStatusForFake Status { get; set; }
    }
}
