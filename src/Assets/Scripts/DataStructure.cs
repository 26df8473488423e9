/*
 * Shared data types for the game: enums for unit spawning, animation and battle state, card
 * upgrades and card piles, maze and island progress, hero attributes, UI form behaviour and
 * message-channel keys, plus plain structs for cards, save data, run logs and area rewards. Most
 * enums and structs are marked Serializable. Structs that hold a List or Dictionary share that
 * collection with every copy of the struct, because only the reference is copied.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace WELRINOR
{
    [Serializable]
    public enum Enum_UnitSpawnType
    {
        Unit,
        Skill,
        Bullet,
        Hero
    }
    [Serializable]
    public enum Enum_UnitAnim
    {
        Idle,
        Move,
        Attack,
        Enter
    }
    [Serializable]
    public enum Enum_UnitBattle
    {
        /// <summary>
        /// XTriggerSystem sets a unit's State to Attack when one of its triggers fires.
        /// </summary>
        Move, Attack, Normal, Frozen, Fly, Dead
    }
    [Serializable]
    public enum Enum_UnitType
    {
        Unknown,    //未知
        Hero,       //英雄
        Unit,       //大兵
        Chille,    //地图建筑
    }
    [Serializable]
    public enum Enum_CardUpType   //卡牌升级可选项
    {
        CardUp,
        CardRemove,
        CardFirst,
        CardChange,
        CardCopy,
        CardSteal,
        CardAmmo,
        CardCrit,
        CardTime,
        Fly,//冲锋
         Frozen,//虚弱
        CardSub
    }
    [Serializable]
    public enum Enum_CardDesk   //卡牌堆枚举
    {
        Desk_Keep,
        Desk_Hand,
        Desk_Dead,
    }
    /// <summary>
    /// Settings are exposed as a string-to-string dictionary, with a separate accessor for a
    /// maximum number.
    /// </summary>
    public interface IConfigManager
    {
        Dictionary<string, string> AppSetting { get; }
        int GetAppSettingMaxNumber();
    }

    [System.Serializable]
    public enum MazeAreaType
    {
        None, Monster, Elite, Boss, Shop, Rest, Treasure, Unknown, Arena
    }
    [Serializable]
    public enum MazeAreaState
    {
        Normal,
        Activate,
        Finish,
        Disable,
    }
    [Serializable]
    public enum CityIsLandState
    {
        Normal,
        Activate,
        Finish,
    }

    [Serializable]
    public enum Enum_HeroBattleAtt//战斗阶段英雄属性
    {
        None,
        Attack,//攻击
        Defend,//防御
        Power,//灵力
        Defence_Magic,//护魔
        Crit_Unit,//单位暴击率
        Crit_Spell,//技能暴击率
        LifeSteal_Unit,//单位攻击吸血
        LifeSteal_Spell,//法术攻击吸血
        Power_Dao,//刀剑攻击力加成
        Cost_Spell_Card,
        Cost_Skill_Card,
        Cost_Minion_Card,
        Cost_Build_Card,
        MaxNum_HandsCard,
        MaxNum_Mana,
        ManaLeft,
        EndDay,
        AppleAtt,
        UnitAtt
    }

    [Serializable]
    public enum Enum_HeroMazeAtt//探索阶段英雄属性
    {
        None,
        AttackCardUp,

        SkillCardUp,

        UnitCardUp,

        BuildCardUp,

        RestGetTreasure,

        RestRemoveCard,

        RestUPPower,

        RestUPAttack
    }


    [Serializable]
    public enum Enum_CountNumMaze
    {
        Monster_Num,
        Elite_Num,
        Boss_Num,
        Maze_Evens_Num,
        Maze_Cards_Num,
        Maze_Treasure_Num
    }

    public enum Enum_Language
    {
        cn, en, tw, de, fr, jp
    }    

    public struct Str_MainCity
    {
        public int SeletLandId;
        public ulong SeletLandSeed;
    }
    public struct Str_Maze
    {
        public MazeArea SeletMazeArea;
    }
    public struct IsLandPod
    {
        public int IsLandId;
        public ulong IsLandSeed;
    }

    [Serializable]
    public struct CardData
    {
        public int CardId;
        public int CardCfgId;
        public int Frist;
        public int Bless;//0非 1是祝福卡

    }
    [System.Serializable]
    public struct LogRecordData
    {
        public int idTemp;
        public int HeroId;
        public ulong IniSeed;
        public bool AutoSeed;
        public bool Win;
        public int Score;
        public string time;
        public int Type;
        /// <summary>
        /// Copying a LogRecordData copies only the dictionary references, so both copies read and
        /// write the same card and treasure tables.
        /// </summary>
        public Dictionary<int, int> Dic_CardsDeskData;
        public Dictionary<int, int> Dic_TreasureDeskData;
    }
    [System.Serializable]
    public struct HeroSaveData
    {
        public int m_HeroId;             //英雄id
        public int m_HeroWallId;         //守墙Id
        public int m_BaseCard;
        public int m_HeroHp;             //生命
        public int m_HeroHpMax;          //生命上限
        public int m_HeroGold;          //金钱
        /// <summary>
        /// Both attribute dictionaries are reference types, so a copied HeroSaveData shares them
        /// with the original.
        /// </summary>
        public Dictionary<Enum_HeroBattleAtt, int> m_HeroBatleAtt;  //属性
        public Dictionary<Enum_HeroMazeAtt, int> m_HeroMazeAtt;     //属性

        public int m_CardCreatId;             //创建idcard

        public int m_GameHeroLevel;           //剧情进入

        public ulong m_IniSeed;
        public ulong m_NowSeed;
        /// <summary>
        /// These lists are also shared by reference when the struct is copied, unlike the value
        /// fields around them.
        /// </summary>
        public List<int> m_BossTrea;
        public List<int> m_BossCard;

        public List<CardData> m_BlessCard;
        public bool m_Bless;
        public bool m_AutoIniSeed;
        public List<int> m_FinishAreaCount;
        public int m_SumGold;

        public int ShopRemoveCount;
        public int ShopChangeCount;

    }

    [Serializable]
    public struct AreaAwardData
    {
        public int HP;
        public int Gold;
        public List<int> Treasure;
        /// <summary>
        /// The award holds card values rather than references, so changing a card here leaves other
        /// CardData copies unchanged.
        /// </summary>
        public List<CardData> Cards;
    }

    [System.Serializable]
    public struct PlaySaveData
    {
        public List<int> HeroExp;
        public List<int> HeroGameLevel;
        public List<int> UnLockCard;
        public List<int> UnLockTrea;
        public List<int> UnLockAchieve;
        public int GameSumGold;
        public int GameSumCard;
        public int GameSumTrea;
        public int GameSumBattle;

        public int GameSumLose;
        public int GameSumWin;
    }

    public struct Showdata
    {
        /// <summary>
        /// Pairs an integer type tag with a card value.
        /// </summary>
        public int type;
        public CardData data;
    }

    /// <summary>
    /// Each enum here has no explicit values, so its members are numbered from zero in declaration
    /// order.
    /// </summary>
    public enum UIFormShowMode
    {
        Normal,
        ReverseChange,
        HideOther,
    }

    public enum UIFormType
    {
        Normal,
        Fixed,
        PopUp,
    }

    public enum UIFormLucenyType
    {
        //不透明
        Lucecy,
        //半透明
        HalfLucecy,
        //穿透
        Pentrate,
        //半穿透
        HalfPentrate,
    }
    public struct UnitIniPosRot
    {
        public Vector3 Pos;//出生位置
        public int RotateCarp_Y;//根节点旋转Y
        public int Rotate_X;//绕X旋转
    }

    /// <summary>
    /// Keys that select a message channel for Game.C_MsgEvent.SendMessage; XTriggerSystem sends on
    /// Dialogue and TreaShow.
    /// </summary>
    public enum Enum_EvenKey
    {
        UI,
        CardUpDesk,
        CardUpShow,
        MazeEvenCall,
        UICard,
        Player,
        MazeTreasure,
        Camera,
        Damage,
        AttText,
        Achieve,
        TouchNotile,
        Dialogue,
        Effect,
        Bullet,
        Unit,
        DrawCardTime,
        BattleEven,
        GameEnd,
        TreaShow,
        MazeEven,
    }

}
