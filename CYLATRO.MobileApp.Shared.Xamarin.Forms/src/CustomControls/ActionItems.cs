using System.Collections.Generic;
using Xamarin.Forms;

namespace CYLATRO.MobileApp.Shared.Xamarin.CustomControls
{
    /// <summary>
    /// The context actions of a ContextActionCell.
    /// </summary>
    public class ActionItems : List<MenuItem>
    {
    }
}
