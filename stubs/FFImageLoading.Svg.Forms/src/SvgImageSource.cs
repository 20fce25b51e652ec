// Stand-in for FFImageLoading's SvgImageSource: an image source giving an embedded SVG resource's text with the replacements applied.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
	public class SvgImageSource : StreamImageSource
	{
		public SvgImageSource(string resource, Assembly assembly, int vectorWidth, int vectorHeight, bool usePixelSize, Dictionary<string, string> replaceStringMap)
		{
			Resource = resource;
			ResourceAssembly = assembly;
			ReplaceStringMap = replaceStringMap;
			Stream = token => Task.FromResult(OpenSvg());
		}

		public string Resource { get; }

		public Assembly ResourceAssembly { get; }

		public Dictionary<string, string> ReplaceStringMap { get; set; }

		/// <summary>
		/// Without an assembly, every loaded assembly is searched for the resource. The vector
		/// size settings are for drawing, which the stand-in leaves to whoever reads the SVG.
		/// </summary>
		public static SvgImageSource FromResource(string resource, Assembly resolvingAssembly = null, int vectorWidth = 0, int vectorHeight = 0, bool usePixelSize = true, Dictionary<string, string> replaceStringMap = null)
		{
			return new SvgImageSource(resource, resolvingAssembly, vectorWidth, vectorHeight, usePixelSize, replaceStringMap);
		}

		private Stream OpenSvg()
		{
			var assembly = ResourceAssembly
				?? AppDomain.CurrentDomain.GetAssemblies()
					.Where(a => !a.IsDynamic)
					.FirstOrDefault(a => a.GetManifestResourceNames().Contains(Resource));
			var resourceStream = assembly?.GetManifestResourceStream(Resource);
			if (resourceStream == null)
				return null;

			if (ReplaceStringMap == null || ReplaceStringMap.Count == 0)
				return resourceStream;

			string svg;
			using (var reader = new StreamReader(resourceStream))
			{
				svg = reader.ReadToEnd();
			}
			foreach (var replacement in ReplaceStringMap)
				svg = svg.Replace(replacement.Key, replacement.Value);

			return new MemoryStream(Encoding.UTF8.GetBytes(svg));
		}
	}
}
