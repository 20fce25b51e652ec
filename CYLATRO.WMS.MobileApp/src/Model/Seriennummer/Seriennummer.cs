/*
 * Serial number string tied to an article through ArtikelKey.
 */
namespace CYLATRO.WMS.MobileApp.Model.Seriennummer
{
    public class Seriennummer
    {
        public string Nummer { get; set; }
        
        public int ArtikelKey { get; set; }
    }
}
