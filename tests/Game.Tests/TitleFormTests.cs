/*
 * Drives the title screen through the Play harness to check its menus. Do runs text commands such
 * as click, drag, type and show, and the tests assert on the returned screen dump or on the static
 * Game state. Restart reloads that state from the saved data, and Save and Saved read or check the
 * persisted entries. The tests cover settings preview and persistence, the card, treasure and
 * record collections, starting or continuing a run, seeding, and the hero lock tied to the game
 * mode.
 */
using System.Linq;
using Newtonsoft.Json;
using WELRINOR;
using Xunit;
using G = WELRINOR.Game;

namespace Game.Tests
{
    public class TitleFormTests
    {
        [Fact]
        public void SettingsPreviewLiveRevertOnCloseAndKeepOnOk()
        {
            using Play play = new Play();
            // Dragging the music slider updates the live audio volume before anything is
            // confirmed; the test expects it at half volume.
            play.Do("click btn_Setting", "drag MusicVolume 960 0");
            Assert.Equal(0.5f, G.C_Audio.MusicVolume, 2);
            // Closing without OK restores the audio from the stored setting, so the stored 80
            // becomes 0.8 again and the stored value stays unchanged.
            play.Do("click btn_Closed");
            Assert.Equal(0.8f, G.C_Audio.MusicVolume, 2);
            Assert.Equal(80, G.C_SetData.MusicVolume);

            // Confirming with OK commits all pending edits together: the sound slider, the HP bar
            // toggle and the language choice.
            play.Do("click btn_Setting", "drag SoundVolume 480 0", "click HpBar", "click btn_en", "click btn_OK");
            Assert.Equal(25, G.C_SetData.SoundVolume);
            Assert.Equal(0, G.C_SetData.HpBarSet);
            Assert.Equal(Enum_Language.en, G.C_SetData.Language);
            Assert.Contains("UILogon", play.Show());
            // The new-game screen shows the hero name in English once English is chosen.
            Assert.Contains("Name: Warrior", play.Do("click btn_NewGame", "show"));
        }

        [Fact]
        public void SettingsAreKeptAcrossARestart()
        {
            using Play play = new Play();
            play.Do("click btn_Setting", "drag MusicVolume 192 0", "click btn_tw", "click btn_OK");
            // After a restart the stored 10 is read back and becomes 0.1 on the audio side, and
            // the Traditional Chinese language persists too.
            play.Restart();
            Assert.Equal(10, G.C_SetData.MusicVolume);
            Assert.Equal(0.1f, G.C_Audio.MusicVolume, 2);
            Assert.Equal(Enum_Language.tw, G.C_SetData.Language);
            Assert.Contains("Name: 戰士", play.Do("click btn_NewGame", "show"));
        }

        [Fact]
        public void CardCollectionFiltersByTabAndShowsAnUnlockedCard()
        {
            using Play play = new Play();
            string screen = play.Do("click btn_Cards", "click Btn_Class0", "show");
            Assert.Contains("Name: 火球术", screen);
            Assert.Contains("Des: 未解锁", screen);
            // The number of cards drawn in the tab must equal the card ids in setting 11010 whose
            // Lock is 0.
            Assert.Equal(G.C_CfgData.DataCfg_Setting[11010].ValArray.Count(id => G.C_CfgData.DataCfg_Card[id].Lock == 0),
                screen.Split('\n').Count(l => l.Contains("[CardPrefab(Clone)")));
            screen = play.Do("click CardPrefab(Clone)", "show");
            Assert.Contains("UIMaze_CardUp", screen);
            // The detail popup opened from the collection shows no OK button.
            Assert.DoesNotContain("[Btn_OK]", screen);
            // Btn_Closed closes the detail popup first, then Btn_Ok leaves the collection screen.
            play.Do("click Btn_Closed", "click Btn_Ok");
            Assert.DoesNotContain("UIAllCardDesk", play.Show());
        }

        [Fact]
        public void TreasureCollectionLocksByUnlockedTreasures()
        {
            using Play play = new Play();
            string screen = play.Do("click btn_Treasure", "click Btn_Class4", "show");
            Assert.DoesNotContain("[CardPrefab(Clone)", screen);
            // In tab 4 no treasure is drawn as a card, and all 7 entries show the locked text.
            Assert.Equal(7, screen.Split('\n').Count(l => l.Contains("Des: 未解锁")));
            screen = play.Do("click Btn_Class1", "click CardPrefab(Clone)", "show");
            Assert.Contains("UIMaze_CardUp", screen);
            Assert.Contains("Name: 帐篷", screen.Substring(screen.IndexOf("UIMaze_CardUp")));
        }

