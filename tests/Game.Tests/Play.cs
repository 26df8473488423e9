using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using WELRINOR;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Drives the game the player's way: scene 0, typed commands, the screen and the saves.</summary>
    public sealed class Play : IDisposable
    {
        /// <summary>
        /// Each Play gets its own temporary save folder, so tests never see each other's saves;
        /// Dispose deletes it.
        /// </summary>
        public readonly string SaveDir = Path.Combine(Path.GetTempPath(), "welrinor-" + Guid.NewGuid().ToString("N"));

        public Play(int gameMod = 1)
        {
            Directory.CreateDirectory(SaveDir);
            // GameMod is static and must be set before Restart, because the game is started under
            // whatever mode it holds.
            WELRINOR.Game.GameMod = gameMod;
            Restart();
        }

        /// <summary>Starts the game again on the same saves, as a new process would.</summary>
        public void Restart()
        {
            // The data path must point at SaveDir before Start, so the started game loads and
            // writes only this folder's saves.
            Application.persistentDataPath = SaveDir;
            Commands.Start();
        }

        /// <summary>Runs the commands; a command other than show that prints something has failed.</summary>
        public string Do(params string[] lines) => string.Concat(lines.Select(line =>
        {
            string output = Commands.Run(line);
            // Only show is expected to print; any other output is read as an error message.
            Assert.True(line == "show" || output.Length == 0, line + ": " + output);
            return output;
        }));
        public string Show() => Commands.Show();
        public bool Saved(string name) => File.Exists(Path.Combine(SaveDir, name + ".json"));
        public string Save(string name) => File.ReadAllText(Path.Combine(SaveDir, name + ".json"));

        /// <summary>The maze's areas, in the order the map shows them.</summary>
        public static IEnumerable<MazeArea> Areas() => WELRINOR.Game.C_PlayerData.Maze.mazeMapData.Array_MazeArea.SelectMany(r => r).Where(a => a != null);

        /// <summary>Makes the first active maze area the given one (0: leaves it as it is), then clicks it on the map.</summary>
        public MazeArea Enter(int areaId = 0)
        {
            MazeArea area = Areas().First(a => a.AreaState == MazeAreaState.Activate);
            if (areaId != 0)
            {
                // The type is reloaded from the area config for the new id, so the area's id and
                // type never disagree.
                area.AreaId = areaId;
                area.AreaType = (MazeAreaType)WELRINOR.Game.C_CfgData.DataCfg_MazeArea[areaId].AreaType;
            }
            // The click index is 1-based and counts areas in Areas() order.
            Do("click m_MazeArea(Clone) " + (Areas().ToList().IndexOf(area) + 1));
            return area;
        }

        /// <summary>The active components of that type in the scene, in hierarchy order.</summary>
        public static T[] Find<T>() => StandIn.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

        public void Dispose()
        {
            // GameMod is static, so it goes back to 1 for the next test; tests run one at a time
            // for the same reason.
            WELRINOR.Game.GameMod = 1;
            // Any error logged during the test fails it here, even when its own asserts passed.
            Assert.Empty(StandIn.Errors);
            Directory.Delete(SaveDir, true);
        }
    }
}
