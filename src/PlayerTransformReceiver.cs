/*
 * Only when a client instance exists at Start does it subscribe to Server|TransformEmission. Each
 * message's position and Euler rotation are applied to the GlobalPlayerModel child of the matching
 * remote player, looked up by ID in NeverRageGameWorld's dictionary.
 */
using UnityEngine;
using SocketIO;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
    public class PlayerTransformReceiver : MonoBehaviour
    {

        private SocketIOComponent Socket;

        private void Start()
        {
            if (Client.LocalClientInstance == null)
            {
                print("TRANSFORM RECEIVER TURNED OFF");
                return;
            }

            print("TRANSFORM RECEIVER TURNED ON");

            // GetComponentInChildren also finds a LocalClientIdentity on a child object, not only
            // on the client object itself.
            Socket = Client.LocalClientInstance.GetComponentInChildren<LocalClientIdentity>().SocketConnection();

            SocketReceiver();
        }

        private void SocketReceiver()
        {

            Socket.On("Server|TransformEmission", (E) => 
            {

                string ID = E.data["GlobalPlayerID_Data"].ToString().RemoveQuotes();
                float posx = E.data["GlobalPlayerTranform_Data"]["positionX"].f;
                float posy = E.data["GlobalPlayerTranform_Data"]["positionY"].f;
                float posz = E.data["GlobalPlayerTranform_Data"]["positionZ"].f;
                float rotx = E.data["GlobalPlayerTranform_Data"]["rotationX"].f;
                float roty = E.data["GlobalPlayerTranform_Data"]["rotationY"].f;
                float rotz = E.data["GlobalPlayerTranform_Data"]["rotationZ"].f;

                // Needs the GameWorld singleton and a dictionary entry for ID. An unknown ID
                // throws, so an update for a player not yet spawned is not applied.
                GameObject globalPlayerObject = NeverRageGameWorld.GameWorld.localNetworkPlayersContainerDictionary[ID].GetComponentInChildren<GlobalPlayerModel>().gameObject;
                globalPlayerObject.transform.position = new Vector3(posx, posy, posz);
                // Quaternion.Euler rotates about z, then x, then y, the same order
                // transform.eulerAngles uses.
                globalPlayerObject.transform.rotation = Quaternion.Euler(rotx, roty, rotz);
            });
        }     
    }
}
