/*
 * A warehouse area identified by its key, with a short code in Kuerzel.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerBereich
{
    public class WarenLagerBereich : KeyObject
    {
        public string Kuerzel { get; set; }
    }
}
