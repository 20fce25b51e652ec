/*
 * Describes an input error for one article, with its list position, resource and text.
 */
namespace CYLATRO.WMS.MobileApp.Model.Result
{
    public class ArtikelError : KeyObject
    {
        public int ListIndex { get; set; }

        public string ErrorRessource { get; set; }

        public string ErrorText { get; set; }
    }
}
