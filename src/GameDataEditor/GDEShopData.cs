/*
 * Holds a shop entry's three values and writes each change through to saved data, under the record
 * key joined to the field name. Loading reads the record's defaults first and any saved values
 * over them.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	// A shop entry: its icon, the hot mark and the item it sells.
	[Serializable]
	public class GDEShopData : IGDEData, IGDEPropertyIcon, IGDEPropertyUnLockItem
	{
		#region PROPERTIES
		[SerializeField]
		private string _icon;
		public string icon {
			get{
				return _icon;
			}
			set{
				if(_icon != value){
					_icon = value;
					GDEDataManager.SetString(_key + "_" + iconKey, _icon);
				}
			}
		}
		[SerializeField]
		private bool _hotFlag;
		public bool hotFlag {
			get{
				return _hotFlag;
			}
			set{
				if(_hotFlag != value){
					_hotFlag = value;
					GDEDataManager.SetBool(_key + "_" + hotFlagKey, _hotFlag);
				}
			}
		}
		[SerializeField]
		private GDEUnLockItemData _unLockItem;
		public GDEUnLockItemData unLockItem {
			get{
				return _unLockItem;
			}
			set{
				// Compared as references: a different object with equal values is still saved,
				// while changes made inside the same object are not written by this setter.
				if((object)_unLockItem != (object)value){
					_unLockItem = value;
					GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
				}
			}
		}

		private static string iconKey = "icon";
		private static string hotFlagKey = "hotFlag";
		private static string unLockItemKey = "unLockItem";
		#endregion
		#region CONSTRUCTORS
		public GDEShopData(){
			_key = string.Empty;
		}
		#endregion
		#region LOADING
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null){
			_key = dataKey;
			if(dict != null){
				string customKey = "";
				dict.TryGetString(iconKey, out _icon);
				dict.TryGetBool(hotFlagKey, out _hotFlag);
				// The default item is stored as the key of another record, which the next line
				// looks up among all records.
				dict.TryGetString(unLockItemKey, out customKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>(customKey, out _unLockItem);
			}
			// Saved values take priority over the defaults just read.
			LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey){
			_key = dataKey;
			_icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
			_hotFlag = GDEDataManager.GetBool(_key + "_" + hotFlagKey, _hotFlag);
			// Each saved value falls back to the one already loaded.
			_unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
		}
		#endregion
	}
}
