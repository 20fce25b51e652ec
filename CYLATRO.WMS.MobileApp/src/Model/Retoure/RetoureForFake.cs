/*
 * Extends Retoure with AuftragId, a RetourenStatusTyp and a list of RetourePosForFake positions.
 */
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Retoure
{
    public class RetoureForFake : Auftrag.Retoure
    {
        public int AuftragId { get; set; }

        public RetourenStatusTyp StatusTyp { get; set; }

        public List<RetourePosForFake> Positionen { get; set; }
    }
}
