/*
 * Cache classes for level table rows and for new-player tip data; newPlayerTip can make a copy of
 * another instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRINOR
{
    public class leveldata
    {
        //表格数据缓存类
        public int id;
        public string bg;
        public int level_Type;
        public int level_Tile;
        public int level_Award;
        public int Award_BOX_S;
        public int Award_BOX_M;
        public int Award_BOX_L;
        public int Star01;
        public int Star02;
        public int Star03;
        public int point_1;
        public int color_1;
        public int point_2;
        public int color_2;
        public int point_3;
        public int color_3;
    }

    public class newPlayerTip//引导数据缓存
    {
        public List<int> List_TextId = new List<int>();
        public List<Transform> List_TipArea = new List<Transform>();

        /// <summary>
        /// Returns null for null input. The copy gets new lists, but the Transform entries are the
        /// same scene objects as in the source.
        /// </summary>
        public newPlayerTip CopyNewPlayerTip(newPlayerTip data)
        {
            if (data == null)
            {
                return null;
            }
            newPlayerTip copy = new newPlayerTip();
            for (int i = 0; i < data.List_TextId.Count; i++)
            {
                copy.List_TextId.Add(data.List_TextId[i]);
            }
            for (int i = 0; i < data.List_TipArea.Count; i++)
            {
                copy.List_TipArea.Add(data.List_TipArea[i]);
            }
            return copy;
        }
    }

}
