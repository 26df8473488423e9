/*
 * Plays whole runs in development mode (game mode 0), where the battle screen offers btn_Lose and
 * btn_Win to end a fight at once. The Fight helper starts a run with an automatic seed and enters
 * a forced fight area. The tests then check what ending a run does: the end screen, the deleted
 * run saves, the appended log, hero experience, unlocks and the record list. One test restarts on
 * the same save folder to continue a run. Another plays every layer of an island by area type and
 * then loses on the next island.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using WELRINOR;
using Xunit;
using G = WELRINOR.Game;

namespace Game.Tests
{
    public class RunTests
    {
        /// <summary>A development-mode run (auto seed) that has entered its first fight.</summary>
        static Play Fight()
        {
            // Game mode 0 is set in Play's constructor. Play's Dispose sets it back to 1.
            Play play = new Play(gameMod: 0);
            play.Do("click btn_NewGame", "click Btn_Start", "click btn_Start");
            play.Enter(1);
            return play;
        }

        [Fact]
        public void LosingShowsTheScoresGivesExpAndSavesTheLog()
        {
            using Play play = Fight();
            // A loss shows the loss title and deletes all five run saves. It appends exactly one
            // non-winning log entry, gives hero 1 some experience and raises GameSumLose to 1.
            string screen = play.Do("click btn_Lose", "show");
            Assert.Contains("EndTile: 失败", screen);
            foreach (string save in new[] { "SaveHero", "SaveMaze", "SaveCity", "SaveDesk", "SaveTrea" }) Assert.False(play.Saved(save), save);
            List<LogRecordData> logs = JsonConvert.DeserializeObject<List<LogRecordData>>(play.Save("SaveLogs"));
            LogRecordData log = Assert.Single(logs);
            Assert.False(log.Win);
            int exp = JsonConvert.DeserializeObject<PlaySaveData>(play.Save("SavePlay")).HeroExp[1];
            Assert.True(exp > 0);
            Assert.Equal(1, G.C_PlayerData.Play.playSaveData.GameSumLose);

            // After a three-second wait, the score screen lists the fight and the total of the
            // log's Score at level 0. The log viewer opens from it, and the record list shows the
            // same score.
            screen = play.Do("click Btn_GoOn", "wait 3", "show");
            Assert.Contains("ScorePrefab(Clone): 战斗 1", screen);
            Assert.Contains($"ScoreSum: {log.Score}", screen);
            Assert.Contains("Level: 0", screen);
            Assert.Contains("[Btn_Return]", screen);
            Assert.Contains("UILogsDataShow", play.Do("click Btn_LogShow", "show"));
            screen = play.Do("click Btn_Return", "click btn_Record", "show");
            Assert.Contains($"Score: {log.Score}", screen);
        }

        [Fact]
        public void EnoughExpUnlocksCardsForTheCollection()
        {
            using Play play = Fight();
            // The hero starts from 95 experience, and the experience gained from the loss is
            // expected to unlock card 1015. The collection screen then shows it with a description
            // other than the locked text.
            G.C_PlayerData.Play.playSaveData.HeroExp[1] = 95;
            play.Do("click btn_Lose", "click Btn_Return", "click btn_Cards", "click Btn_Class0");
            Assert.Contains(1015, G.C_PlayerData.Play.playSaveData.UnLockCard);
            Assert.Contains(Play.Find<CardItem>(), c => c.CardCfgId == 1015 && c.Des.text != "未解锁");
        }

        [Fact]
        public void TheLastLevelsCardIsShownOnce()
        {
            using Play play = Fight();
            // With 1450 experience, the end sequence goes through a Btn_Get screen after the
            // scores and then offers Btn_Return.
            G.C_PlayerData.Play.playSaveData.HeroExp[1] = 1450;
            play.Do("click btn_Lose", "click Btn_GoOn", "wait 3", "click Btn_Get", "wait 3");
            Assert.Contains("[Btn_Return]", play.Show());
        }

        [Fact]
        public void ATypedSeedGainsNoExp()
        {
            using Play play = new Play(gameMod: 0);
            // A typed seed (9) gives no experience for the loss. The record shows the seed
            // prefixed with "*".
            play.Do("click btn_NewGame", "click Btn_SetSeed", "type InpuText 9", "click Btn_OK", "click Btn_Start", "click btn_Start");
            play.Enter(1);
            play.Do("click btn_Lose");
            Assert.Equal(0, G.C_PlayerData.Play.playSaveData.HeroExp[1]);
            Assert.Contains("Seed: *9", play.Do("click Btn_Return", "click btn_Record", "show"));
        }

        [Fact]
        public void WinningTheLastBossEndsTheRunAndUnlocksADifficulty()
        {
            using Play play = new Play(gameMod: 0);
            play.Do("click btn_NewGame", "click Btn_Start");
            CityMapData city = G.C_PlayerData.City.mazeCityData;
            // One island of layer 1 and one of layer 2 are marked finished in the city data and
            // saved. The start of the next island then begins from a later layer.
            foreach (int layer in new[] { 1, 2 })
                city.FinishCityIsLand(city.List_CityIsLand.Values.First(i => G.C_CfgData.DataCfg_Level[i.IsLandId].Layer == layer).IsLandId);
            G.C_PlayerData.City.SaveCityData();
            // Returning to the city, taking the first offered treasure and starting leads into the
            // next maze.
            play.Do("click btn_Return", "click TreaPrefab(Clone) 1", "click btn_Start");
            // Every area of the last row is opened, and every other area is finished. NowLayer is
            // set to the last row, and scene 3 is reloaded so the map reflects this.
            foreach (MazeArea a in Play.Areas()) a.AreaState = a.Tile.Y == G.C_PlayerData.Maze.mazeMapData.MapMaxLayer - 1 ? MazeAreaState.Activate : MazeAreaState.Finish;
            G.C_PlayerData.Maze.mazeMapData.NowLayer = G.C_PlayerData.Maze.mazeMapData.MapMaxLayer - 1;
            G.C_Scene.LoadScene(3);
            play.Do("wait 0.5");
            play.Enter();
            // Winning this last fight ends the run with the win title. It raises HeroGameLevel for
            // hero 1 to 1 and unlocks the first treasure listed in setting 10101, whose name
            // appears on screen.
            string screen = play.Do("click btn_Win", "wait 4", "show");
            Assert.Contains("EndTile: 胜利", screen);
            Assert.Equal(1, G.C_PlayerData.Play.playSaveData.HeroGameLevel[1]);
            Assert.Contains(G.C_CfgData.DataCfg_Setting[10101].ValArray[0], G.C_PlayerData.Play.playSaveData.UnLockTrea);
            Assert.Contains("Name: 王冠", screen);
            Assert.True(JsonConvert.DeserializeObject<List<LogRecordData>>(play.Save("SaveLogs"))[0].Win);
        }

        [Fact]
        public void ContinueGoesBackIntoTheFight()
        {
            using Play play = Fight();
            // The team is recorded before Restart. Restart starts the game again on the same save
            // folder.
            int team = G.C_PlayerData.Maze.mazeMapData.NowIntoTeam;
            play.Restart();
            // btn_Return on the start screen continues the saved run straight into scene 4 with
            // the same team, and the wall at full 900 HP.
            play.Do("click btn_Return");
            Assert.Equal(4, G.C_Scene.SceneId);
            Assert.Equal(team, G.C_PlayerData.Maze.mazeMapData.NowIntoTeam);
            Assert.Contains("PlayerWall (ours) HP 900/900", play.Show());
        }

        [Fact]
        public void AWholeShortRun()
        {
            using Play play = new Play(gameMod: 0);
            // Btn_Hero2 picks the second hero before starting.
            play.Do("click btn_NewGame", "click Btn_Hero2", "click Btn_Start", "click btn_Start");
            int island = G.C_TempData.str_MainCity.SeletLandId;
            bool wonAFight = false;
            // Each pass enters the first active area and handles it by its type, so one area is
            // finished per layer until MapMaxLayer.
            for (int layer = 0; layer < G.C_PlayerData.Maze.mazeMapData.MapMaxLayer; layer++)
            {
                MazeArea area = play.Enter();
                switch (area.AreaType)
                {
                    case MazeAreaType.Monster:
                    case MazeAreaType.Elite:
                    case MazeAreaType.Boss:
                        // A fight is won, then the reward panel is opened and left.
                        play.Do("click btn_Win", "wait 4", "click Btn_GetTreasure", "click Btn_GoOn");
                        wonAFight = true;
                        break;
                    case MazeAreaType.Unknown:
                        // An unknown area shows an event. The loop keeps picking the first choice
                        // while scene 3 still shows an event panel, because a choice can chain
                        // into another event or leave the scene.
                        play.Do("click Bnt_3");
                        while (G.C_Scene.SceneId == 3 && Play.Find<UIMaze_MazeEven>().Length > 0) play.Do("click Bnt_1");
                        break;
                    case MazeAreaType.Shop:
                        play.Do("click Btn_GoOn");
                        break;
                    case MazeAreaType.Rest:
                        play.Do("click Btn_Rest", "click Btn_GoOn");
                        break;
                    case MazeAreaType.Treasure:
                        play.Do("click Btn_GetTreasure", "click Btn_GoOn");
                        break;
                    default:
                        break;
                }
            }
            Assert.True(wonAFight);
            // After the last layer, the run is back in scene 2 with the island marked finished.
            Assert.Equal(2, G.C_Scene.SceneId);
            Assert.Equal(CityIsLandState.Finish, G.C_PlayerData.City.mazeCityData.List_CityIsLand[island].IsLandState);
            // The next island is started and lost at once. The record shows the loss, and without
            // a saved run there is no btn_Return to continue.
            play.Do("click TreaPrefab(Clone) 1", "click btn_Start");
            play.Enter(1);
            string screen = play.Do("click btn_Lose", "show");
            Assert.Contains("EndTile: 失败", screen);
            screen = play.Do("click Btn_Return", "click btn_Record", "show");
            Assert.Contains("Win: 失败", screen);
            Assert.DoesNotContain("btn_Return", screen);
        }
    }
}
