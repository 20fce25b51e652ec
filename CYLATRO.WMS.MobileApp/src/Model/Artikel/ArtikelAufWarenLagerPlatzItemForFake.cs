/*
 * Extends the storage-place article item with a storage place, an order key, a return position and
 * subset (partial-quantity) data. Setting MengeAktuell also recomputes StueckzahlAktuell from
 * BestandsFaktor. SetSubsetValues derives the subset number and dimension text from the given
 * values and ArtikelSubsetPositionDefinition, so the definition must be assigned before it is
 * called. AssignValuesFrom layers these extra fields on top of the base copy.
 */
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Model.Retoure;
using CYLATRO.WMS.MobileApp.Utils;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufWarenLagerPlatzItemForFake : ArtikelAufWarenLagerPlatzItem
    {
        private decimal _mengeAktuell;

        public WarenLagerPlatz.WarenLagerPlatz WarenLagerPlatz { get; set; }

        public int BestellungKey { get; set; }

        public RetourePosForFake RetourePos { get; set; }

        public ArtikelSubsetPositionDefinition ArtikelSubsetPositionDefinition { get; set; }

        public List<ArtikelSubsetValue> SubsetValues { get; private set; }

        /// <summary>
        /// Defaults to 1 so a quantity maps one-to-one to pieces until a real factor is supplied; a
        /// factor of 0 makes the MengeAktuell setter throw DivideByZeroException for
        /// partial-quantity articles.
        /// </summary>
        public decimal BestandsFaktor { get; set; } = 1;

        public override decimal MengeAktuell  {
            get => _mengeAktuell;
            set
            {
                _mengeAktuell = value;
                // For example, MengeAktuell 10 with BestandsFaktor 2.5 gives StueckzahlAktuell 4.
                // Articles that are not partial-quantity articles always get 0.
                StueckzahlAktuell = IsTeilmengenArtikel ? value / BestandsFaktor : 0;
            }
        }

        public void SetSubsetValues(List<ArtikelSubsetValue> subsetValues, decimal bestandsFaktor)
        {
            SubsetValues = subsetValues;
            SubsetNumber = TeilmengenUtils.GenerateSubsetNumber(Nummer, subsetValues);
            // Reads ArtikelSubsetPositionDefinition, so that property has to be set before this
            // call.
            Dimensionen = TeilmengenUtils.GenerateDimensionen(this.ArtikelSubsetPositionDefinition, SubsetValues);

            // The factor is stored after the derived texts, so StueckzahlAktuell keeps its old
            // value until MengeAktuell is assigned again.
            BestandsFaktor = bestandsFaktor;
        }

        public override void AssignValuesFrom(Artikel other)
        {
            base.AssignValuesFrom(other);

            if (other is ArtikelAufWarenLagerPlatzItemForFake fake)
            {
                WarenLagerPlatz = fake.WarenLagerPlatz;
                BestellungKey = fake.BestellungKey;
                // Takes over the same list instance, so later edits affect both objects;
                // CloneSubsetValues gives an independent list.
                SubsetValues = fake.SubsetValues;
                BestandsFaktor = fake.BestandsFaktor;
            }

            // The subset definition is only taken over when the source is an ArtikelForFake.
            if (other is ArtikelForFake artikelFake)
            {
                ArtikelSubsetPositionDefinition = artikelFake.ArtikelSubsetPositionDefinition;
            }
        }
        
        public List<ArtikelSubsetValue> CloneSubsetValues()
        {
            // Returns null when no values are set; otherwise each element is shallow-copied.
            return SubsetValues?.Select(v => v.Clone()).ToList();
        }
    }
}
