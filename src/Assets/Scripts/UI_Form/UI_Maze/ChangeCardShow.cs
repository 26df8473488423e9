/*
 * Cycles a card display through the current maze area's card rewards: Start builds the candidate
 * list once, and Update then shows a random candidate every tenth of a second.
 */
using System.Collections.Generic;
using UnityEngine;
namespace WELRINOR
{
    public class ChangeCardShow : MonoBehaviour
    {
        List<CardData> CardIdData = new List<CardData>();
        float showtime = 0.1f;
        void Update()
        {
            showtime -= Time.deltaTime;
            if (showtime > 0)
                return;
            // The timer resets to 0.1 without carrying the overshoot, so at 60 fps (about 0.0167 s
            // per frame) the card changes roughly every sixth frame.
            showtime = 0.1f;
            this.GetComponent<CardItem>().C_ShowCardItem(CardIdData[UnityEngine.Random.Range(0,CardIdData.Count)]);
        }
        void Start()
        {
            // A card is kept when its class is 0 or equals the hero's class, and when its Lock is
            // 1 it is kept only if the player has unlocked it.
            Cfg_MazeArea maze = Game.C_CfgData.DataCfg_MazeArea[Game.C_PlayerData.Maze.mazeMapData.NowIntoArea.AreaId];
            int heroClass = Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Class;
            for (int i = 0; i < maze.CardsAward.Length; i++)
            {
                var card = Game.C_CfgData.DataCfg_Card[maze.CardsAward[i]];
                if (card.Class != 0 && heroClass != card.Class)
                    continue;
                if (card.Lock==1&&!Game.C_PlayerData.Play.playSaveData.UnLockCard.Contains(maze.CardsAward[i]))
                    continue;
                CardData cardData = new CardData();
                cardData.CardCfgId = maze.CardsAward[i];
                CardIdData.Add(cardData);
            }
        }
    }
}
