/*
 * Maps a MobileRetoureGrundDto to the app's ReturnReason, copying name and color and unwrapping
 * the kRmGrund key, which is 0 when the DTO has none.
 */
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Zustand;
using CYLATRO.WMS.MobileApp.Model.Zustand;

namespace CYLATRO.WMS.MobileApp.Model.Mappings.Zustand
{
	public static class MobileRetoureGrundDtoExtensions
	{
		public static ReturnReason Map(this MobileRetoureGrundDto source)
		{
			return new ReturnReason
			{
				Key = source.RetoureGrundKey?.kRmGrund ?? 0,
				Color = source.Color,
				Name = source.Name
			};
		}
	}
}
