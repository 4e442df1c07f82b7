// Stand-in for the Game Data Editor runtime's IGDEData: the base of every record class.
// A plain stand-in written from its callers.
using System.Collections.Generic;

namespace GameDataEditor
{
	public abstract class IGDEData
	{
		protected string _key;

		public string Key
		{
			get { return _key; }
		}

		// Reads the record's defaults from dict, then the saved values over them.
		public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict = null);

		public abstract void LoadFromSavedData(string dataKey);
	}
}
