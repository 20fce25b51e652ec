/*
 * An in-memory template with best-before settings and storage areas. LagerBereiche creates an
 * empty list the first time it is read.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
	public class PicklistenVorlageForFake : PicklistenVorlage
	{
		public int MhdMinHaltbar { get; set; }
		public bool MhdAuchAngelaufen { get; set; }

		private List<WarenLagerBereichForFake>? _lagerBereiche;

		public List<WarenLagerBereichForFake> LagerBereiche
		{
			get => _lagerBereiche ??= [];
			set => _lagerBereiche = value;
		}
		
		public new PicklistenVorlageForFake? Clone()
		{
			// MemberwiseClone is shallow, so the clone shares the same LagerBereiche list, or null
			// if it was never read.
			return MemberwiseClone() as PicklistenVorlageForFake;
		}
	}
}
