/*
 * Sets up the game scene for a networked session. OnEnable claims the static GameWorld slot, and
 * Awake creates the remote-player dictionary and finds the players container. When a client
 * instance exists, Start registers socket handlers, emits LoadedLevel and spawns this client's own
 * model at SpawnPoint. Remote players are spawned into the container and added by ID on
 * SpawnGlobalPlayerModel_Command, and destroyed and removed on LoggedInClientDisconnetion_Command.
 * PlayerTransformReceiver reads the same dictionary through GameWorld.
 */
using System.Collections.Generic;
using SocketIO;
using UnityEngine;
using NeverRageServer.Utility;

namespace _CalnoNex_NeverRage
{
    public class NeverRageGameWorld : MonoBehaviour
    {

        static public NeverRageGameWorld GameWorld;

        public Dictionary<string, GlobalPlayer> localNetworkPlayersContainerDictionary;

        private LocalClientIdentity LocalClientIdentity;
        public GameObject LocalClientInstance;

        public GameObject PlayerPrefab;
        public Transform SpawnPoint;

        private LoginCleint LoginCleint;
        public GameObject loginClientObject;

        private NetworkPlayersContainer NetworkPlayersContainer;
        public GameObject networkPlayerContainerObject;

        private void OnEnable()
        {
            if (GameWorld == null)
            {
                GameWorld = this;
            }
            else if (GameWorld != this)
            {
                // Destroy(this) removes only this component from the duplicate, not its
                // GameObject.
                Destroy(this);
            }

        }

        void Awake()
        {
            SetUpLocalNetworkPlayersContainerDictionary();
            // This needs NetworkPlayersContainer.localNetworkPlayersContainer to be set already.
            // If it is not, networkPlayerContainerObject stays null and later spawn commands are
            // refused.
            SetUpNetworkContainers();
        }

        void Start()
        {

            print("Game World Loaded Successfully!");

            if (Client.LocalClientInstance == null)
            {
                print("Client Not Found By GameWorld");
                return;
            }


            if (Client.LocalClientInstance != null)
            {
                print("Player Joined GameWorld!");

                loginClientObject = LoginCleint.localLoginClient.gameObject;

                LocalClientInstance = Client.LocalClientInstance.gameObject;
                LocalClientIdentity = LocalClientInstance.GetComponent<LocalClientIdentity>();

                // The handlers are registered before LoadedLevel is emitted below, so spawn
                // commands sent in reply find a listener.
                SocketReceiver();
            }

            // Start has already returned if no client was found, so LocalClientIdentity is set by
            // this point.
            if (LocalClientIdentity.isMine())
            {
                LocalClientIdentity.SocketConnection().Emit("LoadedLevel");

                //Instantiate LocalPlayerModel-This players model for other players
                print("Instantiating localPlayerModel");
                // The local model is parented under the client instance and given the socket and
                // ID on its LocalPlayer component.
                GameObject localPlayerModel = Instantiate(PlayerPrefab, LocalClientInstance.transform);
                localPlayerModel.GetComponent<LocalPlayer>().SetLocalPlayerSocketConnection(LocalClientIdentity.SocketConnection());
                localPlayerModel.GetComponent<LocalPlayer>().SetNetworkID(LocalClientIdentity.LocalPlayerID());
                // GlobalPlayer and GlobalPlayerModel are turned off on the local copy. Only remote
                // spawns keep them running.
                localPlayerModel.GetComponent<GlobalPlayer>().enabled = false;
                localPlayerModel.GetComponentInChildren<GlobalPlayerModel>().enabled = false;
                localPlayerModel.name = LocalClientIdentity.LocalPlayerID();

                //Spawning localPlayerModel
                print("Positioning LocalPlayerModel In Game World");
                localPlayerModel.gameObject.transform.position = SpawnPoint.transform.position;
                localPlayerModel.gameObject.transform.rotation = SpawnPoint.transform.rotation;

            }

        }

        void SetUpLocalNetworkPlayersContainerDictionary()
        {
            localNetworkPlayersContainerDictionary = new Dictionary<string, GlobalPlayer>();
        }

        void SetUpNetworkContainers()
        {
            if (NetworkPlayersContainer.localNetworkPlayersContainer == null)
            {
                print("No Network Player Container Script/Object Available");
                return;
            }

            networkPlayerContainerObject = NetworkPlayersContainer.localNetworkPlayersContainer.gameObject;
        }

        void SocketReceiver()
        { 
            //Spawn NetworkPlayers
            LocalClientIdentity.SocketConnection().On("SpawnGlobalPlayerModel_Command", (E) =>
            {
                // This ID is used as the dictionary key and the GameObject name. Disconnect and
                // transform messages must send the same value.
                string ID = E.data["GlobalPlayerID_Data"].ToString().RemoveQuotes();

                print(ID);

                if (networkPlayerContainerObject == null)
                {
                    print("NetworkPlayersContainer Reference Missing...Cant Instantiate GlobalPlayer");
                    return;
                }

                //Instantiate a GlobalPlayer
                GameObject globalPlayerModel = Instantiate(PlayerPrefab, networkPlayerContainerObject.transform);
                globalPlayerModel.GetComponent<GlobalPlayer>().SetNetworkID(ID);
                globalPlayerModel.name = ID;

                //Spawning a GlobalPlayer
                globalPlayerModel.gameObject.transform.position = SpawnPoint.transform.position;
                globalPlayerModel.gameObject.transform.rotation = SpawnPoint.transform.rotation;

                // Dictionary.Add throws if the ID is already present. A repeated spawn for the
                // same ID then stops after the model was already instantiated.
                GlobalPlayer globalPlayer = globalPlayerModel.GetComponent<GlobalPlayer>();

                //Appending to player container
                localNetworkPlayersContainerDictionary.Add(ID, globalPlayer);
            });

            //Disconnect LoggedInClient GlobalPlayers
            LocalClientIdentity.SocketConnection().On("LoggedInClientDisconnetion_Command", (E) =>
            {
                string DisconnectedGlobalPlayerID_Data = E.data["DisconnectedLoggedInClientID_Data"].ToString().RemoveQuotes();

                print("Server Command: Disconnect LoggedInClient" + DisconnectedGlobalPlayerID_Data);
                // An ID not in the dictionary makes the indexer throw before anything is removed.
                // Destroy takes effect at the end of the frame, after the entry is removed.
                Destroy(localNetworkPlayersContainerDictionary[DisconnectedGlobalPlayerID_Data].gameObject);
                localNetworkPlayersContainerDictionary.Remove(DisconnectedGlobalPlayerID_Data);
            });


        }
    }
}
