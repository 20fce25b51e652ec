// Stand-in for Xamarin.Forms.Platform.Android's ExportRendererAttribute: names the renderer of an element type. The
// headless platform draws nothing and looks no renderer up, so nothing reads it here.
using System;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
		{
		}
	}
}
