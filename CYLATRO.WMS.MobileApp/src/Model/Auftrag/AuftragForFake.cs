/*
 * Adds a production flag and positions to an order, and totals the positions' quantities.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Auftrag
{
    public class AuftragForFake : Auftrag
    {
        private List<AuftragPositionForFake> _positionen;

        public bool IsProduktionsAuftrag { get; set; }

        public List<AuftragPositionForFake> Positionen
        {
            // Created on first read, so the getter never returns null. Assigning null is allowed,
            // and the next read replaces it with an empty list.
            get => _positionen ?? (_positionen = new List<AuftragPositionForFake>());
            set => _positionen = value;
        }

        public decimal GetMenge()
        {
            // Returns 0 when there are no positions.
            return Positionen.Sum(p => p.Menge);
        }
    }
}
