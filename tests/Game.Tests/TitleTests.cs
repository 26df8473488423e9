/*
 * Checks the title screen's buttons and startup save, number parsing under another locale, and
 * what Exit does to saves in each game mode.
 */
using Xunit;

namespace Game.Tests
{
    public class TitleTests
    {
        [Fact]
        public void TitleShowsItsButtonsAndContinueOnlyWithACitySave()
        {
            using Play play = new Play();
            string screen = play.Show();
            Assert.Contains("UILogon", screen);
            foreach (string button in new[] { "btn_NewGame", "btn_Cards", "btn_Treasure", "btn_Setting", "btn_Record", "btn_Exit" })
                Assert.Contains("[" + button + "]", screen);
            // Continue is hidden until a SaveCity entry exists; the restart after writing one
            // makes it appear.
            Assert.DoesNotContain("btn_Return", screen);
            Assert.True(play.Saved("SavePlay"));

            WELRINOR.Tools.SavePersistentData("SaveCity", new WELRINOR.CityMapData());
            play.Restart();
            Assert.Contains("[btn_Return]", play.Show());
        }

        [Fact]
        public void TheTablesReadTheSameUnderACommaLocale()
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // German formats numbers with a decimal comma; the config value must still read as
            // 0.05.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using Play play = new Play();
                Assert.Equal(0.05f, WELRINOR.Game.C_CfgData.DataCfg_Entity[101].Crit);
            }
            finally
            {
                // Restores the previous culture so later tests are not parsed under German rules.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void QuitKeepsTheSavesInTheDemo()
        {
            using Play play = new Play();
            WELRINOR.Tools.SavePersistentData("SaveHero", new WELRINOR.HeroSaveData());
            play.Do("click btn_Exit");
            Assert.True(UnityEngine.Application.isQuitting);
            // With the default harness, quitting keeps the hero save.
            Assert.True(play.Saved("SaveHero"));
        }

        [Fact]
        public void QuitInDevelopmentWipesSavesAndSettings()
        {
            using Play play = new Play(gameMod: 0);
            WELRINOR.Game.C_SetData.Language = WELRINOR.Enum_Language.en;
            WELRINOR.Tools.SavePersistentData("SaveHero", new WELRINOR.HeroSaveData());
            play.Do("click btn_Exit");
            Assert.True(UnityEngine.Application.isQuitting);
            // With gameMod 0, quitting deletes the hero save and resets the language to its
            // default, cn.
            Assert.False(play.Saved("SaveHero"));
            Assert.Equal(WELRINOR.Enum_Language.cn, WELRINOR.Game.C_SetData.Language);
        }
    }
}
