/*
 * An immutable quick-button setting whose equality depends only on Type, so two buttons that
 * differ only in TextVisible count as equal.
 */
using System.Diagnostics.Contracts;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class QuickButton
	{
		public QuickButton(QuickButtonPickProzess type, bool textVisible)
		{
			Type = type;
			TextVisible = textVisible;
		}

		public QuickButtonPickProzess Type { get; }
		public bool TextVisible { get; }

		public override bool Equals(object? obj)
		{
			return obj is QuickButton quickButton && quickButton.Type == Type;
		}
	}
}
