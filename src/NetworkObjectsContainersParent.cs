/*
 * Keeps a single instance across scene loads. The first one enabled becomes the static reference
 * and is marked DontDestroyOnLoad. Any later instance destroys its whole GameObject.
 */
using UnityEngine;

namespace _CalnoNex_NeverRage
{
    public class NetworkObjectsContainersParent : MonoBehaviour
    {
        static public NetworkObjectsContainersParent localNetworkObjectsContainerParent;

        void OnEnable()
        {
            NetworkObjectContainer_SingleTon();
        }

        void NetworkObjectContainer_SingleTon()
        {
            if (localNetworkObjectsContainerParent == null)
            {
                localNetworkObjectsContainerParent = this;
            }
            else if (localNetworkObjectsContainerParent != this)
            {
                Debug.Log("Destroying NetworkObjectContainer...There's another in the Scene");
                Destroy(gameObject);
                // Returning here skips DontDestroyOnLoad for the duplicate.
                return;
            }

            DontDestroyOnLoad(gameObject);
        }
    }

}
