/*
 * Extends a warehouse area with its type and the storage places it contains.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerBereich
{
    public class WarenLagerBereichForFake : WarenLagerBereich
    {
        public WarenLagerBereichTyp Typ { get; set; }

        private List<WarenLagerPlatzForFake> _lagerPlaetze;
        public List<WarenLagerPlatzForFake> LagerPlaetze
        {
            // Created on first read, so LagerPlaetze is never null; assigning null leads to a
            // fresh empty list on the next read.
            get => _lagerPlaetze ??= new List<WarenLagerPlatzForFake>();
            set => _lagerPlaetze = value;
        }
    }
}
