using UnityEngine;
using SocketIO;

namespace _CalnoNex_NeverRage
{
    /// <summary>
    /// Sits on the client object beside its SocketIOComponent; the player's ID comes from the
    /// logged-in player's DataBase asset.
    /// </summary>
    public class LocalClientIdentity : MonoBehaviour
    {
        public DataBase dataBase;

        public SocketIOComponent SocketConnection()
        {
            return GetComponent<SocketIOComponent>();
        }

        public string LocalPlayerID()
        {
            return dataBase.ID;
        }

        public bool isMine()
        {
            return Client.LocalClientInstance != null && Client.LocalClientInstance.gameObject == gameObject;
        }
    }
}
