/*
 * Builds and tracks one maze run. IniMazeAreaMap lays out a grid of areas, rows by layers, by
 * tracing several paths from the first layer to one tile on the last layer. IniArrayMazeMap fills
 * six number lists and their counters. Later lookups read a list at its counter, reduce the number
 * modulo the size of a candidate list taken from config, and advance the counter, so battle,
 * event, card and treasure picks follow the lists' order. FinishMazeArea moves progress forward by
 * changing area states along the links built during layout.
 */
using System.Collections.Generic;

namespace WELRINOR
{
  [System.Serializable]
  public class MazeMapData
  {
    //种子数
    public ulong IniSeed;

    // 当前地图
    public int MapId;
    // 地图最大行数
    public int MapMaxRow;
    // 地图最多层数
    public int MapMaxLayer;

    //将要出现的战斗队伍序列
    public List<int> Monster_Normal;
    //将要出现的精英队伍序列
    public List<int> Monster_Elite;
    //将要出现的boss队伍序列
    public List<int> Monster_Boss;

    //将要出现的事件序列
    public List<int> Maze_Even;
    //将要出现的卡牌选取序列
    public List<int> Maze_Cards;
    //将要出现的宝物队列
    public List<int> Maze_Treasure;
    
    //当前进入场景
    public MazeArea NowIntoArea;
    //本层奖励显示场景
    public MazeArea GetAwardArea;

    //当前层数
    public int NowLayer = 0;
    //当前战斗队伍
    public int NowIntoTeam = 0;


    // 迷宫节点列表界面 行，列
    public MazeArea[][] Array_MazeArea = new MazeArea[7][];

    /// <summary>
    /// Position counters into the six number lists, keyed by list kind. IniArrayMazeMap adds them
    /// at zero and must run before any lookup here, since reading a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<Enum_CountNumMaze, int> CountNumMaze = new Dictionary<Enum_CountNumMaze, int>();

    public MazeMapData()
    {

    }

