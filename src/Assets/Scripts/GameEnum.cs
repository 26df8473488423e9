/*
 * Holds the integer codes the game shares with its configuration tables: battle trigger kinds,
 * card types and traits, deck-edit actions, text and setting ids, score and achievement keys, and
 * a few scene, maze, UI and treasure codes. The numbers are matched against values read from the
 * Cfg tables named in the summaries, so the numeric values, not the member names, must stay
 * stable. Several enums start at an explicit number and count up by one, so inserting a member in
 * the middle shifts every value after it.
 */
namespace WELRINOR
{
    /// <summary>
    /// 战斗事件类型 (Cfg_Entity.Trigger)
    /// </summary>
    public static class Enum_Even
    {
        /// <summary>
        /// Plain int constants rather than an enum, so they compare directly with the int array
        /// Cfg_Entity.Trigger; 4, 5 and 7 to 9 have no constant here.
        /// </summary>
        public const int BattleRoundStart = 1;
        public const int PlayCard = 2;
        public const int UnitDead = 3;
        public const int DiscardCard = 6;
        public const int AutoDiscardHandCard = 10;
        public const int PlayerCardsNull = 11;
    }

    /// <summary>
    /// 卡牌类型 (Cfg_Card.Type)
    /// </summary>
    public enum Enum_CardType
    {
        /// <summary>
        /// Starts at 1, so Skill is 2 and Resource is 6; a table value of 0 matches no member.
        /// </summary>
        Spell = 1,
        Skill,
        Minion,
        Build,
        Weapon,
        Resource
    }

    /// <summary>
    /// 卡牌特性 (CardData.Frist)
    /// </summary>
    public enum Enum_CardFirst
    {
        JinBi = 1, MoDan, Grid, Op, Shihun, Jushi, FaShu, FengXian, FuHuo, YuanSu, Mo, Lingyun, Xueyin, JingChan, XiaoFei, DuLi
    }

    /// <summary>
    /// 卡组编辑界面 (UIMaze_CardUpDesk)
    /// </summary>
    public enum Enum_CardUpDeskType
    {
        UpCard,
        DeleteCard,
        AddCard,
        ChangeCardOne,
        RondCopy,
        UpAll,
        UpAttCard,
        ReversalPolarity,
        RondAttUpCard,
        RondCost,
        Deleteall,
        UpCardOne
    }

    public enum Enum_UpDeskType
    {
        Spell, Summon, Cast, Break, Energy, Attack, Range, Protect, Speed
    }

    /// <summary>
    /// 文本id (Cfg_Language)
    /// </summary>
    public enum Enum_Text
    {
        /// <summary>
        /// Following members count on from 1101, so CardAddHp is 1106 and flt_CardCountMax is 1110;
        /// these are Cfg_Language ids of the kind Localization.GetText takes.
        /// </summary>
        CardAddAttack = 1101,
        CardAddAttack_Up,
        CardAddAttack_Up2,
        CardAddAttack_Up3,
        CardAddAttack_Up4,
        CardAddHp,
        Fly,
        Frozen,
        Shield,
        flt_CardCountMax
    }

    /// <summary>
    /// 结算得分 (Cfg_Setting)
    /// </summary>
    public enum Enum_Score
    {
        /// <summary>
        /// Counts up from 3001: BattleNum is 3002 and EventSum is 3009.
        /// </summary>
        MapAreaNum = 3001,
        BattleNum,
        StoreNum,
        EliteNum,
        HeroLevel,
        HeroStealSum,
        TreaSum,
        CardSum,
        EventSum
    }

    /// <summary>
    /// 成就 (Cfg_Achieve)
    /// </summary>
    public enum Enum_AchieveType
    {
        /// <summary>
        /// Starts at 4, so HeroCardNum is 8.
        /// </summary>
        Battle = 4,
        HeroMaxMagic,
        HeroSumHurt,
        HeroGetCard,
        HeroCardNum
    }

    public enum Enum_SkillType
    {
        影响城墙 = 1, 投掷物, 城墙回扣, 击杀增强
    }

    public enum Enum_SkillBuff
    {
        冰冻 = 1, 飞行
    }

    /// <summary>
    /// 设置表id (Cfg_Setting)
    /// </summary>
    public enum Enum_Setting
    {
        CardTypeText = 300,
        FristText = 301
    }

    public enum Enum_Scene
    {
        /// <summary>
        /// Table 3 and Battle 4 match the build indexes SceneControl switches on; LoadScene
        /// compares against Battle to create a new battle first.
        /// </summary>
        Table = 3, Battle = 4
    }

    public enum Enum_BuildModel
    {
        Maze = 3
    }

    public enum Enum_MazeEventState
    {
        BossTrea = 12
    }

    public enum Enum_UIForms
    {
        UIBattle_Discovery
    }

    public enum Enum_Treasure
    {
        Counter = 2
    }

    public enum Enum_Billboard
    {
        AppleAtt = 1
    }
}
