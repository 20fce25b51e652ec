/*
 * Holds one supplier order, its fields as fixed strings, two private flags and a readonly
 * application info.
 */
using System;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public partial class LieferantenBestellungViewModel
    {
        private readonly IApplicationInfo _applicationInfo;

        private bool _isSelected;

        private bool _showOptionalInfo;

        public LieferantenBestellung Bestellung { get; }

        /// <summary>
        /// These strings are get-only, so they keep their construction values even if Bestellung
        /// changes later.
        /// </summary>
        public string Firma { get; }

        public string Erstellt { get; }

        public string Lieferdatum { get; }

        public string BezugsAuftrag { get; }

        public string Fremdbeleg { get; }

        public string Status { get; }
    }
}
