using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _CalnoNex_NeverRage.Tests
{
    /// <summary>Runs frames of 1/60 s with keys held, as the example does.</summary>
    static class Frames
    {
        public static void Hold(int frames, params KeyCode[] keys)
        {
            foreach (KeyCode key in keys)
            {
                Input.SetKey(key, true);
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Step(1f / 60);
            }
            foreach (KeyCode key in keys)
            {
                Input.SetKey(key, false);
            }
        }

        /// <summary>A camera, and a character with the components its movement scripts read.</summary>
        public static GameObject Character()
        {
            new GameObject("Main Camera").AddComponent<Camera>();
            GameObject character = new GameObject("Character");
            character.AddComponent<CharacterController>();
            character.AddComponent<Animator>();
            character.AddComponent<HashIDs>();
            return character;
        }
    }
}
