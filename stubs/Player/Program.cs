// Stand-in for the Unity player: loads scene 0, then reads one command a line and runs 0.5 s of game time after each.
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            // Unity's persistentDataPath is read-only; this stub assigns it.
            Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
            Directory.CreateDirectory(Application.persistentDataPath);
            Commands.Start();
            string line;
            while (!Application.isQuitting && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                string output = Commands.Run(line);
                if (output.Length > 0) Console.Write(output);
            }
            return 0;
        }
    }
}
