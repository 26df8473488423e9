/*
 * Acts as a computer opponent for player 0, playing at most one card each time AiPlayCard is set.
 * When the battle is running and the flag is on, it splits the positions of non-hero entities by
 * camp and filters player 0's hand by mana and by each card's AIWait, AIHero and AICarp rules. It
 * then clears AiPlayCard whether or not any card qualified. A random qualifying card gets a
 * placement from the matching camp's positions or from a fixed or random point, its cost is paid,
 * it leaves the hand and a CastSkill message is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Entities;
using DG.Tweening;

namespace WELRINOR
{
    /// <summary>
    /// AI 管理
    /// </summary>
    public class XAIManager : ComponentSystem
    {
        /// <summary>
        /// Injected group: every entity with health, transform and base data, exposed as parallel
        /// arrays of Length entries.
        /// </summary>
        struct Entities
        {
            public readonly int Length;
            public GameObjectArray gameObjects;
            public ComponentArray<EntityUnderFireData> EntityUnderFire;
            public ComponentArray<Transform> transform;
            public ComponentArray<EntityBaseData> baseData;

        }

        [Inject] private Entities entities;


        protected override void OnUpdate()
        {
            if (Game.C_TempData.Battle.Pause)
            {
                return;
            }
            if (Game.C_TempData.Battle.GameEnd)
            {
                return;
            }
            if (Game.C_TempData.Battle.AiPlayCard == false)
            {
                return;
            }
            List<BattleCardIniData> List_cardHand = new List<BattleCardIniData>();
            List<Vector3> Vector3_Carp_Right = new List<Vector3>();
            List<Vector3> Vector3_Carp_Left = new List<Vector3>();

            // Heroes are excluded; camp 1 positions go to the right list and every other camp to
            // the left list.
            for (int i = 0; i < entities.Length; i++)
            {
                if (entities.baseData[i].Type == Enum_UnitType.Hero)
                {
                    continue;
                }
                if (entities.baseData[i].Carp == 1)
                {
                    Vector3_Carp_Right.Add(entities.transform[i].position);
                }
                else
                {
                    Vector3_Carp_Left.Add(entities.transform[i].position);
                }
            }

            foreach (var c in Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand)
            {
                // Cost is the config cost plus the card's AddCost plus the player's modifier for
                // that card type, floored at 0; a card of any other type costs 0.
                int handCost = 0;
                Cfg_Card cfg_Card = Game.C_CfgData.DataCfg_Card[c.CfgId];
                if (c.Type == (int)Enum_CardType.Spell)
                {
                    handCost = Mathf.Max(cfg_Card.Cost + c.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Spell_Card], 0);
                }
                else if (c.Type == (int)Enum_CardType.Skill)
                {
                    handCost = Mathf.Max(cfg_Card.Cost + c.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Skill_Card], 0);
                }
                else if (c.Type == (int)Enum_CardType.Minion)
                {
                    handCost = Mathf.Max(cfg_Card.Cost + c.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Minion_Card], 0);
                }
                else if (c.Type == (int)Enum_CardType.Build)
                {
                    handCost = Mathf.Max(cfg_Card.Cost + c.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Build_Card], 0);
                }

                if (Game.C_TempData.Battle.List_Player[0].M_Mana < handCost)//蓝量不够
                {
                    continue;
                }
                // AIWait 5 holds a card while the hand has more than 7 cards, 3 while the hero's
                // shield is 0, 4 while hero HP is 200 or less, and 2 while the hero is at full HP.
                // These read the hero health component stored when the hero spawned.
                if (cfg_Card.AIWait == 5 && Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand.Count > 7)//手牌过多
                {
                    continue;
                }
                if (cfg_Card.AIWait == 3 && Game.C_TempData.Battle.List_Player[0].M_HeroUnderFireData.Shield == 0)//等护盾为0
                {
                    continue;
                }
                if (cfg_Card.AIWait == 4 && Game.C_TempData.Battle.List_Player[0].M_HeroUnderFireData.Hp <= 200)//等HP少于 200
                {
                    continue;
                }
                if (cfg_Card.AIWait == 2 && Game.C_TempData.Battle.List_Player[0].M_HeroUnderFireData.Hp == Game.C_TempData.Battle.List_Player[0].M_HeroUnderFireData.HpMax)//等英雄受伤
                {
                    continue;
                }
                // AIHero 1 needs at least one entity on the side named by AICarp; AIWait 1 needs
                // more than three, so three right-side units still hold back an AICarp 1 card.
                if (cfg_Card.AIHero == 1)//一定等将索要上场 攻击型卡牌
                {
                    if (cfg_Card.AICarp == 1 && Vector3_Carp_Right.Count == 0)//我方没有人
                    {
                        continue;
                    }
                    if (cfg_Card.AICarp == -1 && Vector3_Carp_Left.Count == 0)//敌方没有人
                    {
                        continue;
                    }
                }
                if (cfg_Card.AIWait == 1)//等男人足够 带钱有攻击力的卡片
                {
                    if (cfg_Card.AICarp == 1 && Vector3_Carp_Right.Count <= 3)//我方没有人
                    {
                        continue;
                    }
                    if (cfg_Card.AICarp == -1 && Vector3_Carp_Left.Count <= 3)//敌方没有人
                    {
                        continue;
                    }
                }
                List_cardHand.Add(c);
            }
            // The flag is cleared even when no card qualifies, so each request gets one attempt at
            // most.
            Game.C_TempData.Battle.AiPlayCard = false;//一回合出一张

            if (List_cardHand.Count == 0)
            {
                return;
            }
            int rand = Game.C_RandSeed.RandomIniList(List_cardHand.Count)[0];
            BattleCardIniData cardIniData = List_cardHand[rand];
            //寻找最优 位置 卡牌的目标方向
            int AIcarp = Game.C_CfgData.DataCfg_Card[List_cardHand[rand].CfgId].AICarp;
            int AIHero = Game.C_CfgData.DataCfg_Card[List_cardHand[rand].CfgId].AIHero;
            List<Vector3> Vector3_List = new List<Vector3>();
            // The chosen list is the camp list itself, not a copy, so the point added below goes
            // into it; any other AICarp starts from an empty list.
            if (AIcarp == 1)
            {
                Vector3_List = Vector3_Carp_Right;
            }
            else if (AIcarp == -1)
            {
                Vector3_List = Vector3_Carp_Left;
            }

            // AIHero 0 always adds a fixed point, x -8 for AICarp 1 and x 8 otherwise, so such
            // cards never reach the random fallback.
            if (AIHero == 0)//等将索要上场 防御型卡牌
            {

                if (AIcarp == 1)
                {
                    Vector3_List.Add(new Vector3(-8, 0, 2.5f));
                }
                else
                {
                    Vector3_List.Add(new Vector3(8, 0, 2.5f));
                }
            }
            //没有 英雄在战场 防御型卡牌
            if (Vector3_List.Count > 0)
            {
                // AIHero 2 has a 0.2 chance, tested against one seeded draw, to ignore the
                // positions and use x 3 with z taken from a second draw scaled by 6.
                if (AIHero == 2 && Game.C_RandSeed.RandUesSeed() <= 0.2f)
                {
                    cardIniData.pos = new Vector3(3, 0, Game.C_RandSeed.RandUesSeed() * 6);
                }
                else
                {
                    cardIniData.pos = Game.C_RandSeed.RandUesSeedList<Vector3>(Vector3_List);
                }
            }
            else//进攻型卡牌
            {
                cardIniData.pos = new Vector3(3, 0, Game.C_RandSeed.RandUesSeed() * 6);
            }


            // The cost is recomputed with the same formula the filter used before it is paid, and
            // the card is removed from the hand by reference.
            int cost = 0;
            if (cardIniData.Type == (int)Enum_CardType.Spell)
            {
                cost = Mathf.Max(Game.C_CfgData.DataCfg_Card[cardIniData.CfgId].Cost + cardIniData.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Spell_Card], 0);
            }
            else if (cardIniData.Type == (int)Enum_CardType.Skill)
            {
                cost = Mathf.Max(Game.C_CfgData.DataCfg_Card[cardIniData.CfgId].Cost + cardIniData.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Skill_Card], 0);
            }
            else if (cardIniData.Type == (int)Enum_CardType.Minion)
            {
                cost = Mathf.Max(Game.C_CfgData.DataCfg_Card[cardIniData.CfgId].Cost + cardIniData.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Minion_Card], 0);
            }
            else if (cardIniData.Type == (int)Enum_CardType.Build)
            {
                cost = Mathf.Max(Game.C_CfgData.DataCfg_Card[cardIniData.CfgId].Cost + cardIniData.AddCost + Game.C_TempData.Battle.List_Player[0].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Build_Card], 0);
            }
            Game.C_TempData.Battle.List_Player[0].M_Mana -= cost;
            Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand.Remove(cardIniData);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Player, new KeyValuesUpdate("CastSkill", cardIniData));
            Debug.Log("玩家0 出牌=" + Game.C_CfgData.DataCfg_Card[cardIniData.CfgId].Name + " cost=" + cost + " Mana=" + Game.C_TempData.Battle.List_Player[0].M_Mana + " Cards_HandCount=" + Game.C_TempData.Battle.List_Player[0].M_List_Cards_Hand.Count);
        }


    }
}
