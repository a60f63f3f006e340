/*
 * Only when a client instance exists at Start does it fetch the socket from the client's
 * LocalClientIdentity and call SocketReceiver. Otherwise it logs that it is off and does nothing.
 */
using UnityEngine;
using SocketIO;
using NeverRageServer.Utility;


namespace _CalnoNex_NeverRage
{
    public class GameWorldBrain : MonoBehaviour
    {

        private SocketIOComponent server;

         void Start()
        {

            if (Client.LocalClientInstance == null)
            {
                print("NEVERRAGE GAME WORLD BRAIN isOFF");
                return;
            }

            print("NEVERRAGE GAME WORLD BRAIN isON");
            server = Client.LocalClientInstance.GetComponent<LocalClientIdentity>().SocketConnection();
            SocketReceiver();

        }

        private void SocketReceiver() {


           
        }

    }
}
