/*
 * Maps a MobileZustandDto to the app's Zustand, copying name, color and the IsBestandsfuehrung
 * flag; a DTO without a ZustandKey gives Key 0.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Zustand
{
	public static class MobileZustandDtoExtensions
	{
		public static MobileApp.Model.Zustand.Zustand Map(this MobileZustandDto source) =>
			new MobileApp.Model.Zustand.Zustand
			{
				Color = source.Color,
				Name = source.Name,
				Key = source.ZustandKey?.kZustand ?? 0,
				IsBestandsfuehrung = source.IsBestandsfuehrung
			};
	}
}
