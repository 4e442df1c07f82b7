/*
 * Holds the player's tank size, tank duration and coins. Each setter writes a changed value to
 * saved data under the record key joined to the field name. Loading reads the defaults, then any
 * saved values over them.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	// The player's record: the tank size, the seconds a full tank lasts and the coins.
	[Serializable]
	public class GDEUserDataData : IGDEData, IGDEPropertyOilEmptyTime
	{
		#region PROPERTIES
		[SerializeField]
		private float _MaxOil;
		public float MaxOil {
			get{
				return _MaxOil;
			}
			set{
				// Setting the same float again writes nothing.
				if(_MaxOil != value){
					_MaxOil = value;
					GDEDataManager.SetFloat(_key + "_" + MaxOilKey, _MaxOil);
				}
			}
		}
		[SerializeField]
		private float _oilEmptyTime;
		public float oilEmptyTime {
			get{
				return _oilEmptyTime;
			}
			set{
				if(_oilEmptyTime != value){
					_oilEmptyTime = value;
					GDEDataManager.SetFloat(_key + "_" + oilEmptyTimeKey, _oilEmptyTime);
				}
			}
		}
		[SerializeField]
		private int _coin;
		public int coin {
			get{
				return _coin;
			}
			set{
				if(_coin != value){
					_coin = value;
					GDEDataManager.SetInt(_key + "_" + coinKey, _coin);
				}
			}
		}

		/// <summary>
		/// The saved key joins these names to the record key, so for key U it is U_MaxOil; renaming
		/// one leaves earlier saves under the old key.
		/// </summary>
		private static string MaxOilKey = "MaxOil";
		private static string oilEmptyTimeKey = "oilEmptyTime";
		private static string coinKey = "coin";
		#endregion
		#region CONSTRUCTORS
		public GDEUserDataData(){
			_key = string.Empty;
		}
		#endregion
		#region LOADING
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null){
			_key = dataKey;
			if(dict != null){
				dict.TryGetFloat(MaxOilKey, out _MaxOil);
				dict.TryGetFloat(oilEmptyTimeKey, out _oilEmptyTime);
				dict.TryGetInt(coinKey, out _coin);
			}
			// Saved values take priority over the defaults just read.
			LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey){
			_key = dataKey;
			// Each saved value falls back to the one just taken from the defaults.
			_MaxOil = GDEDataManager.GetFloat(_key + "_" + MaxOilKey, _MaxOil);
			_oilEmptyTime = GDEDataManager.GetFloat(_key + "_" + oilEmptyTimeKey, _oilEmptyTime);
			_coin = GDEDataManager.GetInt(_key + "_" + coinKey, _coin);
		}
		#endregion
	}
}
