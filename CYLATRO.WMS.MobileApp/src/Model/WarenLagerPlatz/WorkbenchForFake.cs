/*
 * A named workbench holding storage places; LagerPlaetze is created on first read, so it is never
 * null.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class WorkbenchForFake : KeyObject
    {
        public string Name { get; set; }

        private List<WarenLagerPlatzForFake> _lagerPlaetze;
        public List<WarenLagerPlatzForFake> LagerPlaetze
        {
            get => _lagerPlaetze ??= new List<WarenLagerPlatzForFake>();
            set => _lagerPlaetze = value;
        }
    }
}
