using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace WELRINOR
{
    /// <summary>
    /// Reads every config table from Resources when constructed and keeps each in a dictionary
    /// keyed by its Id column. All tables load synchronously in the constructor, so construction
    /// blocks until every file is read and parsed, and a malformed row throws out of the
    /// constructor.
    /// </summary>
    public class StaticData
    {
        /// <summary>
        /// One dictionary per table, keyed by each row's Id. The fields and the row objects are
        /// public and mutable, so every holder of this instance shares the same rows.
        /// </summary>
        public Dictionary<int, Cfg_Achieve> DataCfg_Achieve = new Dictionary<int, Cfg_Achieve>();
        public Dictionary<int, Cfg_Award> DataCfg_Award = new Dictionary<int, Cfg_Award>();
        public Dictionary<int, Cfg_Card> DataCfg_Card = new Dictionary<int, Cfg_Card>();
        public Dictionary<int, Cfg_Dialogue> DataCfg_Dialogue = new Dictionary<int, Cfg_Dialogue>();
        public Dictionary<int, Cfg_Entity> DataCfg_Entity = new Dictionary<int, Cfg_Entity>();
        public Dictionary<int, Cfg_Hero> DataCfg_Hero = new Dictionary<int, Cfg_Hero>();
        public Dictionary<int, Cfg_Item> DataCfg_Item = new Dictionary<int, Cfg_Item>();
        public Dictionary<int, Cfg_Language> DataCfg_Language = new Dictionary<int, Cfg_Language>();
        public Dictionary<int, Cfg_Level> DataCfg_Level = new Dictionary<int, Cfg_Level>();
        public Dictionary<int, Cfg_MazeArea> DataCfg_MazeArea = new Dictionary<int, Cfg_MazeArea>();
        public Dictionary<int, Cfg_MazeEven> DataCfg_MazeEven = new Dictionary<int, Cfg_MazeEven>();
        public Dictionary<int, Cfg_MazeMap> DataCfg_MazeMap = new Dictionary<int, Cfg_MazeMap>();
        public Dictionary<int, Cfg_Setting> DataCfg_Setting = new Dictionary<int, Cfg_Setting>();
        public Dictionary<int, Cfg_Talent> DataCfg_Talent = new Dictionary<int, Cfg_Talent>();
        public Dictionary<int, Cfg_Teams> DataCfg_Teams = new Dictionary<int, Cfg_Teams>();
        public Dictionary<int, Cfg_Treasure> DataCfg_Treasure = new Dictionary<int, Cfg_Treasure>();
        /// <summary>
        /// No loader reads another table, so this order only decides which table's error surfaces
        /// first; an exception stops the tables after it from loading.
        /// </summary>
        public StaticData()
        {
            LoadCfg_Achieve();
            LoadCfg_Award();
            LoadCfg_Card();
            LoadCfg_Dialogue();
            LoadCfg_Entity();
            LoadCfg_Hero();
            LoadCfg_Item();
            LoadCfg_Language();
            LoadCfg_Level();
            LoadCfg_MazeArea();
            LoadCfg_MazeEven();
            LoadCfg_MazeMap();
            LoadCfg_Setting();
            LoadCfg_Talent();
            LoadCfg_Teams();
            LoadCfg_Treasure();
        }
        /// <summary>
        /// Returns the raw lines of the TextAsset at 01_Config/CfgTable/&lt;name&gt; under a
        /// Resources folder; the name must match the asset exactly.
        /// </summary>
        private string[] GetData(string name)
        {
            Debug.Log("配置文件加载 =" + name);
            string path = "01_Config/CfgTable/" + name;
            TextAsset textAsset = null;
            // Retries until Resources.Load returns an asset, so this method only returns once a
            // table exists at the path.
            while (textAsset == null)
                textAsset = Resources.Load<TextAsset>(path);
            // Splits on '\n' only. With CRLF files each line keeps a trailing '\r'. int.Parse
            // accepts it as trailing white space, but a text cell at the end of a row keeps it. A
            // final newline leaves an empty last element.
            return textAsset.ToString().Split('\n');
        }
        /// <summary>
        /// Rows need at least six tab-separated cells; fewer makes strArray[num] throw
        /// IndexOutOfRangeException. Cells past the last one read are ignored, here and in every
        /// loader, so columns added at the end of a file do not break loading.
        /// </summary>
        private void LoadCfg_Achieve()
        {
            string[] data = GetData("Cfg_Achieve");
            // Starting at 4 skips the four header lines each table has; every loader does the
            // same. Every later line is parsed as a row. A blank line, including the empty element
            // after a final newline, splits to one empty cell, and int.Parse throws
            // FormatException.
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                // num walks the cells left to right. Each ++num moves to the next column, so
                // adding or removing a column in the file means moving the matching assignment
                // here.
                int num = 0;
                Cfg_Achieve cfgAchieve = new Cfg_Achieve();
                cfgAchieve.Id = int.Parse(strArray[num]);
                ++num;
                cfgAchieve.Icon = int.Parse(strArray[num]);
                ++num;
                cfgAchieve.Val = int.Parse(strArray[num]);
                ++num;
                cfgAchieve.CardAward = int.Parse(strArray[num]);
                ++num;
                cfgAchieve.Name = int.Parse(strArray[num]);
                ++num;
                cfgAchieve.Des = int.Parse(strArray[num]);
                ++num;
                // Dictionary.Add throws ArgumentException on a repeated Id, so Ids must be unique
                // within a table; rows added before the throw stay in the dictionary.
                this.DataCfg_Achieve.Add(cfgAchieve.Id, cfgAchieve);
            }
        }
        /// <summary>
        /// Fixed layout: Id, icon, tile, Type, then eight rand/award_id/num triples, giving 4 + 8×3
        /// = 28 columns per row.
        /// </summary>
        private void LoadCfg_Award()
        {
            string[] data = GetData("Cfg_Award");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Award cfgAward = new Cfg_Award();
                cfgAward.Id = int.Parse(strArray[num]);
                ++num;
                cfgAward.icon = int.Parse(strArray[num]);
                ++num;
                // tile and Type are stored as raw cell text, not parsed.
                cfgAward.tile = strArray[num];
                ++num;
                cfgAward.Type = strArray[num];
                ++num;
                // Triples are read in order 1 to 8, three consecutive columns each; e.g. rand2 is
                // column index 7 and num8 is index 27.
                cfgAward.rand1 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id1 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num1 = int.Parse(strArray[num]);
                ++num;
                cfgAward.rand2 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id2 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num2 = int.Parse(strArray[num]);
                ++num;
                cfgAward.rand3 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id3 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num3 = int.Parse(strArray[num]);
                ++num;
                cfgAward.rand4 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id4 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num4 = int.Parse(strArray[num]);
                ++num;
                cfgAward.rand5 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id5 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num5 = int.Parse(strArray[num]);
                ++num;
                cfgAward.rand6 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id6 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num6 = int.Parse(strArray[num]);
                ++num;
                cfgAward.rand7 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id7 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num7 = int.Parse(strArray[num]);
                ++num;
                cfgAward.rand8 = int.Parse(strArray[num]);
                ++num;
                cfgAward.award_id8 = int.Parse(strArray[num]);
                ++num;
                cfgAward.num8 = int.Parse(strArray[num]);
                ++num;
                this.DataCfg_Award.Add(cfgAward.Id, cfgAward);
            }
        }
        /// <summary>
        /// Reads 25 columns per row in the order of Cfg_Card's properties.
        /// </summary>
        private void LoadCfg_Card()
        {
            string[] data = GetData("Cfg_Card");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Card cfgCard = new Cfg_Card();
                cfgCard.Id = int.Parse(strArray[num]);
                ++num;
                cfgCard.Icon = int.Parse(strArray[num]);
                ++num;
                cfgCard.Name = int.Parse(strArray[num]);
                ++num;
                cfgCard.Des = int.Parse(strArray[num]);
                ++num;
                cfgCard.UpDes = int.Parse(strArray[num]);
                ++num;
                // List cells are split on '|' and each part parsed as an int: "101|102" gives
                // {101, 102}. An empty cell splits to one empty string and int.Parse throws, so
                // every list cell needs at least one number. The same holds for every list column
                // in every loader.
                cfgCard.ShowTip = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgCard.Cost = int.Parse(strArray[num]);
                ++num;
                cfgCard.AreaAtt = int.Parse(strArray[num]);
                ++num;
                cfgCard.Lock = int.Parse(strArray[num]);
                ++num;
                cfgCard.Type = int.Parse(strArray[num]);
                ++num;
                cfgCard.Level = int.Parse(strArray[num]);
                ++num;
                cfgCard.UpCard = int.Parse(strArray[num]);
                ++num;
                cfgCard.Class = int.Parse(strArray[num]);
                ++num;
                cfgCard.Price = int.Parse(strArray[num]);
                ++num;
                cfgCard.Attack = int.Parse(strArray[num]);
                ++num;
                cfgCard.Hp = int.Parse(strArray[num]);
                ++num;
                cfgCard.Entity = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgCard.DiscardEntity = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgCard.AICarp = int.Parse(strArray[num]);
                ++num;
                cfgCard.AIHero = int.Parse(strArray[num]);
                ++num;
                cfgCard.AIWait = int.Parse(strArray[num]);
                ++num;
                // PlaneMove_Z is read before PlaneMove_X, so the file's columns must keep that
                // order.
                cfgCard.PlaneMove_Z = int.Parse(strArray[num]);
                ++num;
                cfgCard.PlaneMove_X = int.Parse(strArray[num]);
                ++num;
                // Floats parse with the invariant culture so '.' is the decimal separator whatever
                // the device locale; "1,5" would not parse as 1.5.
                cfgCard.Plane_X = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                cfgCard.Plane_Z = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                this.DataCfg_Card.Add(cfgCard.Id, cfgCard);
            }
        }
        /// <summary>
        /// Four int columns: Id, Carp, Pause, Des.
        /// </summary>
        private void LoadCfg_Dialogue()
        {
            string[] data = GetData("Cfg_Dialogue");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Dialogue cfgDialogue = new Cfg_Dialogue();
                cfgDialogue.Id = int.Parse(strArray[num]);
                ++num;
                cfgDialogue.Carp = int.Parse(strArray[num]);
                ++num;
                cfgDialogue.Pause = int.Parse(strArray[num]);
                ++num;
                cfgDialogue.Des = int.Parse(strArray[num]);
                ++num;
                this.DataCfg_Dialogue.Add(cfgDialogue.Id, cfgDialogue);
            }
        }
        /// <summary>
        /// Reads 33 columns per row. Name and Des are taken as text and the rest are parsed.
        /// </summary>
        private void LoadCfg_Entity()
        {
            string[] data = GetData("Cfg_Entity");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Entity cfgEntity = new Cfg_Entity();
                cfgEntity.Id = int.Parse(strArray[num]);
                ++num;
                // Name and Des are stored as the raw cell text, so any content, including an empty
                // cell, is accepted.
                cfgEntity.Name = strArray[num];
                ++num;
                cfgEntity.Des = strArray[num];
                ++num;
                cfgEntity.Prefab = int.Parse(strArray[num]);
                ++num;
                cfgEntity.AreaAtt = int.Parse(strArray[num]);
                ++num;
                cfgEntity.Type = int.Parse(strArray[num]);
                ++num;
                cfgEntity.Class = int.Parse(strArray[num]);
                ++num;
                cfgEntity.Size = int.Parse(strArray[num]);
                ++num;
                cfgEntity.TriggerTrea = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.TriggerDialogue = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.DeadUp = int.Parse(strArray[num]);
                ++num;
                cfgEntity.TriggerCont = int.Parse(strArray[num]);
                ++num;
                cfgEntity.TriggerMask = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.Trigger = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.Target = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.CoolDown = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                cfgEntity.Life = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                cfgEntity.Ammo = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.Attack = int.Parse(strArray[num]);
                ++num;
                cfgEntity.HP = int.Parse(strArray[num]);
                ++num;
                cfgEntity.Crit = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                cfgEntity.LifeSteal = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                // Att_Type and Att_Val are parsed independently, and nothing here checks that they
                // have the same length.
                cfgEntity.Att_Type = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.Att_Val = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.Speed = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                cfgEntity.RangeX = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                cfgEntity.RangeZ = float.Parse(strArray[num], CultureInfo.InvariantCulture);
                ++num;
                cfgEntity.SubEntity = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgEntity.Effect = int.Parse(strArray[num]);
                ++num;
                cfgEntity.AttackType = int.Parse(strArray[num]);
                ++num;
                cfgEntity.Attack_Val_1 = int.Parse(strArray[num]);
                ++num;
                cfgEntity.Attack_Val_2 = int.Parse(strArray[num]);
                ++num;
                cfgEntity.Attack_Val_3 = int.Parse(strArray[num]);
                ++num;
                this.DataCfg_Entity.Add(cfgEntity.Id, cfgEntity);
            }
        }
        /// <summary>
        /// Reads 14 columns. IniTreasure and IniCard, the last two, are '|' lists.
        /// </summary>
        private void LoadCfg_Hero()
        {
            string[] data = GetData("Cfg_Hero");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Hero cfgHero = new Cfg_Hero();
                cfgHero.Id = int.Parse(strArray[num]);
                ++num;
                cfgHero.Name = int.Parse(strArray[num]);
                ++num;
                cfgHero.Des = int.Parse(strArray[num]);
                ++num;
                cfgHero.Icon = int.Parse(strArray[num]);
                ++num;
                cfgHero.Class = int.Parse(strArray[num]);
                ++num;
                cfgHero.WallId = int.Parse(strArray[num]);
                ++num;
                cfgHero.WallHp = int.Parse(strArray[num]);
                ++num;
                cfgHero.AddHp = int.Parse(strArray[num]);
                ++num;
                cfgHero.AddAttack = int.Parse(strArray[num]);
                ++num;
                cfgHero.AddMagic = int.Parse(strArray[num]);
                ++num;
                cfgHero.BaseCard = int.Parse(strArray[num]);
                ++num;
                cfgHero.IniGold = int.Parse(strArray[num]);
                ++num;
                cfgHero.IniTreasure = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgHero.IniCard = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                this.DataCfg_Hero.Add(cfgHero.Id, cfgHero);
            }
        }
        /// <summary>
        /// Reads six columns. The second column (index 1) is skipped and stored nowhere.
        /// </summary>
        private void LoadCfg_Item()
        {
            string[] data = GetData("Cfg_Item");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Item cfgItem = new Cfg_Item();
                cfgItem.Id = int.Parse(strArray[num]);
                ++num;
                // Skips column index 1; Name is read from index 2.
                ++num;
                cfgItem.Name = strArray[num];
                ++num;
                cfgItem.Des = strArray[num];
                ++num;
                cfgItem.Type = int.Parse(strArray[num]);
                ++num;
                cfgItem.Class = int.Parse(strArray[num]);
                ++num;
                this.DataCfg_Item.Add(cfgItem.Id, cfgItem);
            }
        }
        /// <summary>
        /// Id followed by six text columns in the order cn, en, tw, de, fr, jp; the texts are
        /// stored unparsed.
        /// </summary>
        private void LoadCfg_Language()
        {
            string[] data = GetData("Cfg_Language");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Language cfgLanguage = new Cfg_Language();
                cfgLanguage.Id = int.Parse(strArray[num]);
                ++num;
                cfgLanguage.cn = strArray[num];
                ++num;
                cfgLanguage.en = strArray[num];
                ++num;
                cfgLanguage.tw = strArray[num];
                ++num;
                cfgLanguage.de = strArray[num];
                ++num;
                cfgLanguage.fr = strArray[num];
                ++num;
                // jp is the last cell read in a row, so on CRLF files its text ends with '\r'.
                cfgLanguage.jp = strArray[num];
                ++num;
                this.DataCfg_Language.Add(cfgLanguage.Id, cfgLanguage);
            }
        }
        /// <summary>
        /// Five int columns: Id, Name, Icon, MapId, Layer.
        /// </summary>
        private void LoadCfg_Level()
        {
            string[] data = GetData("Cfg_Level");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Level cfgLevel = new Cfg_Level();
                cfgLevel.Id = int.Parse(strArray[num]);
                ++num;
                cfgLevel.Name = int.Parse(strArray[num]);
                ++num;
                cfgLevel.Icon = int.Parse(strArray[num]);
                ++num;
                cfgLevel.MapId = int.Parse(strArray[num]);
                ++num;
                cfgLevel.Layer = int.Parse(strArray[num]);
                ++num;
                this.DataCfg_Level.Add(cfgLevel.Id, cfgLevel);
            }
        }
        /// <summary>
        /// Ten columns are read, nine are stored, and five of those are '|' lists.
        /// </summary>
        private void LoadCfg_MazeArea()
        {
            string[] data = GetData("Cfg_MazeArea");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_MazeArea cfgMazeArea = new Cfg_MazeArea();
                cfgMazeArea.Id = int.Parse(strArray[num]);
                ++num;
                // Skips column index 1 without storing it; AreaType is read from index 2.
                ++num;
                cfgMazeArea.AreaType = int.Parse(strArray[num]);
                ++num;
                cfgMazeArea.AreaWeight = int.Parse(strArray[num]);
                ++num;
                cfgMazeArea.Teams = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeArea.MazeEven = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeArea.HpAward = int.Parse(strArray[num]);
                ++num;
                cfgMazeArea.GoldAward = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeArea.CardsAward = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeArea.TreasureAward = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                this.DataCfg_MazeArea.Add(cfgMazeArea.Id, cfgMazeArea);
            }
        }
        /// <summary>
        /// Five leading columns, then four option groups of seven columns each: SeletDes, ContGold,
        /// Rand, SeletType, SeletVal, SeletRandType, SeletRandVal. That is 5 + 4×7 = 33 columns.
        /// </summary>
        private void LoadCfg_MazeEven()
        {
            string[] data = GetData("Cfg_MazeEven");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_MazeEven cfgMazeEven = new Cfg_MazeEven();
                cfgMazeEven.Id = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.Icon = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.Name = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.Class = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.Des = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.SeletDes_1 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.ContGold_1 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.Rand_1 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.SeletType_1 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletVal_1 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandType_1 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandVal_1 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                // Group 2 starts at column index 12 (5 + 7), group 3 at 19 and group 4 at 26.
                cfgMazeEven.SeletDes_2 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.ContGold_2 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.Rand_2 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.SeletType_2 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletVal_2 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandType_2 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandVal_2 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletDes_3 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.ContGold_3 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.Rand_3 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.SeletType_3 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletVal_3 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandType_3 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandVal_3 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletDes_4 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.ContGold_4 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.Rand_4 = int.Parse(strArray[num]);
                ++num;
                cfgMazeEven.SeletType_4 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletVal_4 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandType_4 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeEven.SeletRandVal_4 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                this.DataCfg_MazeEven.Add(cfgMazeEven.Id, cfgMazeEven);
            }
        }
        /// <summary>
        /// Seven columns. Column index 1 is skipped.
        /// </summary>
        private void LoadCfg_MazeMap()
        {
            string[] data = GetData("Cfg_MazeMap");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_MazeMap cfgMazeMap = new Cfg_MazeMap();
                cfgMazeMap.Id = int.Parse(strArray[num]);
                ++num;
                // Skips column index 1; MapMaxYLayer is read from index 2.
                ++num;
                cfgMazeMap.MapMaxYLayer = int.Parse(strArray[num]);
                ++num;
                cfgMazeMap.MonterHp = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgMazeMap.MapMaxXRow = int.Parse(strArray[num]);
                ++num;
                cfgMazeMap.PathNum = int.Parse(strArray[num]);
                ++num;
                cfgMazeMap.Areas = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                // LayerAreas stays as '|'-split strings, not ints. Its parts can hold any text,
                // and an empty cell becomes one empty string instead of throwing.
                cfgMazeMap.LayerAreas = strArray[num].Split('|');
                ++num;
                this.DataCfg_MazeMap.Add(cfgMazeMap.Id, cfgMazeMap);
            }
        }
        /// <summary>
        /// Three columns. Name and ValArray are both int lists here, so each cell needs at least
        /// one number.
        /// </summary>
        private void LoadCfg_Setting()
        {
            string[] data = GetData("Cfg_Setting");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Setting cfgSetting = new Cfg_Setting();
                cfgSetting.Id = int.Parse(strArray[num]);
                ++num;
                cfgSetting.Name = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgSetting.ValArray = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                this.DataCfg_Setting.Add(cfgSetting.Id, cfgSetting);
            }
        }
        /// <summary>
        /// Ten columns. Name and Des are stored as text; Icon and everything after it are parsed.
        /// </summary>
        private void LoadCfg_Talent()
        {
            string[] data = GetData("Cfg_Talent ");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Talent cfgTalent = new Cfg_Talent();
                cfgTalent.Id = int.Parse(strArray[num]);
                ++num;
                cfgTalent.Name = strArray[num];
                ++num;
                cfgTalent.Des = strArray[num];
                ++num;
                cfgTalent.Icon = int.Parse(strArray[num]);
                ++num;
                cfgTalent.Close = int.Parse(strArray[num]);
                ++num;
                cfgTalent.Open = int.Parse(strArray[num]);
                ++num;
                cfgTalent.AttType = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTalent.AttVal = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTalent.TriggerType = int.Parse(strArray[num]);
                ++num;
                cfgTalent.TriggerVal = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                this.DataCfg_Talent.Add(cfgTalent.Id, cfgTalent);
            }
        }
        /// <summary>
        /// Reads 16 columns. Name is parsed as an int, while Des is kept as text.
        /// </summary>
        private void LoadCfg_Teams()
        {
            string[] data = GetData("Cfg_Teams");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Teams cfgTeams = new Cfg_Teams();
                cfgTeams.Id = int.Parse(strArray[num]);
                ++num;
                cfgTeams.Name = int.Parse(strArray[num]);
                ++num;
                cfgTeams.Des = strArray[num];
                ++num;
                cfgTeams.Dialogue = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTeams.Treasure_0 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTeams.Treasure_1 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTeams.Scroll_1 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTeams.Scroll_2 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTeams.Scroll_3 = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTeams.Class = int.Parse(strArray[num]);
                ++num;
                cfgTeams.BaseCardLevel = int.Parse(strArray[num]);
                ++num;
                cfgTeams.BaseCard = int.Parse(strArray[num]);
                ++num;
                cfgTeams.BaseCardUp = int.Parse(strArray[num]);
                ++num;
                cfgTeams.WallId = int.Parse(strArray[num]);
                ++num;
                cfgTeams.Player = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTeams.Monster = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                this.DataCfg_Teams.Add(cfgTeams.Id, cfgTeams);
            }
        }
        /// <summary>
        /// Reads 16 columns. TriggerVal is a single int here, while Cfg_Talent's TriggerVal is read
        /// as a list.
        /// </summary>
        private void LoadCfg_Treasure()
        {
            string[] data = GetData("Cfg_Treasure");
            for (int index = 4; index < data.Length; ++index)
            {
                string[] strArray = data[index].Split('\t');
                int num = 0;
                Cfg_Treasure cfgTreasure = new Cfg_Treasure();
                cfgTreasure.Id = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Name = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Des = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Lock = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Icon = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Level = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.UpTrea = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Class = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Price = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.Entity = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTreasure.AttType = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTreasure.AttVal = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTreasure.BattleAttType = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTreasure.BattleAttVal = Array.ConvertAll<string, int>(strArray[num].Split('|'), new Converter<string, int>(int.Parse));
                ++num;
                cfgTreasure.TriggerType = int.Parse(strArray[num]);
                ++num;
                cfgTreasure.TriggerVal = int.Parse(strArray[num]);
                ++num;
                this.DataCfg_Treasure.Add(cfgTreasure.Id, cfgTreasure);
            }
        }
    }
}
