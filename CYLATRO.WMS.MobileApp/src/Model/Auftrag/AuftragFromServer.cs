/*
 * One flat order row: the order header fields repeated on each row, plus a single return id and
 * number. Auftrag.MapToAuftrag folds these rows into orders with returns.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Auftrag
{
    public class AuftragFromServer : KeyObject
    {
        public int RetourenId { get; set; }

        public string RetourenNr { set; get; }

        public string AuftragsNr { get; set; }

        public DateTime Erstellt { get; set; }

        public DateTime Lieferdatum { get; set; }

        public string Kundenname { get; set; }

        public string Adresse { get; set; }
    }
}
