/*
 * Keeps the city map in memory and mirrors it to the "SaveCity" persistent entry. Construction
 * loads the entry when it exists, saving writes it and clears the new flag, and deleting resets
 * both.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace WELRINOR
{
	public class CityData
	{
		/// <summary>
		/// 地图数据
		/// </summary>
		public CityMapData mazeCityData = new CityMapData ();
		bool isNewCity = false;

		public CityData ()
		{
			isNewCity = Tools.ExistPersistentData ("SaveCity") ? false : true;
			if (!isNewCity) {
				mazeCityData = JsonConvert.DeserializeObject<CityMapData> (Tools.LoadPersistentData ("SaveCity"));
			}
		}

		public bool IsNewCity {
			get {
				return isNewCity;
			}
		}

		public void DeleteCityData ()
		{
			mazeCityData = new CityMapData ();
			isNewCity = true;
			Tools.DestroyPersistentData ("SaveCity");
		}

		/// <summary>
		/// A null argument writes the current map; otherwise the given map is written and becomes
		/// the current one.
		/// </summary>
		public void SaveCityData (CityMapData City = null)
		{
			if (City == null) {
				Tools.SavePersistentData ("SaveCity", mazeCityData);
			} else {
				Tools.SavePersistentData ("SaveCity", City);
				mazeCityData = City;
			}
			isNewCity = false;
		}
	}
}
