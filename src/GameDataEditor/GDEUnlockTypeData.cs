namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;

	// How an item is unlocked; no field of it is read by the game's code.
	[Serializable]
	public class GDEUnlockTypeData : IGDEData
	{
		#region CONSTRUCTORS
		public GDEUnlockTypeData(){
			_key = string.Empty;
		}
		#endregion
		#region LOADING
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null){
			_key = dataKey;
		}

		public override void LoadFromSavedData(string dataKey){
			_key = dataKey;
		}
		#endregion
	}
}