    /// <summary>
    /// Walks pathNum paths one layer at a time. Each path starts on layer 0 at a drawn row, moves
    /// at most one row per layer, and ends at the middle row of the last layer. Where paths meet
    /// they share a tile, so the result is a small graph whose edges are the OpenTileArea lists.
    /// </summary>
    public void IniMazeAreaMap( int mapId , int pathNum = 0)
    {

      Cfg_MazeMap mapCfg = Game.C_CfgData.DataCfg_MazeMap[mapId];

      MapMaxLayer = mapCfg.MapMaxYLayer;
      MapMaxRow = mapCfg.MapMaxXRow;

      string[] layerAreas = mapCfg.LayerAreas;

      // Zero means the path count comes from the map config.
      if(pathNum ==0)
      {
        pathNum = mapCfg.PathNum;
      }
      MapId = mapId;

      // Rows index first and layers second, so Tile.X is a row and Tile.Y a layer. The grid is
      // built locally and assigned to Array_MazeArea only at the end.
      MazeArea[][] mazeArea = new MazeArea[MapMaxRow][];
      for (int i = 0; i < MapMaxRow; i++)
      {
        mazeArea [i]= new MazeArea[MapMaxLayer];
      }
      //改单条链
      for (int i = 0; i < pathNum; i++)
      {
        // Reset for each path; layer 0 does not read them.
        int lastRow = 0;
        int lastCol = 0;
        //按层进行处理
        for (int j = 0; j < MapMaxLayer; j++) {


          MazeArea newMaze = new MazeArea();
          
          // Each layer's config string lists candidate area ids separated by '#', and one is drawn
          // per node; int.Parse throws if an entry is not a number.
          string[] cfgAreaLayer = layerAreas[j].Split('#');

          //如果这一层只有一个节点
          if( j == 0 || j == MapMaxLayer-1)
          {

            //开始层
            if (j == 0 )
            {
              newMaze.Tile.X = Game.C_RandSeed.RandUesSeed( 0, MapMaxRow);
              newMaze.Tile.Y = j;
              newMaze.AreaId = int.Parse(Game.C_RandSeed.RandUesSeedArray<string>(cfgAreaLayer));
              newMaze.AreaType = (MazeAreaType)Game.C_CfgData.DataCfg_MazeArea[newMaze.AreaId].AreaType;
              newMaze.AreaState = MazeAreaState.Activate;
              // When an earlier path already placed a node here, the new node takes over that
              // node's OpenTileArea list, so links added earlier survive when the slot is
              // overwritten at the end of the step.
              if (mazeArea[newMaze.Tile.X][newMaze.Tile.Y] != null)
              {
                newMaze.OpenTileArea = mazeArea[newMaze.Tile.X][newMaze.Tile.Y].OpenTileArea;
              }
            }
            else //最后一层
            {
              // All paths converge on the middle row; with MapMaxRow 7 that is row 3, by integer
              // division.
              newMaze.Tile.X = MapMaxRow / 2;
              newMaze.Tile.Y = j;

              // Links the previous node to the end tile unless an equal tile is already listed, so
              // converging paths add no duplicate link.
              if (!mazeArea[lastRow][lastCol].OpenTileArea.Contains(newMaze.Tile))
              {
                mazeArea[lastRow][lastCol].OpenTileArea.Add(new MazeTile(newMaze.Tile.X, newMaze.Tile.Y));

              }
              newMaze.AreaId = int.Parse( Game.C_RandSeed.RandUesSeedArray<string>(cfgAreaLayer));
              newMaze.AreaType = (MazeAreaType)Game.C_CfgData.DataCfg_MazeArea[newMaze.AreaId].AreaType;
              newMaze.AreaState = MazeAreaState.Normal;
            }
          }
          else
          {
            // Candidates are the same row plus one step left or right. A diagonal step is refused
            // when the neighbour on that side, in the previous layer, already links to the tile
            // straight ahead, so links do not cross. From row 2, for example, if row 1 already
            // links to (2, lastCol+1), row 1 is dropped.
            bool IfHaveLeft = false ;
            bool IfHaveRight = false;
            //第一判断，左右节点可用性。
            if (lastRow > 0 )
            {
              //可用左节点
              IfHaveLeft = true;
              //左节点连通。去掉选项
              if (mazeArea[lastRow-1][lastCol] != null && mazeArea[lastRow-1][lastCol].OpenTileArea.Contains(new MazeTile(lastRow, lastCol+1))) {

                IfHaveLeft = false;
              }
            }
            if (lastRow < MapMaxRow-1)
            {
              IfHaveRight = true;
              if ( (mazeArea[lastRow+1][lastCol] != null) && mazeArea[lastRow + 1][lastCol].OpenTileArea.Contains(new MazeTile(lastRow, lastCol + 1)))
              {

                IfHaveRight = false;
              }
            }
            // The straight-ahead row is always added, so the list is never empty. With MapMaxRow 5
            // and lastRow 4 the right step is out of range, so iRow is {4, 3}, or {4} if the left
            // step is blocked.
            List<int> iRow = new List<int>();
            iRow.Add(lastRow);
            if (IfHaveLeft)
            {
              iRow.Add(lastRow - 1);
            }
            if (IfHaveRight)
            {
              iRow.Add(lastRow + 1);
            }
            
            newMaze.Tile.X = Game.C_RandSeed.RandUesSeedList<int>( iRow);
            newMaze.Tile.Y = j;

            newMaze.AreaId = int.Parse(Game.C_RandSeed.RandUesSeedArray<string>(cfgAreaLayer));
            newMaze.AreaType = (MazeAreaType)Game.C_CfgData.DataCfg_MazeArea[newMaze.AreaId].AreaType;
            newMaze.AreaState = MazeAreaState.Normal;

            if (mazeArea[newMaze.Tile.X][newMaze.Tile.Y] != null)
            {
              newMaze.OpenTileArea = mazeArea[newMaze.Tile.X][newMaze.Tile.Y].OpenTileArea;
            }
            if (!mazeArea[lastRow][lastCol].OpenTileArea.Contains(newMaze.Tile))
            {
              mazeArea[lastRow][lastCol].OpenTileArea.Add(new MazeTile(newMaze.Tile.X, newMaze.Tile.Y));

            }
          }
          // Replaces any earlier node at this tile, whose AreaId and type were drawn anew above.
          mazeArea[newMaze.Tile.X][newMaze.Tile.Y] = newMaze;
          // The placed tile becomes the origin for the next layer's candidates and link.
          lastRow = newMaze.Tile.X;
          lastCol = newMaze.Tile.Y;
        }
      }
      Array_MazeArea = mazeArea;
    }


