namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;

	// A paint, wheel or board item of a car's lists.
	[Serializable]
	public class GDEItemData : IGDEData
	{
		#region CONSTRUCTORS
		public GDEItemData(){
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
		#region RESETTING
		public void ResetAll(){
			// No field of its own is saved: reloads the record's defaults.
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			LoadFromDict(_key, data);
		}
		#endregion
	}
}
