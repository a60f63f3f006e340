using UnityEngine;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// The logged-in client's object, which holds its socket and identity.
    /// </summary>
    public class Client : MonoBehaviour
    {
        static public Client LocalClientInstance;

        void OnEnable()
        {
            LocalClientInstance = this;
        }
    }
}
