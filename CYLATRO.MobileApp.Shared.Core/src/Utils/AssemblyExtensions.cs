/*
 * Reads embedded manifest resources from an assembly. One method loads a resource's whole text;
 * the other lists resource names under a dotted path prefix. Both check their arguments before
 * use.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CYLATRO.MobileApp.Shared.Core.Properties;

namespace CYLATRO.MobileApp.Shared.Core.Utils
{
    public static class AssemblyExtensions
    {
        [ItemCanBeNull]
        public static async Task<string> LoadStringFromResourcesAsync([NotNull] this Assembly assembly, [NotNull] string name)
        {
            CodeGuard.ArgumentNotNull(name, nameof(name));
            CodeGuard.ArgumentNotNull(assembly, nameof(assembly));

            // The stream and reader are disposed even when reading fails. A missing resource gives
            // an empty string, not null.
            using (var stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    return string.Empty;
                }

                using (var reader = new StreamReader(stream))
                {
                    return await reader.ReadToEndAsync();
                }
            }
        }

        [NotNull]
        public static List<string> GetManifestResourceNames([NotNull] this Assembly assembly, [NotNull] string path)
        {
            CodeGuard.ArgumentNotNull(path, nameof(path));
            CodeGuard.ArgumentNotNull(assembly, nameof(assembly));

            // For path "A.Res", the name "A.Res.data.json" becomes "data.json". Replace removes
            // every "A.Res." in the name, not just the leading one.
            return assembly.GetManifestResourceNames().Where(r => r.StartsWith(path + ".")).Select(r => r.Replace(path + ".", string.Empty)).ToList();
        }
    }
}
