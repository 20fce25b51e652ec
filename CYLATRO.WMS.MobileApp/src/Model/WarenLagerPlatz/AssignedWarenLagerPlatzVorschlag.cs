/*
 * A storage place suggestion grouped by charge and best-before data, with flags for whether it is
 * the preset place and whether the article lay there.
 */
namespace CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz
{
    public class AssignedWarenLagerPlatzVorschlag : GroupedWarenLagerPlatzArtikelWithMhdCharge,
        IWarenLagerPlatzVorschlag
    {
        public bool IsVorgabe { get; set; }
        public bool IsPlatzWoArtikelLag { get; set; }

        /// <summary>
        /// The two flags are copied only when other is a suggestion; otherwise they keep their
        /// values.
        /// </summary>
        public override void AssignValuesFrom(WarenLagerPlatz other)
        {
            base.AssignValuesFrom(other);

            if (other is IWarenLagerPlatzVorschlag vorschlag)
            {
                IsVorgabe = vorschlag.IsVorgabe;
                IsPlatzWoArtikelLag = vorschlag.IsPlatzWoArtikelLag;
            }
        }
    }
}
