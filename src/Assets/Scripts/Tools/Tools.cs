/*
 * Static helpers: load a png into a sprite with a WWW coroutine, read config table lines from
 * Resources, and read, write or delete JSON saves under persistentDataPath. They also shuffle an
 * index list and draw award items. GetAward_item builds an Awarddata with GetAwarddata and either
 * rolls each item on its own or makes one weighted draw with WeightItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace WELRINOR
{
    public static class Tools
    {
        //加载图片到精灵
        public static IEnumerator LoadImage(string url, SpriteRenderer render)
        {
            // Callers pass the url without an extension; ".png" is always appended.
            url += ".png";
            WWW www = new WWW(url);
            while (!www.isDone)
            {
                yield return www;
            }
            Texture2D texture = www.texture;
            // The sprite covers the whole texture and has its pivot at the center.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            render.sprite = sprite;
        }

        //读取配置表的行
        public static string[] GetData(string name)
        {
            string path = ConstPro.PATH_R_CfgData + name;
            TextAsset textAsset = null;
            // Resources.Load is called again until the asset is found.
            while (textAsset == null)
            {
                textAsset = Resources.Load<TextAsset>(path);
            }
            // The text is split on '\n' only, so lines from a CRLF file keep a trailing '\r'.
            return textAsset.ToString().Split('\n');
        }

        //读取存档
        public static string LoadPersistentData(string assetName)
        {
            // Every save helper builds the same path form: persistentDataPath + "//" + name +
            // ".json".
            assetName = Application.persistentDataPath + "//" + assetName + ".json";
            Debug.Log("读取=" + assetName);
            if (!File.Exists(assetName))
            {
                return null;
            }
            string content;
            using (StreamReader reader = new StreamReader(assetName))
            {
                content = reader.ReadToEnd();
            }
            // An empty file returns null, the same as a missing one.
            if (content.Length > 0)
            {
                return content;
            }
            return null;
        }

        //存档是否存在
        public static bool ExistPersistentData(string assetName)
        {
            return File.Exists(Application.persistentDataPath + "//" + assetName + ".json");
        }

        //删除存档
        public static void DestroyPersistentData(string assetName)
        {
            string path = Application.persistentDataPath + "//" + assetName + ".json";
            File.Delete(path);
            Debug.Log("删除" + path);
        }

        //储存存档
        public static void SavePersistentData<T>(string assetName, T Instance)
        {
            string path = Application.persistentDataPath + "//" + assetName + ".json";
            Debug.Log("储存" + path);
            // CreateText creates the file or overwrites it, and WriteLine adds a newline after the
            // JSON.
            FileInfo fileInfo = new FileInfo(path);
            using (StreamWriter writer = fileInfo.CreateText())
            {
                writer.WriteLine(JsonConvert.SerializeObject(Instance));
            }
        }

        //打乱0到maxnum-1的序列
        public static List<int> RandListInt(int maxnum)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < maxnum; i++)
            {
                list.Add(i);
            }
            // Fisher–Yates shuffle: each i is swapped with a random index in [i, maxnum), since
            // Random.Range's int maximum is exclusive. A maxnum of 0 or 1 returns the list
            // unshuffled.
            for (int i = 0; i < maxnum - 1; i++)
            {
                int index = Random.Range(i, maxnum);
                int temp = list[index];
                list[index] = list[i];
                list[i] = temp;
            }
            return list;
        }

        //获取奖励物品
        public static List<Award_item> GetAward_item(int id)
        {
            Awarddata award = GetAwarddata(id);
            List<Award_item> result = new List<Award_item>();
            // For a "Rand" award each item is rolled on its own against 0–9999, so rand 2500 gives
            // a 25% chance. Any number of items, including none, can result.
            if (award.type == "Rand")
            {
                foreach (Award_item item in award.List_Award_Item)
                {
                    int rand = Random.Range(0, 10000);
                    if (item.rand > rand)
                    {
                        Award_item newItem = new Award_item();
                        // An item_id of 9999 makes num act as another award id, which is then
                        // drawn from by weight.
                        if (item.item_id == 9999)
                        {
                            newItem = WeightItem(item.num);
                        }
                        else
                        {
                            newItem.item_id = item.item_id;
                            newItem.num = item.num;
                        }
                        result.Add(newItem);
                    }
                }
            }
            else
            {
                // Any other type gives exactly one weighted draw from the same award id.
                result.Add(WeightItem(id));
            }
            return result;
        }

        //按权重抽取物品
        private static Award_item WeightItem(int id)
        {
            Awarddata award = GetAwarddata(id);
            // The roll walks down the weights. For weights [3000, 5000, 2000] and a roll of 6500:
            // 3000 is not greater, so the roll becomes 3500; 5000 is greater, so the second item
            // is picked.
            int rand = Random.Range(0, 10000);
            for (int i = 0; i < award.List_Award_Item.Count; i++)
            {
                Award_item item = award.List_Award_Item[i];
                if (item.rand > rand)
                {
                    if (item.item_id == 9999)
                    {
                        return WeightItem(item.num);
                    }
                    Award_item newItem = new Award_item();
                    newItem.item_id = item.item_id;
                    newItem.num = item.num;
                    return newItem;
                }
                rand -= item.rand;
            }
            // If no weight beats the roll, the last item is returned. An award with no items
            // throws here.
            return award.List_Award_Item[award.List_Award_Item.Count - 1];
        }

        //按id读取奖励表
        private static Awarddata GetAwarddata(int id)
        {
            // A missing award id throws KeyNotFoundException from the config dictionary.
            Cfg_Award cfg = Game.C_CfgData.DataCfg_Award[id];
            Awarddata award = new Awarddata { id = cfg.Id, icon = cfg.icon, tile = cfg.tile, type = cfg.Type };
            int[] rands = { cfg.rand1, cfg.rand2, cfg.rand3, cfg.rand4, cfg.rand5, cfg.rand6, cfg.rand7, cfg.rand8 };
            int[] items = { cfg.award_id1, cfg.award_id2, cfg.award_id3, cfg.award_id4, cfg.award_id5, cfg.award_id6, cfg.award_id7, cfg.award_id8 };
            int[] nums = { cfg.num1, cfg.num2, cfg.num3, cfg.num4, cfg.num5, cfg.num6, cfg.num7, cfg.num8 };
            // Only slots with rand greater than 0 become items, kept in slot order 1 to 8.
            for (int i = 0; i < rands.Length; i++)
            {
                if (rands[i] > 0)
                {
                    award.List_Award_Item.Add(new Award_item { rand = rands[i], item_id = items[i], num = nums[i] });
                }
            }
            return award;
        }
    }
}
