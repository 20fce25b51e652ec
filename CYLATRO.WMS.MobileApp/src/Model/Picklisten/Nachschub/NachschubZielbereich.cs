/*
 * A replenishment target that holds keys and names of the storage area, workplace and storage
 * place, all copied field by field by AssignValuesFrom.
 */
namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
	public class NachschubZielbereich
	{
		public int ZielLagerBereichKey { get; set; }
		public string ZielLagerBereichName { get; set; }
		public int ZielLagerPlatzKey { get; set; }
		public string ZielLagerPlatzName { get; set; }
		public int ZielArbeitsPlatzKey { get; set; }
		public string ZielArbeitsPlatzName { get; set; }
		/// <summary>
		/// Joins area, workplace and place keys with hyphens in that order, so 3, 7 and 12 give
		/// "3-7-12"; names are not part of it.
		/// </summary>
		public string UniqueKey => string.Join(
			"-",
			ZielLagerBereichKey,
			ZielArbeitsPlatzKey,
			ZielLagerPlatzKey
		);

		public virtual void AssignValuesFrom(NachschubZielbereich other)
		{
			ZielLagerBereichKey = other.ZielLagerBereichKey;
			ZielLagerBereichName = other.ZielLagerBereichName;
			ZielLagerPlatzKey = other.ZielLagerPlatzKey;
			ZielLagerPlatzName = other.ZielLagerPlatzName;
			ZielArbeitsPlatzKey = other.ZielArbeitsPlatzKey;
			ZielArbeitsPlatzName = other.ZielArbeitsPlatzName;
		}
	}
}
