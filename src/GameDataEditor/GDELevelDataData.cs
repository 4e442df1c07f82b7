/*
 * Keeps a level's star count both in memory and in saved data, under the record's key joined to
 * nowStars: for key L1, that is L1_nowStars.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	// One career level: the stars won in it.
	[Serializable]
	public class GDELevelDataData : IGDEData, IGDEPropertyNowStars
	{
		#region PROPERTIES
		[SerializeField]
		private int _nowStars;
		public int nowStars {
			get{
				return _nowStars;
			}
			set{
				// Only a changed value is written back to saved data.
				if(_nowStars != value){
					_nowStars = value;
					GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
				}
			}
		}

		private static string nowStarsKey = "nowStars";
		#endregion
		#region CONSTRUCTORS
		public GDELevelDataData(){
			_key = string.Empty;
		}
		#endregion
		#region LOADING
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null){
			_key = dataKey;
			if(dict != null){
				dict.TryGetInt(nowStarsKey, out _nowStars);
			}
			// Saved values take priority over the defaults just read.
			LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey){
			_key = dataKey;
			// With no saved value, the one read from the defaults stays.
			_nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
		}
		#endregion
	}
}
