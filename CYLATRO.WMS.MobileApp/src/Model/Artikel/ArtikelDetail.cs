/*
 * A single named value of an article detail, with CustomName next to Name; its plain
 * auto-properties raise no change notifications.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelDetail : ObservableObject
    {
        public ArtikelDetail()
        {
        }

        public ArtikelDetail(string name, string customName, string value)
        {
            Name = name;
            CustomName = customName;
            Value = value;
        }

        public string Name { get; set; }

        public string CustomName { get; set; }

        public string Value { get; set; }
    }
}
