/*
 * Drives the game from standard input. Start registers the scenes, loads the main menu and runs
 * one frame. Main then passes each line to Do until input ends or the quit command sets
 * Engine.Quit. Do treats the first word as the command and the rest as floats, then calls the
 * matching Engine method for frames, button clicks, touches, taps or keys. Show prints each active
 * object's name, position, text, colour and locked state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RollingBall.Host
{
    // The start: does Unity's part, running frames and turning typed lines into touches, clicks and keys.
    public static class Program
    {
        public static void Main()
        {
            Start();
            string line;
            while (!Engine.Quit && (line = Console.ReadLine()) != null)
            {
                Do(line);
            }
        }

        public static void Start()
        {
            Scenes.Register();
            SceneManager.LoadScene("MainMenu");
            Engine.Frame();
        }

        public static void Do(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
            // If any word after the command is not a number, count becomes -1. So "run 1x" fails
            // every count guard and prints the skip message.
            int count = numbers.Any(float.IsNaN) ? -1 : numbers.Length;

            switch (words.FirstOrDefault())
            {
                case "run" when count == 1: Engine.Run(numbers[0]); break;
                case "click" when words.Length == 2 && FindButton(words[1]) is Button button: Engine.Click(button); break;
                // Input commands run one frame at once, because Frame ends by clearing keys and
                // the tap flag and turning Began touches into Stationary ones.
                case "touch" when count == 2: Engine.Touch(numbers[0], numbers[1]); Engine.Frame(); break;
                case "release": Engine.Release(); Engine.Frame(); break;
                case "tap" when count == 2: Engine.Tap(numbers[0], numbers[1]); Engine.Frame(); break;
                case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key): Engine.Key(key); Engine.Frame(); break;
                case "show": Show(); break;
                case "quit": Engine.Quit = true; break;
                default: Console.WriteLine("Skipped, not a command or no such button: " + line); break;
            }
        }

        private static Button FindButton(string name) =>
            Engine.Objects.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name);

        private static void Show()
        {
            foreach (GameObject o in Engine.Objects)
            {
                Color? color = o.GetComponent<Image>()?.color ?? o.GetComponent<Renderer>()?.material.color;
                string locked = o.GetComponent<Button>()?.interactable == false ? "locked" : "";
                Console.WriteLine($"{o.name} {o.transform.position} {o.GetComponent<Text>()?.text} {color} {locked}".TrimEnd());
            }
        }
    }
}
