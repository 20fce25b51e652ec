/*
 * One flat row that joins an order article with a single return position: its status, reason,
 * condition, comments, return number and ids, and quantities.
 * ArtikelWithRetourenStatus.GroupArtikelMitRetourenStatus groups these rows by Key and turns each
 * row that has a return position into a RetourenStatusInfo child.
 */
using CYLATRO.WMS.MobileApp.Model.Auftrag;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelFromAuftragWithRetourenStatus : Artikel
    {
        public string StatusName { get; set; }

        public RetourenStatusTyp RetourenPosStatus { get; set; }

        public ReturnReason Grund { get; set; }

        public string GrundKommentar { get; set; }

        public string ZustandKommentar { get; set; }

        public Zustand.Zustand Zustand { get; set; }

        public string RetoureNr { get; set; }

        /// <summary>
        /// Becomes the child's MengeAktuell when grouped, and counts towards MengeRetourniert once
        /// the status is past Angelegt.
        /// </summary>
        public decimal MengeAktuell { get; set; }

        /// <summary>
        /// Only the first row per article key supplies the group's ordered quantity.
        /// </summary>
        public decimal MengeAuftrag { get; set; }

        public int RetoureId { get; set; }

        /// <summary>
        /// A value of 0 or less means the row has no return position; grouping then creates the
        /// article group but no status child.
        /// </summary>
        public int RetourePosId { get; set; }
        
        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            // Sources of any other type only get the base copy, and these fields keep their
            // current values.
            if (other is ArtikelFromAuftragWithRetourenStatus artikel)
            {
                StatusName = artikel.StatusName;
                RetourenPosStatus = artikel.RetourenPosStatus;
                Grund = artikel.Grund;
                GrundKommentar = artikel.GrundKommentar;
                ZustandKommentar = artikel.ZustandKommentar;
                Zustand = artikel.Zustand;
                RetoureNr = artikel.RetoureNr;
                MengeAktuell = artikel.MengeAktuell;
                MengeAuftrag = artikel.MengeAuftrag;
                RetoureId = artikel.RetoureId;
                RetourePosId = artikel.RetourePosId;
            }
        }
    }
}
