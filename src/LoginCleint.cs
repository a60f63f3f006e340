/*
 * Stores the last enabled login client in a static field.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class LoginCleint : MonoBehaviour
    {
        static public LoginCleint localLoginClient;

        void OnEnable()
        {
            localLoginClient = this;
        }
    }
}