    /// <summary>
    /// Call once per instance before any lookup. A second call throws ArgumentException from
    /// Dictionary.Add, because the counter keys already exist.
    /// </summary>
    public void IniArrayMazeMap()
    {
      //战斗队伍序列1-MAX_Monster
      Monster_Normal = Game.C_RandSeed.RandomIniList(100);
      //战斗队伍序列1-MAX_Monster
      Monster_Elite = Game.C_RandSeed.RandomIniList(100);
      //战斗队伍序列1-MAX_Monster
      Monster_Boss = Game.C_RandSeed.RandomIniList(100);
      //场景事件id
      Maze_Even = Game.C_RandSeed.RandomIniList(100);
      //获取卡牌序列
      Maze_Cards = Game.C_RandSeed.RandomIniList(500);
      //获取宝物序列
      Maze_Treasure = Game.C_RandSeed.RandomIniList(100);
      CountNumMaze.Add(Enum_CountNumMaze.Monster_Num,0);
      CountNumMaze.Add(Enum_CountNumMaze.Elite_Num,0);
      CountNumMaze.Add(Enum_CountNumMaze.Boss_Num,0);
      CountNumMaze.Add(Enum_CountNumMaze.Maze_Evens_Num,0);
      CountNumMaze.Add(Enum_CountNumMaze.Maze_Cards_Num,0);
      CountNumMaze.Add(Enum_CountNumMaze.Maze_Treasure_Num,0);
    }

    /// <summary>
    /// Every node in this tile's layer is first set to Normal and then this tile to Finish; in the
    /// reverse order Finish would be overwritten. Each tile in its OpenTileArea then becomes
    /// Activate, so the next choices follow the links built by IniMazeAreaMap.
    /// </summary>
    public void FinishMazeArea(MazeTile mazeTile)
    {
      //进入区域类型统计
      Game.C_PlayerData.Hero.heroSaveData.m_FinishAreaCount[(int)Array_MazeArea[mazeTile.X][mazeTile.Y].AreaType]++;
      //本列区域变为普通状态
      for (int i = 0; i < MapMaxRow; i++)
      {
        if (Array_MazeArea[i][mazeTile.Y] != null)
        {
          Array_MazeArea[i][mazeTile.Y].AreaState = MazeAreaState.Normal;
        }
      }
      //本区域改为完成状态
      Array_MazeArea[mazeTile.X][mazeTile.Y].AreaState = MazeAreaState.Finish;
      //连同区域变为激活
      foreach (MazeTile zTile in Array_MazeArea[mazeTile.X][mazeTile.Y].OpenTileArea)
      {
        Array_MazeArea[zTile.X][zTile.Y].AreaState = MazeAreaState.Activate;
      }

      // Clears the battle team and advances the layer by one for each finished tile.
      NowIntoTeam = 0;
      NowLayer++;

      //特殊区域奖励显示
      if (NowIntoArea.AreaType == MazeAreaType.Boss|| NowIntoArea.AreaType == MazeAreaType.Elite|| NowIntoArea.AreaType == MazeAreaType.Monster)
      {
        // Reads NowIntoArea, not the tile passed in, so the caller sets it first. Only battle-type
        // areas keep an award area to show.
        GetAwardArea = NowIntoArea;
      }
      else
      {
        GetAwardArea = null;
      }
      
    }

