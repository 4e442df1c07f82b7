/*
 * Holds one car record's values in serialized fields and mirrors each change into GDEDataManager
 * under a storage key made of the record key, an underscore and the field's key name, so record
 * "car1" and speed give "car1_speed". Loading runs in two layers: LoadFromDict fills the fields
 * from a data dictionary, resolving item fields through string keys into
 * GDEDataManager.DataDictionary, and then LoadFromSavedData lays any saved values on top, with the
 * current field value as the fallback. Reset methods call GDEDataManager.ResetToDefault and read
 * the field back from the record's dictionary; item and list resets also call ResetAll on the
 * nested objects. The record key must be set, by the constructor or a load, before setters or
 * resets are used, because every storage key is built from it.
 */
namespace GameDataEditor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Serializable, with SerializeField on the private backing fields, so Unity serializes the
	/// stored values and not the property wrappers; the three lists are public fields and serialize
	/// directly.
	/// </summary>
	[Serializable]
	public class GDECarData : IGDEData, IGDEPropertyAge, IGDEPropertyComefrom, IGDEPropertyHandl, IGDEPropertyHandlAdd, IGDEPropertyHeadimage, IGDEPropertyIcon, IGDEPropertyIsunlock, IGDEPropertyMaxLevel, IGDEPropertyNowLanLevel, IGDEPropertyNowLevel, IGDEPropertyNowpaint, IGDEPropertyNowwheel, IGDEPropertyPlayerName, IGDEPropertyScoreAd, IGDEPropertySex, IGDEPropertySpeed, IGDEPropertySpeedAdd, IGDEPropertyTemppaint, IGDEPropertyTempwheel, IGDEPropertyToshow, IGDEPropertyUnLockItem, IGDEPropertyUpgradeItem
	{
		#region PROPERTIES
		/// <summary>
		/// Backing fields are written directly by the load methods and the scalar resets, which
		/// bypass the setters, so those paths never write back to GDEDataManager; only assignments
		/// through the public properties persist.
		/// </summary>
		[SerializeField]
		private bool _isunlock;
		/// <summary>
		/// The getter returns the cached field and never reads GDEDataManager, so a stored value
		/// changed elsewhere is seen here only after a load or reset.
		/// </summary>
		public bool isunlock {
			get{
				return _isunlock;
			}
			// Persists only when the value actually changes; assigning the current value again
			// makes no GDEDataManager call.
			set{
				if(_isunlock != value){
					_isunlock = value;
					// The bool is written under the record key plus "_isunlock", the same key
					// LoadFromSavedData later reads.
					GDEDataManager.SetBool(_key + "_" + isunlockKey, _isunlock);
				}
			}
		}
		[SerializeField]
		private int _nowLanLevel;
		/// <summary>
		/// Integer fields follow the same pattern as isunlock, writing through SetInt under their
		/// own suffix.
		/// </summary>
		public int nowLanLevel {
			get{
				return _nowLanLevel;
			}
			set{
				if(_nowLanLevel != value){
					_nowLanLevel = value;
					GDEDataManager.SetInt(_key + "_" + nowLanLevelKey, _nowLanLevel);
				}
			}
		}
		[SerializeField]
		private int _maxLevel;
		public int maxLevel {
			get{
				return _maxLevel;
			}
			set{
				if(_maxLevel != value){
					_maxLevel = value;
					GDEDataManager.SetInt(_key + "_" + maxLevelKey, _maxLevel);
				}
			}
		}
		[SerializeField]
		private int _nowLevel;
		public int nowLevel {
			get{
				return _nowLevel;
			}
			set{
				if(_nowLevel != value){
					_nowLevel = value;
					GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
				}
			}
		}
		[SerializeField]
		private int _age;
		public int age {
			get{
				return _age;
			}
			set{
				if(_age != value){
					_age = value;
					GDEDataManager.SetInt(_key + "_" + ageKey, _age);
				}
			}
		}
		[SerializeField]
		private float _speed;
		public float speed {
			get{
				return _speed;
			}
			// Float comparison is exact, so even a difference of one rounding step counts as a
			// change and is written through SetFloat.
			set{
				if(_speed != value){
					_speed = value;
					GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);
				}
			}
		}
		[SerializeField]
		private float _handl;
		public float handl {
			get{
				return _handl;
			}
			set{
				if(_handl != value){
					_handl = value;
					GDEDataManager.SetFloat(_key + "_" + handlKey, _handl);
				}
			}
		}
		[SerializeField]
		private float _speedAdd;
		public float speedAdd {
			get{
				return _speedAdd;
			}
			set{
				if(_speedAdd != value){
					_speedAdd = value;
					GDEDataManager.SetFloat(_key + "_" + speedAddKey, _speedAdd);
				}
			}
		}
		[SerializeField]
		private float _handlAdd;
		public float handlAdd {
			get{
				return _handlAdd;
			}
			set{
				if(_handlAdd != value){
					_handlAdd = value;
					GDEDataManager.SetFloat(_key + "_" + handlAddKey, _handlAdd);
				}
			}
		}
		[SerializeField]
		private float _scoreAd;
		public float scoreAd {
			get{
				return _scoreAd;
			}
			set{
				if(_scoreAd != value){
					_scoreAd = value;
					GDEDataManager.SetFloat(_key + "_" + scoreAdKey, _scoreAd);
				}
			}
		}
		[SerializeField]
		private string _icon;
		public string icon {
			get{
				return _icon;
			}
			set{
				// String inequality compares contents, so assigning an equal string built
				// elsewhere does not trigger a write, while switching between null and text does.
				if(_icon != value){
					_icon = value;
					GDEDataManager.SetString(_key + "_" + iconKey, _icon);
				}
			}
		}
		[SerializeField]
		private string _toshow;
		public string toshow {
			get{
				return _toshow;
			}
			set{
				if(_toshow != value){
					_toshow = value;
					GDEDataManager.SetString(_key + "_" + toshowKey, _toshow);
				}
			}
		}
		[SerializeField]
		private string _playerName;
		public string playerName {
			get{
				return _playerName;
			}
			set{
				if(_playerName != value){
					_playerName = value;
					GDEDataManager.SetString(_key + "_" + playerNameKey, _playerName);
				}
			}
		}
		[SerializeField]
		private string _sex;
		public string sex {
			get{
				return _sex;
			}
			set{
				if(_sex != value){
					_sex = value;
					GDEDataManager.SetString(_key + "_" + sexKey, _sex);
				}
			}
		}
		[SerializeField]
		private string _comefrom;
		public string comefrom {
			get{
				return _comefrom;
			}
			set{
				if(_comefrom != value){
					_comefrom = value;
					GDEDataManager.SetString(_key + "_" + comefromKey, _comefrom);
				}
			}
		}
		[SerializeField]
		private string _headimage;
		public string headimage {
			get{
				return _headimage;
			}
			set{
				if(_headimage != value){
					_headimage = value;
					GDEDataManager.SetString(_key + "_" + headimageKey, _headimage);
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
				// The casts to object make this a reference comparison: assigning the same
				// instance again is skipped, and edits made inside the nested object never pass
				// through this setter, so this setter does not write them.
				if((object)_unLockItem != (object)value){
					_unLockItem = value;
					// The whole object is handed to SetCustom under the storage key, for example
					// "car1_unLockItem" for record "car1".
					GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
				}
			}
		}
		[SerializeField]
		private GDEUnLockItemData _upgradeItem;
		public GDEUnLockItemData upgradeItem {
			get{
				return _upgradeItem;
			}
			set{
				if((object)_upgradeItem != (object)value){
					_upgradeItem = value;
					GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + upgradeItemKey, _upgradeItem);
				}
			}
		}
		[SerializeField]
		private GDEItemData _nowpaint;
		/// <summary>
		/// The four GDEItemData fields below share the reference-comparison setter used by
		/// unLockItem and upgradeItem.
		/// </summary>
		public GDEItemData nowpaint {
			get{
				return _nowpaint;
			}
			set{
				if((object)_nowpaint != (object)value){
					_nowpaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
				}
			}
		}
		[SerializeField]
		private GDEItemData _nowwheel;
		public GDEItemData nowwheel {
			get{
				return _nowwheel;
			}
			set{
				if((object)_nowwheel != (object)value){
					_nowwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
				}
			}
		}
		[SerializeField]
		private GDEItemData _temppaint;
		public GDEItemData temppaint {
			get{
				return _temppaint;
			}
			set{
				if((object)_temppaint != (object)value){
					_temppaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
				}
			}
		}
		[SerializeField]
		private GDEItemData _tempwheel;
		public GDEItemData tempwheel {
			get{
				return _tempwheel;
			}
			set{
				if((object)_tempwheel != (object)value){
					_tempwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
				}
			}
		}

		/// <summary>
		/// The lists have no change-tracking setter; after adding, removing or editing entries,
		/// call Set_paint_list to write the whole list under the record's paint_list storage key.
		/// </summary>
		public List<GDEItemData> paint_list;
		public void Set_paint_list(){
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
		}

		/// <summary>
		/// Like paint_list, changes persist only through an explicit Set_wheel_list call.
		/// </summary>
		public List<GDEItemData> wheel_list;
		public void Set_wheel_list(){
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
		}

		/// <summary>
		/// Like paint_list, changes persist only through an explicit Set_borad_list call.
		/// </summary>
		public List<GDEItemData> borad_list;
		public void Set_borad_list(){
			GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
		}

		/// <summary>
		/// Key names serve both as lookup keys in the dictionary passed to LoadFromDict and as the
		/// suffix of every storage key, so renaming one would stop existing dictionary entries and
		/// saved values from being found.
		/// </summary>
		private static string isunlockKey = "isunlock";
		private static string nowLanLevelKey = "nowLanLevel";
		private static string maxLevelKey = "maxLevel";
		private static string nowLevelKey = "nowLevel";
		private static string ageKey = "age";
		private static string speedKey = "speed";
		private static string handlKey = "handl";
		private static string speedAddKey = "speedAdd";
		private static string handlAddKey = "handlAdd";
		private static string scoreAdKey = "scoreAd";
		private static string iconKey = "icon";
		private static string toshowKey = "toshow";
		private static string playerNameKey = "playerName";
		private static string sexKey = "sex";
		private static string comefromKey = "comefrom";
		private static string headimageKey = "headimage";
		private static string unLockItemKey = "unLockItem";
		private static string upgradeItemKey = "upgradeItem";
		private static string nowpaintKey = "nowpaint";
		private static string nowwheelKey = "nowwheel";
		private static string temppaintKey = "temppaint";
		private static string tempwheelKey = "tempwheel";
		private static string paint_listKey = "paint_list";
		private static string wheel_listKey = "wheel_list";
		private static string borad_listKey = "borad_list";
		#endregion
		#region CONSTRUCTORS
		/// <summary>
		/// The parameterless form leaves the record key empty; LoadFromDict and LoadFromSavedData
		/// both overwrite it with their dataKey argument.
		/// </summary>
		public GDECarData(){
			_key = string.Empty;
		}
		/// <summary>
		/// Sets only the key; the fields keep their type defaults until one of the load methods
		/// runs.
		/// </summary>
		public GDECarData(string key){
			_key = key;
		}
		#endregion
		#region LOADING
		/// <summary>
		/// Loads the data onto the target, overwriting only the saved properties.
		/// </summary>
		/// <param name="dict">Dictionary.</param>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict = null){
			// The key is set before anything else, so later setter calls and resets build storage
			// keys for this same record.
			_key = dataKey;

			//no data (creating new)
			if(dict == null){
				// With no dictionary, the fields start from their current values and only saved
				// entries replace them.
				LoadFromSavedData(dataKey);
			}
			//load provided data
			else{
				// Dictionary values go straight into the backing fields without the setters, so
				// nothing is written back to GDEDataManager while loading.
				dict.TryGetBool(isunlockKey, out _isunlock);
				dict.TryGetInt(nowLanLevelKey, out _nowLanLevel);
				dict.TryGetInt(maxLevelKey, out _maxLevel);
				dict.TryGetInt(nowLevelKey, out _nowLevel);
				dict.TryGetInt(ageKey, out _age);
				dict.TryGetFloat(speedKey, out _speed);
				dict.TryGetFloat(handlKey, out _handl);
				dict.TryGetFloat(speedAddKey, out _speedAdd);
				dict.TryGetFloat(handlAddKey, out _handlAdd);
				dict.TryGetFloat(scoreAdKey, out _scoreAd);
				dict.TryGetString(iconKey, out _icon);
				dict.TryGetString(toshowKey, out _toshow);
				dict.TryGetString(playerNameKey, out _playerName);
				dict.TryGetString(sexKey, out _sex);
				dict.TryGetString(comefromKey, out _comefrom);
				dict.TryGetString(headimageKey, out _headimage);
				// Item fields appear in the dictionary as a string key naming another entry, and
				// that key is resolved through GDEDataManager.DataDictionary into the typed
				// object; customKey is reused for all six lookups, and each TryGetString call
				// assigns it again before it is used.
				string customKey = "";
				dict.TryGetString(unLockItemKey, out customKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>(customKey, out _unLockItem);
				dict.TryGetString(upgradeItemKey, out customKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>(customKey, out _upgradeItem);
				dict.TryGetString(nowpaintKey, out customKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _nowpaint);
				dict.TryGetString(nowwheelKey, out customKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _nowwheel);
				dict.TryGetString(temppaintKey, out customKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _temppaint);
				dict.TryGetString(tempwheelKey, out customKey);
				GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _tempwheel);
				// Lists are read from the dictionary directly through TryGetCustomList, without
				// the string-key step used for single items.
				dict.TryGetCustomList<GDEItemData>(paint_listKey, out paint_list);
				dict.TryGetCustomList<GDEItemData>(wheel_listKey, out wheel_list);
				dict.TryGetCustomList<GDEItemData>(borad_listKey, out borad_list);
				// Runs last so any saved value overrides the dictionary value, which stays as the
				// fallback for keys never saved. Example: dictionary speed 10 and saved car1_speed
				// 12 leave _speed at 12; with no saved entry it stays 10.
				LoadFromSavedData(dataKey);
			}
		}
		
		/// <summary>
		/// Loads the data onto the target, overwriting any matching properties (also saves the loaded data)
		/// </summary>
		/// <param name="dataKey">Data key.</param>
		public override void LoadFromSavedData(string dataKey){
			// Each read passes the current field as its default, so a field with no saved entry
			// keeps whatever it held before this call.
			_key = dataKey;
			_isunlock = GDEDataManager.GetBool(_key + "_" + isunlockKey, _isunlock);
			_nowLanLevel = GDEDataManager.GetInt(_key + "_" + nowLanLevelKey, _nowLanLevel);
			_maxLevel = GDEDataManager.GetInt(_key + "_" + maxLevelKey, _maxLevel);
			_nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
			_age = GDEDataManager.GetInt(_key + "_" + ageKey, _age);
			_speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);
			_handl = GDEDataManager.GetFloat(_key + "_" + handlKey, _handl);
			_speedAdd = GDEDataManager.GetFloat(_key + "_" + speedAddKey, _speedAdd);
			_handlAdd = GDEDataManager.GetFloat(_key + "_" + handlAddKey, _handlAdd);
			_scoreAd = GDEDataManager.GetFloat(_key + "_" + scoreAdKey, _scoreAd);
			_icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
			_toshow = GDEDataManager.GetString(_key + "_" + toshowKey, _toshow);
			_playerName = GDEDataManager.GetString(_key + "_" + playerNameKey, _playerName);
			_sex = GDEDataManager.GetString(_key + "_" + sexKey, _sex);
			_comefrom = GDEDataManager.GetString(_key + "_" + comefromKey, _comefrom);
			_headimage = GDEDataManager.GetString(_key + "_" + headimageKey, _headimage);
			// Item and list fields are read whole through GetCustom and GetCustomList under the
			// same key scheme, falling back to the reference already held.
			_unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
			_upgradeItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + upgradeItemKey, _upgradeItem);
			_nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
			_nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
			_temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
			_tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
			paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
			wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
			borad_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
		}
		#endregion
		#region RESETTING
		
		/// <summary>
		/// Resets isunlock to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_isunlock(){
			// After ResetToDefault, the field is refreshed from this record's dictionary returned
			// by Get and written into the backing field directly, so the setter makes no write
			// here.
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetBool(isunlockKey, out _isunlock);
		}		
		/// <summary>
		/// Resets nowLanLevel to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_nowLanLevel(){
			GDEDataManager.ResetToDefault(_key, nowLanLevelKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(nowLanLevelKey, out _nowLanLevel);
		}		
		/// <summary>
		/// Resets maxLevel to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_maxLevel(){
			GDEDataManager.ResetToDefault(_key, maxLevelKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(maxLevelKey, out _maxLevel);
		}		
		/// <summary>
		/// Resets nowLevel to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_nowLevel(){
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(nowLevelKey, out _nowLevel);
		}		
		/// <summary>
		/// Resets age to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_age(){
			GDEDataManager.ResetToDefault(_key, ageKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetInt(ageKey, out _age);
		}		
		/// <summary>
		/// Resets speed to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_speed(){
			// Float fields reset the same way, reading the refreshed value back with TryGetFloat.
			GDEDataManager.ResetToDefault(_key, speedKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetFloat(speedKey, out _speed);
		}		
		/// <summary>
		/// Resets handl to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_handl(){
			GDEDataManager.ResetToDefault(_key, handlKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetFloat(handlKey, out _handl);
		}		
		/// <summary>
		/// Resets speedAdd to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_speedAdd(){
			GDEDataManager.ResetToDefault(_key, speedAddKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetFloat(speedAddKey, out _speedAdd);
		}		
		/// <summary>
		/// Resets handlAdd to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_handlAdd(){
			GDEDataManager.ResetToDefault(_key, handlAddKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetFloat(handlAddKey, out _handlAdd);
		}		
		/// <summary>
		/// Resets scoreAd to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_scoreAd(){
			GDEDataManager.ResetToDefault(_key, scoreAdKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetFloat(scoreAdKey, out _scoreAd);
		}		
		/// <summary>
		/// Resets icon to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_icon(){
			// String fields reset the same way, reading the refreshed value back with
			// TryGetString.
			GDEDataManager.ResetToDefault(_key, iconKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(iconKey, out _icon);
		}		
		/// <summary>
		/// Resets toshow to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_toshow(){
			GDEDataManager.ResetToDefault(_key, toshowKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(toshowKey, out _toshow);
		}		
		/// <summary>
		/// Resets playerName to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_playerName(){
			GDEDataManager.ResetToDefault(_key, playerNameKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(playerNameKey, out _playerName);
		}		
		/// <summary>
		/// Resets sex to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_sex(){
			GDEDataManager.ResetToDefault(_key, sexKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(sexKey, out _sex);
		}		
		/// <summary>
		/// Resets comefrom to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_comefrom(){
			GDEDataManager.ResetToDefault(_key, comefromKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(comefromKey, out _comefrom);
		}		
		/// <summary>
		/// Resets headimage to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_headimage(){
			GDEDataManager.ResetToDefault(_key, headimageKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetString(headimageKey, out _headimage);
		}		
		/// <summary>
		/// Resets unLockItem to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_unLockItem(){
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			string customKey = "";
			data.TryGetString(unLockItemKey, out customKey);
			// The default item is first resolved through its string key, exactly as LoadFromDict
			// does, and GetCustom then lets a saved entry under the storage key take precedence,
			// keeping the same order as loading.
			GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>(customKey, out _unLockItem);
			// The setter compares against the instance TryGetCustom just stored, so it calls
			// SetCustom only when GetCustom returned a different object.
			unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
			// Calls the nested object's own ResetAll, so its fields return to their defaults as
			// well, not just the reference held here.
			unLockItem.ResetAll();
		}		
		/// <summary>
		/// Resets upgradeItem to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_upgradeItem(){
			GDEDataManager.ResetToDefault(_key, upgradeItemKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			string customKey = "";
			data.TryGetString(upgradeItemKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEUnLockItemData>(customKey, out _upgradeItem);
			// Same sequence as Reset_unLockItem: resolve the default by string key, let a saved
			// entry win, assign through the setter, then reset the nested object.
			upgradeItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + upgradeItemKey, _upgradeItem);
			upgradeItem.ResetAll();
		}		
		/// <summary>
		/// Resets nowpaint to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_nowpaint(){
			GDEDataManager.ResetToDefault(_key, nowpaintKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			string customKey = "";
			data.TryGetString(nowpaintKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _nowpaint);
			// GDEItemData fields use the same steps, with the nested ResetAll applied to the item.
			nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
			nowpaint.ResetAll();
		}		
		/// <summary>
		/// Resets nowwheel to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_nowwheel(){
			GDEDataManager.ResetToDefault(_key, nowwheelKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			string customKey = "";
			data.TryGetString(nowwheelKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _nowwheel);
			nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
			nowwheel.ResetAll();
		}		
		/// <summary>
		/// Resets temppaint to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_temppaint(){
			GDEDataManager.ResetToDefault(_key, temppaintKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			string customKey = "";
			data.TryGetString(temppaintKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _temppaint);
			temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
			temppaint.ResetAll();
		}		
		/// <summary>
		/// Resets tempwheel to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_tempwheel(){
			GDEDataManager.ResetToDefault(_key, tempwheelKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			string customKey = "";
			data.TryGetString(tempwheelKey, out customKey);
			GDEDataManager.DataDictionary.TryGetCustom<GDEItemData>(customKey, out _tempwheel);
			tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
			tempwheel.ResetAll();
		}		
		/// <summary>
		/// Resets paint_list to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_paint_list(){
			GDEDataManager.ResetToDefault(_key, paint_listKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			// The list default comes from the dictionary, a saved list under the storage key then
			// replaces it, and ResetAll is called on each element; the list's membership is kept
			// as loaded and only its items are reset.
			data.TryGetCustomList<GDEItemData>(paint_listKey, out paint_list);
			paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, paint_list);
			// An empty list makes ForEach do nothing, so only the list reference changes in that
			// case.
			paint_list.ForEach(x => x.ResetAll());
		}		
		/// <summary>
		/// Resets wheel_list to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_wheel_list(){
			GDEDataManager.ResetToDefault(_key, wheel_listKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetCustomList<GDEItemData>(wheel_listKey, out wheel_list);
			wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, wheel_list);
			wheel_list.ForEach(x => x.ResetAll());
		}		
		/// <summary>
		/// Resets borad_list to the default value and removes the key from PlayerPrefs.
		/// </summary>
		public void Reset_borad_list(){
			GDEDataManager.ResetToDefault(_key, borad_listKey);
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			data.TryGetCustomList<GDEItemData>(borad_listKey, out borad_list);
			borad_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + borad_listKey, borad_list);
			borad_list.ForEach(x => x.ResetAll());
		}		
		/// <summary>
		/// Calls ResetToDefault for every one of the 25 field keys, then runs the nine item and
		/// list resets, and finally reloads the whole record.
		/// </summary>
		public void ResetAll(){
			GDEDataManager.ResetToDefault(_key, isunlockKey);
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			GDEDataManager.ResetToDefault(_key, upgradeItemKey);
			GDEDataManager.ResetToDefault(_key, iconKey);
			GDEDataManager.ResetToDefault(_key, speedKey);
			GDEDataManager.ResetToDefault(_key, handlKey);
			GDEDataManager.ResetToDefault(_key, nowLanLevelKey);
			GDEDataManager.ResetToDefault(_key, maxLevelKey);
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			GDEDataManager.ResetToDefault(_key, nowpaintKey);
			GDEDataManager.ResetToDefault(_key, nowwheelKey);
			GDEDataManager.ResetToDefault(_key, toshowKey);
			GDEDataManager.ResetToDefault(_key, paint_listKey);
			GDEDataManager.ResetToDefault(_key, wheel_listKey);
			GDEDataManager.ResetToDefault(_key, borad_listKey);
			GDEDataManager.ResetToDefault(_key, speedAddKey);
			GDEDataManager.ResetToDefault(_key, handlAddKey);
			GDEDataManager.ResetToDefault(_key, playerNameKey);
			GDEDataManager.ResetToDefault(_key, sexKey);
			GDEDataManager.ResetToDefault(_key, ageKey);
			GDEDataManager.ResetToDefault(_key, comefromKey);
			GDEDataManager.ResetToDefault(_key, headimageKey);
			GDEDataManager.ResetToDefault(_key, scoreAdKey);
			GDEDataManager.ResetToDefault(_key, temppaintKey);
			GDEDataManager.ResetToDefault(_key, tempwheelKey);

			// These nested resets swap in the default item references and call ResetAll on each
			// nested object, which the plain key resets above do not do.
			Reset_unLockItem();
			Reset_upgradeItem();
			Reset_nowpaint();
			Reset_nowwheel();
			Reset_temppaint();
			Reset_tempwheel();
			Reset_paint_list();
			Reset_wheel_list();
			Reset_borad_list();
			// The final reload refreshes all fields from the record's dictionary. Passing that
			// dictionary makes LoadFromDict take the dictionary branch, so any saved values that
			// remain are still laid on top afterwards.
			Dictionary<string, object> data;
			GDEDataManager.Get(_key, out data);
			LoadFromDict(_key, data);
		}
		#endregion
	}
}
