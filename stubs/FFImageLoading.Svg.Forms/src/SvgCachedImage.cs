// Stand-in for FFImageLoading's SvgCachedImage: a CachedImage for SVG sources, with the text replacements applied to the SVG.
using System.Collections.Generic;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
	public class SvgCachedImage : CachedImage
	{
		public static readonly BindableProperty ReplaceStringMapProperty =
			BindableProperty.Create(nameof(ReplaceStringMap), typeof(Dictionary<string, string>), typeof(SvgCachedImage));

		/// <summary>Text replaced in the SVG before it is drawn, e.g. one fill colour by another.</summary>
		public Dictionary<string, string> ReplaceStringMap
		{
			get => (Dictionary<string, string>)GetValue(ReplaceStringMapProperty);
			set => SetValue(ReplaceStringMapProperty, value);
		}
	}
}
