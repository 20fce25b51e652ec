/*
 * Builds the app's Hinweis from a MobileHinweisDto by copying Content, the only field carried
 * across.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;

namespace CYLATRO.WMS.MobileApp.Model.Mappings
{
    public static class MobileHinweisDtoExtensions
    {
        public static Hinweis Map(this MobileHinweisDto source)
        {
            return new Hinweis()
            {
                Content = source.Content,
            };
        }
    }
}