        [Fact]
        public void RecordsListRunsAndAchievementsAndShowARun()
        {
            using Play play = new Play();
            play.Do("click btn_NewGame", "click Btn_Start");
            // Marks achievement 2 as unlocked and writes a log of a winning run with score 321;
            // the restart then makes the record screen read both back from storage.
            G.C_PlayerData.Play.playSaveData.UnLockAchieve.Add(2);
            G.C_PlayerData.Play.SavePlayData();
            G.C_PlayerData.Logs.SaveLogsData(true, 321);
            play.Restart();
            string screen = play.Do("click btn_Record", "show");
            Assert.Contains("Score: 321", screen);
            Assert.Contains("Win: 胜利", screen);
            screen = play.Do("click btnShow", "show");
            string shown = screen.Substring(screen.IndexOf("UILogsDataShow"));
            Assert.Contains("CardPrefab(Clone): 步兵 X3", shown);
            Assert.Contains("Score: 321", shown);
            play.Do("click Btn_Ok 2", "click Btn_Achieve");
            AchieveRecordItem[] items = UnityEngine.StandIn.SceneObjects().SelectMany(g => g.GetComponents<AchieveRecordItem>()).ToArray();
            Assert.Equal(G.C_CfgData.DataCfg_Achieve.Count, items.Length);
            // Every configured achievement gets an item, but only the one added above shows its
            // finished image.
            Assert.Single(items, i => i.FilishImage.gameObject.activeSelf);
            Assert.Contains("Name: 收藏家", play.Show());
        }

        [Fact]
        public void NewRunMakesHeroDeckAndTreasuresAndEntersTheCity()
        {
            using Play play = new Play();
            // Writes the index-1 entry of HeroGameLevel before the Mage is picked; the saved hero
            // still has game level 0.
            G.C_PlayerData.Play.playSaveData.HeroGameLevel[1] = 2;
            play.Do("click btn_NewGame", "click Btn_Hero2", "click Btn_SetSeed", "type InpuText 12345", "click Btn_OK");
            Assert.Contains("seedShowText: 12345", play.Show());
            string screen = play.Do("click Btn_Start", "show");
            Assert.Contains("UIMainCity_UI", screen);
            Assert.Contains("HeroName: 法师", screen);
            HeroSaveData hero = JsonConvert.DeserializeObject<HeroSaveData>(play.Save("SaveHero"));
            Assert.Equal(2, hero.m_HeroId);
            Assert.Equal(0, hero.m_GameHeroLevel);
            Assert.Equal(12345UL, hero.m_IniSeed);
            Assert.False(hero.m_AutoIniSeed);
            // The new run's deck holds one entry for each of the hero's configured starting cards,
            // and treasure 102 is granted.
            Assert.Equal(G.C_CfgData.DataCfg_Hero[2].IniCard.Length, G.C_PlayerData.Desk.Dic_CardsDeskData.Count);
            Assert.True(G.C_PlayerData.Trea.Dic_TreasureDeskData.ContainsKey(102));
            Assert.True(play.Saved("SaveCity"));
        }

        [Fact]
        public void TheTypedSeedDecidesTheRunAndReturnClearsIt()
        {
            // Each call builds a fresh harness and returns the city save joined with the
            // serialized boss treasures, so one string compares the whole generated run.
            string Run(string seed)
            {
                using Play play = new Play();
                play.Do("click btn_NewGame", "click Btn_SetSeed", "type InpuText " + seed, "click Btn_OK", "click Btn_Start");
                return play.Save("SaveCity") + JsonConvert.SerializeObject(G.C_PlayerData.Hero.heroSaveData.m_BossTrea);
            }
            Assert.Equal(Run("777"), Run("777"));
            // A different seed must give a different run, so the seed really feeds the generation.
            Assert.NotEqual(Run("777"), Run("778"));

            using Play cleared = new Play();
            // Returning from the seed dialog clears the typed seed, so the run falls back to an
            // automatic seed.
            cleared.Do("click btn_NewGame", "click Btn_SetSeed", "type InpuText 5", "click Btn_OK", "click Btn_SetSeed", "click Btn_Rerturn 2", "click Btn_Start");
            Assert.True(G.C_PlayerData.Hero.heroSaveData.m_AutoIniSeed);
        }

        [Fact]
        public void DemoLocksHeroesThreeAndFour()
        {
            // The default harness shows a message on hero 3 and keeps the Warrior selected; with
            // gameMod 0 hero 4 can start a run.
            using (Play demo = new Play())
            {
                string screen = demo.Do("click btn_NewGame", "click Btn_Hero3", "show");
                Assert.Contains("TextPrefab(Clone): 试玩版未开放该英雄", screen);
                Assert.Contains("Name: 战士", screen);
            }
            using Play dev = new Play(gameMod: 0);
            dev.Do("click btn_NewGame", "click Btn_Hero4", "click Btn_Start");
            Assert.Equal(4, G.C_PlayerData.Hero.heroSaveData.m_HeroId);
        }

        [Fact]
        public void ContinueGoesToTheCityThenTheMaze()
        {
            using Play play = new Play();
            play.Do("click btn_NewGame", "click Btn_Hero2", "click Btn_Start");
            play.Restart();
            // Continue after the first restart resumes in the city with the chosen hero.
            Assert.Contains("UIMainCity_UI", play.Do("click btn_Return", "show"));
            Assert.Equal(2, G.C_PlayerData.Hero.heroSaveData.m_HeroId);
            // Once the run enters the maze from the city, Continue resumes in the maze with a
            // 10-card deck.
            play.Do("click btn_Start");
            play.Restart();
            Assert.Contains("UIMaze_Map", play.Do("click btn_Return", "show"));
            Assert.Equal(10, G.C_PlayerData.Desk.Dic_CardsDeskData.Count);
        }
    }
}
