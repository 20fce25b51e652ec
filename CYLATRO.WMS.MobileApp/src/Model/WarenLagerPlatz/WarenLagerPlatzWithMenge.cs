/*
 * A storage place with its total quantity.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class WarenLagerPlatzWithMenge : WarenLagerPlatz
    {
        public decimal MengeGesamt { get; set; }
        /// <summary>
        /// Base fields are always copied; MengeGesamt only when other carries one.
        /// </summary>
        public override void AssignValuesFrom(WarenLagerPlatz other)
        {
            base.AssignValuesFrom(other);

            if (other is WarenLagerPlatzWithMenge warenLagerPlatzWithMenge)
            {
                MengeGesamt = warenLagerPlatzWithMenge.MengeGesamt;
            }
        }
    }
}
