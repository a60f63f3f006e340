/*
 * Stores the first enabled instance in a static field. Later instances stay in the scene but are
 * not recorded, and the instance is not kept across scene loads.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class NetworkPlayersContainer : MonoBehaviour
    {

        static public NetworkPlayersContainer localNetworkPlayersContainer;

        void OnEnable()
        {
            NetworkPlayersContainer_SingleTon();
        }


        void NetworkPlayersContainer_SingleTon()
        {
            if (localNetworkPlayersContainer == null)
            {
                localNetworkPlayersContainer = this;
            }
        }
    }

}
