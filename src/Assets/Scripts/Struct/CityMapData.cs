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
            Dictionary<int, List<int>> List = new Dictionary<int, List<int>>();
            for (int i = 1; i <= 3; i++)
            {
                List<int> List_Layer = new List<int>();
                List<int> List_Rand = new List<int>();
                List<int> List_IsLandIds = new List<int>();
                foreach (var item in LevelCfg)
                {
                    if (item.Value.Layer == i)
                    {
                        List_Layer.Add(item.Key);
                    }
                }
                List_Rand = Game.C_RandSeed.RandomList<int>(List_Layer);

                List_IsLandIds.Add(List_Rand[0]);
                List.Add(i,List_IsLandIds);
            }

            for (int i = 1; i <= 3; i++)
            {
                for (int j = 0; j < List[i].Count; j++)
                {
                    CityIsLand m_cityislan = new CityIsLand();
                    m_cityislan.IsLandId = List[i][j];
                    if (i == 1)//第一层解开
                    {
                        m_cityislan.IsLandState = CityIsLandState.Activate;
                    }
                    else
                    {
                        m_cityislan.IsLandState = CityIsLandState.Normal;
                    }
                    if (i < 3)//不是最后一层
                    {
                        m_cityislan.OpenIsLand = List[i + 1];//解开下一层的岛屿
                    }
                    else
                    {
                        m_cityislan.OpenIsLand = new List<int>();
                    }
                    m_cityislan.ClosedIsLand = List[i];//已经解开的这一层岛屿
                    m_cityislan.IniSeed = Game.C_RandSeed.UesSeed();

                    List_CityIsLand.Add(m_cityislan.IsLandId, m_cityislan);
                }
            }
        }
        public void FinishCityIsLand(int isLandId)
        {
            List<int> Open = List_CityIsLand[isLandId].OpenIsLand;
            List<int> Cloes = List_CityIsLand[isLandId].ClosedIsLand;

            for (int i = 0; i < Cloes.Count; i++)
            {
                List_CityIsLand[Cloes[i]].IsLandState = CityIsLandState.Normal;

            }

            List_CityIsLand[isLandId].IsLandState = CityIsLandState.Finish;

            for (int i = 0; i < Open.Count; i++)
            {
                List_CityIsLand[Open[i]].IsLandState = CityIsLandState.Activate;
            }

        }
    }



}
