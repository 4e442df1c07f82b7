/*
 * Holds a purchase record's five values. Each setter writes a changed value through to saved data,
 * under the record key joined to the field name. Loading takes the defaults and then any saved
 * values, and ResetAll returns all five to their defaults.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	// What a purchase grants (coin) and costs (usd, purchaseId); isunlock is set once it is bought.
	[Serializable]
	public class GDEUnLockItemData : IGDEData, IGDEPropertyIsunlock, IGDEPropertyPurchaseId, IGDEPropertyUsd
	{
		#region PROPERTIES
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
		[SerializeField]
		private string _usd;
		public string usd {
			get{
				return _usd;
			}
			set{
				if(_usd != value){
					_usd = value;
					GDEDataManager.SetString(_key + "_" + usdKey, _usd);
				}
			}
		}
		[SerializeField]
		private string _purchaseId;
		public string purchaseId {
			get{
				return _purchaseId;
			}
			set{
				if(_purchaseId != value){
					_purchaseId = value;
					GDEDataManager.SetString(_key + "_" + purchaseIdKey, _purchaseId);
				}
			}
		}
		[SerializeField]
		private string _firstPurchaseIcon;
		public string firstPurchaseIcon {
			get{
				return _firstPurchaseIcon;
			}
			set{
				if(_firstPurchaseIcon != value){
					_firstPurchaseIcon = value;
					GDEDataManager.SetString(_key + "_" + firstPurchaseIconKey, _firstPurchaseIcon);
				}
			}
		}
		[SerializeField]
		private bool _isunlock;
		public bool isunlock {
			get{
				return _isunlock;
			}
			set{
				// Once bought, setting true again writes nothing, because the value is unchanged.
				if(_isunlock != value){
					_isunlock = value;
					GDEDataManager.SetBool(_key + "_" + isunlockKey, _isunlock);
				}
			}
		}

		private static string coinKey = "coin";
		private static string usdKey = "usd";
		private static string purchaseIdKey = "purchaseId";
		private static string firstPurchaseIconKey = "firstPurchaseIcon";
		private static string isunlockKey = "isunlock";
		#endregion
		#region CONSTRUCTORS
		public GDEUnLockItemData(){
			_key = string.Empty;
		}
		#endregion
		#region LOADING
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null){
			_key = dataKey;
			// With no dictionary, the fields keep their current values until the saved ones are
			// read.
			if(dict != null){
				dict.TryGetInt(coinKey, out _coin);
				dict.TryGetString(usdKey, out _usd);
				dict.TryGetString(purchaseIdKey, out _purchaseId);
				dict.TryGetString(firstPurchaseIconKey, out _firstPurchaseIcon);
				dict.TryGetBool(isunlockKey, out _isunlock);
			}
			// Saved values take priority over the defaults just read.
			LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey){
			_key = dataKey;
			// Each read passes the current value as the fallback, so a field with nothing saved
			// keeps its default.
			_coin = GDEDataManager.GetInt(_key + "_" + coinKey, _coin);
			_usd = GDEDataManager.GetString(_key + "_" + usdKey, _usd);
			_purchaseId = GDEDataManager.GetString(_key + "_" + purchaseIdKey, _purchaseId);
			_firstPurchaseIcon = GDEDataManager.GetString(_key + "_" + firstPurchaseIconKey, _firstPurchaseIcon);
			_isunlock = GDEDataManager.GetBool(_key + "_" + isunlockKey, _isunlock);
		}
		#endregion
		#region RESETTING
		public void ResetAll(){
			// Saved values are reset first, because the reload below ends in LoadFromSavedData,
			// which would otherwise bring the old saved values back over the defaults.
			GDEDataManager.ResetToDefault(_key, coinKey);
			GDEDataManager.ResetToDefault(_key, usdKey);
			GDEDataManager.ResetToDefault(_key, purchaseIdKey);
			GDEDataManager.ResetToDefault(_key, firstPurchaseIconKey);
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			Dictionary<string, object> data;
			// Fetches the record's default dictionary; LoadFromDict then copies its fields in.
			GDEDataManager.Get(_key, out data);
			LoadFromDict(_key, data);
		}
		#endregion
	}
}
