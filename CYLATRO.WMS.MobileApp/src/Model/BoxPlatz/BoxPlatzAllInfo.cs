/*
 * Box slot extended with storage place, order, target and actual quantities, status, timestamp and
 * an info object. AssignValuesFromObject is not overridden, so it still copies only Key and
 * BoxPlatzId.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.BoxPlatz;

    public class BoxPlatzAllInfo : BoxPlatz
    {
        public int WarenLagerPlatzKey { get; set; }
        public string Bestellung { get; set; }

        public decimal SollMengeInBox { get; set; }

        public decimal IstMengeInBox { get; set; }

        public BoxPlatzStatus Status { get; set; }

        public DateTime Zeitstempel { get; set; }

        public string WarenlagerPlatz { get; set; }
        public BoxPlatzInfo Info { get; set; }
    }
