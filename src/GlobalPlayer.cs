using UnityEngine;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// A remote player, driven by the server's events.
    /// </summary>
    public class GlobalPlayer : MonoBehaviour
    {
        private string ID;

        public void SetNetworkID(string ID)
        {
            this.ID = ID;
        }
    }
}
