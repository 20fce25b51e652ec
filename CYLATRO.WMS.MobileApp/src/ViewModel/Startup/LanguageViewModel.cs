/*
 * Presents one culture as a language choice, titled with that language's native name.
 */
using System.Globalization;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.MobileApp.Shared.Core.Utils;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public class LanguageViewModel : BaseViewModel
    {
        public LanguageViewModel([NotNull]IBaseViewModelParams parameters, [NotNull]CultureInfo cultureInfo) : base(parameters)
        {
            CodeGuard.ArgumentNotNull(parameters, nameof(parameters));
            CodeGuard.ArgumentNotNull(cultureInfo, nameof(cultureInfo));
            CultureInfo = cultureInfo;
            // A specific culture uses its parent's native name, so de-DE is shown under the
            // neutral name "Deutsch" and without the region part.
            var nativeName = cultureInfo.IsNeutralCulture
                ? cultureInfo.NativeName
                : cultureInfo.Parent.NativeName;
            // If Capitalize returns null, the uncapitalized native name is used.
            Title = nativeName.Capitalize() ?? nativeName;
        }

        [NotNull]
        public string Title { get; }

        [NotNull]
        public CultureInfo CultureInfo { get; }
    }
}