    /// <summary>
    /// The next number from the list for the area's type is reduced modulo the Teams length. Number
    /// 37 with 4 teams gives Teams[1]. Normal, elite and boss have separate counters; other area
    /// types leave NowIntoTeam at 0.
    /// </summary>
    public void IntoBattleArea(int mazeAreaId)
    {
      Cfg_MazeArea cfgArea = Game.C_CfgData.DataCfg_MazeArea[mazeAreaId];
      int team = 0;
      if (cfgArea.AreaType == (int)MazeAreaType.Monster)
      {
       int num = this.Monster_Normal[CountNumMaze[Enum_CountNumMaze.Monster_Num]];
      team = cfgArea.Teams[num % cfgArea.Teams.Length];

        CountNumMaze[Enum_CountNumMaze.Monster_Num]++;
      }
      if (cfgArea.AreaType == (int)MazeAreaType.Elite)
      {
        int num = this.Monster_Elite[CountNumMaze[Enum_CountNumMaze.Elite_Num]];
        team = cfgArea.Teams[num % cfgArea.Teams.Length];

        CountNumMaze[Enum_CountNumMaze.Elite_Num]++;
      }
      if (cfgArea.AreaType == (int)MazeAreaType.Boss)
      {
        int num = this.Monster_Boss[CountNumMaze[Enum_CountNumMaze.Boss_Num]];
        team = cfgArea.Teams[num % cfgArea.Teams.Length];

        CountNumMaze[Enum_CountNumMaze.Boss_Num]++;
      }
      this.NowIntoTeam = team;
    }

