using UnityEngine;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// Animator parameter IDs, hashed once.
    /// </summary>
    public class HashIDs : MonoBehaviour
    {
        public int freeLocomotion_State_MovementSpeed_Float;

        void Awake()
        {
            freeLocomotion_State_MovementSpeed_Float = Animator.StringToHash("MovementSpeed");
        }
    }
}
