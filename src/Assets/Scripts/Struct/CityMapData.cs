/*
 * Serializable city map of islands in three layers. NewCityIsLandMap picks one random level per
 * layer from the level config, sets layer 1 to Activate and the other layers to Normal, and gives
 * each island a seed. Each island links to the next layer's islands through OpenIsLand and to its
 * own layer through ClosedIsLand. FinishCityIsLand uses those links to mark an island Finish,
 * reset its layer to Normal and activate the next layer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    [System.Serializable]
    public class CityIsLand
    {
        public int IsLandId;
        public CityIsLandState IsLandState;
        public ulong IniSeed;

        public int[] Pos;
        public List<int> OpenIsLand;
        public List<int> ClosedIsLand;


    }

    [System.Serializable]
    public class CityMapData
    {
        public Dictionary<int, CityIsLand> List_CityIsLand;


        public void NewCityIsLandMap()
        {

            Game.C_PlayerData.Hero.SaveHeroSaveData(false);
            List_CityIsLand = new Dictionary<int, CityIsLand>();
            Dictionary<int, Cfg_Level> LevelCfg = Game.C_CfgData.DataCfg_Level;
            Dictionary<int, List<int>> Dic_LayerIsLand = new Dictionary<int, List<int>>();
            // There are always exactly layers 1 to 3, and each gets a list of level ids whose
            // Layer matches.
            for (int i = 1; i <= 3; i++)
            {
                List<int> List_Layer = new List<int>();
                List<int> List_IsLandIds = new List<int>();
                foreach (var item in LevelCfg)
                {
                    if (item.Value.Layer == i)
                    {
                        List_Layer.Add(item.Key);
                    }
                }
                // The layer's level ids are shuffled and only the first is kept, so each layer has
                // one island. A layer with no levels makes List_Rand[0] throw.
                List<int> List_Rand = Game.C_RandSeed.RandomList<int>(List_Layer);

                List_IsLandIds.Add(List_Rand[0]);
                Dic_LayerIsLand.Add(i,List_IsLandIds);
            }

            for (int i = 1; i <= 3; i++)
            {
                for (int j = 0; j < Dic_LayerIsLand[i].Count; j++)
                {
                    CityIsLand cityIsLand = new CityIsLand();
                    cityIsLand.IsLandId = Dic_LayerIsLand[i][j];
                    if (i == 1)//第一层解开
                    {
                        cityIsLand.IsLandState = CityIsLandState.Activate;
                    }
                    else
                    {
                        cityIsLand.IsLandState = CityIsLandState.Normal;
                    }
                    if (i < 3)//不是最后一层
                    {
                        // This is the next layer's list object itself, so islands share these
                        // lists.
                        cityIsLand.OpenIsLand = Dic_LayerIsLand[i + 1];//解开下一层的岛屿
                    }
                    else
                    {
                        cityIsLand.OpenIsLand = new List<int>();
                    }
                    cityIsLand.ClosedIsLand = Dic_LayerIsLand[i];//已经解开的这一层岛屿
                    // Seeds are drawn in island order from the shared seeded random.
                    cityIsLand.IniSeed = Game.C_RandSeed.UesSeed();

                    // Level ids are dictionary keys, each with a single Layer, so no id repeats
                    // across layers and Add does not throw here.
                    List_CityIsLand.Add(cityIsLand.IsLandId, cityIsLand);
                }
            }
        }
        public void FinishCityIsLand(int isLandId)
        {
            List<int> Open = List_CityIsLand[isLandId].OpenIsLand;
            List<int> Closed = List_CityIsLand[isLandId].ClosedIsLand;

            // ClosedIsLand holds the finished island itself, so it is first set to Normal and then
            // to Finish below. This order is needed for the island to end as Finish.
            for (int i = 0; i < Closed.Count; i++)
            {
                List_CityIsLand[Closed[i]].IsLandState = CityIsLandState.Normal;

            }

            List_CityIsLand[isLandId].IsLandState = CityIsLandState.Finish;

            // For example, finishing layer-1 island 12 with OpenIsLand [25] sets 12 to Finish and
            // 25 to Activate. Last-layer islands have an empty list, so nothing is activated.
            for (int i = 0; i < Open.Count; i++)
            {
                List_CityIsLand[Open[i]].IsLandState = CityIsLandState.Activate;
            }

        }
    }



}