    //节点暂固定事件
    public int IntoMazeEvenArea(MazeArea mazeArea  )
    {
      // Stays 0 unless the area is Unknown, and only that case advances the event counter.
      int eventCfgId = 0;
      Cfg_MazeArea cfgArea = Game.C_CfgData.DataCfg_MazeArea[mazeArea.AreaId];

       
      // Keeps events whose Class is 0 or matches the current hero's class.
      List<int> eventCfgIds = new List<int>();
      for (int i = 0; i < cfgArea.MazeEven.Length; i++)
      {
        if (Game.C_CfgData.DataCfg_MazeEven[  cfgArea.MazeEven[i]]. Class == 0 
          || Game.C_CfgData.DataCfg_Hero[Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Class == Game.C_CfgData.DataCfg_MazeEven[  cfgArea.MazeEven[i]].Class)
        {
          eventCfgIds.Add(cfgArea.MazeEven[i]);
        }
      }
      //无本职业可用事件时, 取本区域全部事件
      if (eventCfgIds.Count == 0)
      {
        eventCfgIds.AddRange(cfgArea.MazeEven);
      }

      //未知事件
      if (mazeArea.AreaType == MazeAreaType.Unknown)
      {
        int num = this.Maze_Even[CountNumMaze[Enum_CountNumMaze.Maze_Evens_Num]];
        // With 3 candidates and number 8, 8 % 3 picks index 2.
        eventCfgId = eventCfgIds[num % eventCfgIds.Count] ;
        CountNumMaze[Enum_CountNumMaze.Maze_Evens_Num]++;
      }
      
      return eventCfgId;
    }

    /// <summary>
    /// Each part of the award (cards, treasures, gold, HP) is produced only when its config entry
    /// is non-zero; other parts are left unassigned.
    /// </summary>
    public AreaAwardData GetAreaAward(int AreaId, int CardNum,int TreaNum  , bool Gold)
    {
      AreaAwardData areaAward = new AreaAwardData();
      
      Cfg_MazeArea cfgArea = Game.C_CfgData.DataCfg_MazeArea[AreaId];

      
      if ( cfgArea.CardsAward[0] != 0 )
      {
        //卡牌奖励
        areaAward.Cards = new List<CardData>();

          // Candidates have Class 0 or the hero's class, and if Lock is 1 they must already be in
          // UnLockCard.
          List<int> SelectCards = new List<int>();
          int heroClass = Game.C_CfgData.DataCfg_Hero[ Game.C_PlayerData.Hero.heroSaveData.m_HeroId].Class;
          for (int i = 0; i < cfgArea.CardsAward.Length; i++)
          {
            Cfg_Card cardCfg = Game.C_CfgData.DataCfg_Card[cfgArea.CardsAward[i]];

            if( cardCfg.Class != 0 && heroClass!= cardCfg.Class)
            {
              continue;
            }
            if (cardCfg.Lock == 1 && !Game.C_PlayerData.Play.playSaveData.UnLockCard.Contains( cfgArea.CardsAward[i] ))
            {
              continue;
            }
            SelectCards.Add(cfgArea.CardsAward[i]);
          }
          if (SelectCards.Count != 0)
          {
            // Draws up to CardNum cards without repeats, because each picked index is removed and
            // the modulo shrinks. Numbers 7 then 7 over 3 candidates pick index 1, then index 1 of
            // the remaining 2. Stops early when candidates run out.
            for (int i = 0; i < CardNum; i++)
            {
              if (SelectCards.Count == 0)
              {
                break;
              }
              int num = this.Maze_Cards[CountNumMaze[Enum_CountNumMaze.Maze_Cards_Num]];
              int cardCfgId = SelectCards[num % SelectCards.Count];

              SelectCards.RemoveAt(num % SelectCards.Count);

            // A positive hero maze attribute for this card's Type shifts the id by
            // ConstPro.Card_Up_Change.
            if (Game.C_PlayerData.Hero.heroSaveData.m_HeroMazeAtt[(Enum_HeroMazeAtt)Game.C_CfgData.DataCfg_Card[cardCfgId].Type] > 0)
            {
              cardCfgId += ConstPro.Card_Up_Change;
            }

              // CardId takes the current m_CardCreatId and then increments it, so each new card
              // gets the next id.
              CardData cardData = new CardData()
              {
                CardCfgId = cardCfgId,
                CardId = Game.C_PlayerData.Hero.heroSaveData.m_CardCreatId++,
              };

              areaAward.Cards.Add(cardData);

              CountNumMaze[Enum_CountNumMaze.Maze_Cards_Num]++;
          }
        }
      }

      if (cfgArea.TreasureAward[0] != 0)
      {
        areaAward.Treasure = new List<int>();

        // The number is read before candidates are rebuilt. NowTrea excludes treasures already
        // picked for this award, so it holds no repeats. With no candidate, 999 is added instead,
        // and the counter still advances.
        for (int i = 0; i < TreaNum; i++)
        {
          int num = this.Maze_Treasure[CountNumMaze[Enum_CountNumMaze.Maze_Treasure_Num]];
          List<int> SelectTreas = NowTrea(cfgArea.TreasureAward ,areaAward.Treasure ); 
        if (SelectTreas.Count >=1 )
          {
            areaAward.Treasure.Add(  SelectTreas[num % SelectTreas.Count]);
          }else{
            areaAward.Treasure.Add( 999);

          }

          CountNumMaze[Enum_CountNumMaze.Maze_Treasure_Num]++;
        }
      }
      // Gold is drawn by RandUesSeed from GoldAward[0] and GoldAward[1] and doubled while
      // m_GameHeroLevel is below 2; HP is doubled below level 1.
      if (cfgArea.GoldAward[0] != 0 && Gold)
      {
        if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel >= 2)
        {
          areaAward.Gold = Game.C_RandSeed.RandUesSeed(cfgArea.GoldAward[0], cfgArea.GoldAward[1]);
        }
        else
        {
          areaAward.Gold = 2* Game.C_RandSeed.RandUesSeed(cfgArea.GoldAward[0], cfgArea.GoldAward[1]);
        }
      }
      if (cfgArea.HpAward != 0)
      {
        if (Game.C_PlayerData.Hero.heroSaveData.m_GameHeroLevel >= 1)
        {
          areaAward.HP = cfgArea.HpAward;
        }
        else
        {
          areaAward.HP = 2* cfgArea.HpAward;
        }
      }
      return areaAward;
    }


    /// <summary>
    /// Keeps TryTrea entries that are not in Dic_TreasureDeskData, are unlocked when Lock is 1, and
    /// are not in seletTrea. A null seletTrea skips that last check, and the order follows TryTrea.
    /// </summary>
    List<int> NowTrea(int[] TryTrea , List<int> seletTrea)
    {
      List<int> NowSelectTrea = new List<int>();

      for (int i = 0; i < TryTrea.Length; i++)
      {
        if (Game.C_PlayerData.Trea.Dic_TreasureDeskData.ContainsKey(TryTrea[i]))
        {
          continue;
        }

        if (Game.C_CfgData.DataCfg_Treasure[TryTrea[i]].Lock == 1 && 
                                  !Game.C_PlayerData.Play.playSaveData.UnLockTrea.Contains(TryTrea[i]))
        {
          continue;
        }
        if(seletTrea!=null && seletTrea.Contains(TryTrea[i]) ) { 
        
          continue;
        }
        NowSelectTrea.Add( TryTrea[i]);
      }
      return NowSelectTrea;
    }
  }

}
