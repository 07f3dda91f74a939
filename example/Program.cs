using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: builds the scene, prints the first screen, then runs each typed line and prints
    /// what it changed. Arguments: [WIDTHxHEIGHT] [--prefs FILE] [--seed N].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int width = 1080, height = 1920;
            string prefs = "playerprefs.txt";
            int? seed = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--prefs") prefs = args[++i];
                else if (args[i] == "--seed") seed = int.Parse(args[++i]);
                else
                {
                    string[] size = args[i].Split('x');
                    width = int.Parse(size[0]);
                    height = int.Parse(size[1]);
                }
            }
            Scene scene = Scene.Build(width, height, prefs, seed);
            Console.Write(scene.Print());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "") continue;
                Console.WriteLine("> " + line);
                Console.Write(scene.Run(line));
            }
            // The engine saves PlayerPrefs on quitting.
            PlayerPrefs.Save();
        }
    }
}
