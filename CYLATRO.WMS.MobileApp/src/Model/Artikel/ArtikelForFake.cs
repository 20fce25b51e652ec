/*
 * An article that carries a condition, a list of serial numbers and a subset position definition,
 * which ArtikelAufWarenLagerPlatzItemForFake.AssignValuesFrom takes over.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelForFake : Artikel
    {
        public Zustand.Zustand ZustandId { get; set; }

        public List<string> Seriennummern { get; set; }

        public ArtikelSubsetPositionDefinition ArtikelSubsetPositionDefinition { get; set; }
    }
}
