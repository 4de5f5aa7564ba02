using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The game as Unity would run it: the scene built and its frames run, the mouse and the keyboard
    /// driven by typed commands, the screen printed after each.
    /// </summary>
    public class Game
    {
        private const float SettleTime = 3; // Game time after a command, so that coroutines and animations settle
        private const float HoldTime = 1; // Game time after a press or a move, the mouse still held

        private readonly Dictionary<GameObject, Action<string>> inputs;

        public Game()
        {
            Engine.Reset();
            inputs = Scene.Build();
            Engine.Run(SettleTime);
        }

        public string Screen => Engine.Render();

        /// <summary>Runs one command; returns the screen, or one line saying why nothing changed.</summary>
        public string Do(string command)
        {
            string[] words = command.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "screen":
                    return Screen;
                case "wait":
                    if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
                        return "wait: give a number of seconds";
                    return After(seconds);
                case "release":
                    Input.SetMouse(Input.mousePosition, false);
                    return After(SettleTime);
                case "type":
                    string[] field = rest.Split(' ', 2);
                    GameObject input = Find(field[0]);
                    if (input == null || !inputs.ContainsKey(input))
                        return "type: no field '" + field[0] + "' on the screen";
                    inputs[input](field.Length > 1 ? field[1] : string.Empty);
                    return After(SettleTime);
                case "click":
                case "press":
                case "move":
                    GameObject target = Find(rest);
                    if (target == null)
                        return words[0] + ": no '" + rest + "' on the screen";
                    Vector3 position = target.transform.position;
                    Input.SetMouse(position, words[0] != "move" || Input.GetMouseButton(0));
                    if (words[0] != "click")
                        return After(HoldTime);
                    Engine.Frame();
                    Input.SetMouse(position, false);
                    Button button = target.transform.GetComponentInParent<Button>();
                    Toggle toggle = target.transform.GetComponentInParent<Toggle>();
                    if (button != null && button.interactable)
                        button.onClick.Invoke();
                    else if (button == null && toggle != null)
                        toggle.isOn = !toggle.isOn;
                    return After(SettleTime);
                default:
                    return "unknown command: " + words[0] + " (screen, wait S, click NAME, type NAME TEXT, press NAME, move NAME, release, quit)";
            }
        }

        private string After(float seconds)
        {
            Engine.Run(seconds);
            return Screen;
        }

        /// <summary>The topmost object on the screen with this name or this text.</summary>
        private static GameObject Find(string name)
        {
            return Engine.Screen().LastOrDefault(entry => entry.target.name == name || entry.text == name).target;
        }
    }
}
