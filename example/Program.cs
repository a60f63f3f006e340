using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SocketIO;
using UnityEngine;

namespace _CalnoNex_NeverRage.Example
{
    /// <summary>
    /// The start: plays the engine's part. Builds the game world scene, then runs a frame of 1/60 s
    /// per line of input and prints the state after each frame.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            GameScene scene = GameScene.Build(args.Length > 0 ? args[0] : "Player1");
            bool quit = false;
            Application.quitting += () => quit = true;
            int frame = 0;
            string line;
            while (!quit && (line = Console.ReadLine()) != null)
            {
                Engine.Guard(() => frame = Run(scene, line, frame));
            }
        }

        /// <summary>
        /// Lines: "[N] KEY ..." holds keys for N frames; "server EVENT JSON" delivers an event to the
        /// client's socket; "click METHOD [ARG]" calls a MenuBrain method; "toggle I on|off" switches
        /// a resolution toggle as its change event would.
        /// </summary>
        static int Run(GameScene scene, string line, int frame)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            int sent = scene.Socket.Emitted.Count;
            foreach (KeyCode key in Enum.GetValues<KeyCode>())
            {
                Input.SetKey(key, false);
            }

            if (words.Length == 0)
            {
            }
            else if (words[0] == "server")
            {
                string[] parts = line.Trim().Split(' ', 3);
                scene.Socket.Deliver(parts[1], new JSONObject(parts[2]));
            }
            else if (words[0] == "click")
            {
                MethodInfo method = typeof(MenuBrain).GetMethod(words[1]);
                object[] arguments = words.Skip(2).Select(word => Convert.ChangeType(word, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture)).ToArray();
                method.Invoke(scene.Menu, arguments);
            }
            else if (words[0] == "toggle")
            {
                int i = int.Parse(words[1]);
                scene.Menu.resolutionToggles[i].isOn = words[2] == "on";
                scene.Menu.SetScreenResolution(i);
            }
            else
            {
                bool counted = int.TryParse(words[0], out frames);
                frames = counted ? frames : 1;
                foreach (string word in words.Skip(counted ? 1 : 0))
                {
                    Input.SetKey(Enum.Parse<KeyCode>(word), true);
                }
            }

            for (int i = 0; i < frames; i++)
            {
                Engine.Step(1f / 60);
                Console.WriteLine(scene.State(++frame));
                foreach (SocketIOEvent ev in scene.Socket.Emitted.Skip(sent))
                {
                    Console.WriteLine("sent " + ev.name + (ev.data == null ? "" : " " + ev.data));
                }
                sent = scene.Socket.Emitted.Count;
            }
            return frame;
        }
    }
}
