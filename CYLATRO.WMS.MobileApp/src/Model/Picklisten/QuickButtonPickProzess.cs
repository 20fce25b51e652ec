/*
 * Quick button actions with explicit values 0 to 5; Empty (0) is the enum default.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten;

public enum QuickButtonPickProzess
{
    Empty = 0,

    ArtikelInfo = 1,

    ClearStock = 2,

    KeepStock = 3,

    Skip = 4,

    BoxenButton = 5,
}
