/*
 * Base for keyed model objects whose equality and hash code rest only on the integer Key; the
 * parameterless constructor gives Key 0.
 */
using CYLATRO.MobileApp.Shared.Core.Model;

namespace CYLATRO.WMS.MobileApp.Model
{
	public class KeyObject : ObservableObject
	{
		#region Ctor
		
		public KeyObject() : this(0)
		{
			
		}

		public KeyObject(int key)
		{
			Key = key;
		}

		#endregion

		public int Key { get; set; }

		public override bool Equals(object obj)
		{
			// The as-cast accepts any KeyObject subclass, so a Zustand and a ReturnReason with the
			// same Key compare equal.
			var obj2 = obj as KeyObject;

			if(obj2 == null)
			{
				return false;
			}

			return Key == obj2.Key;
		}

		public override int GetHashCode()
		{
			return Key;
		}
	}
}
