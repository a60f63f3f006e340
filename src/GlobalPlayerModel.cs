using UnityEngine;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// The remote player's model, on the player prefab's child; PlayerTransformReceiver moves it.
    /// </summary>
    public class GlobalPlayerModel : MonoBehaviour
    {
    }
}
