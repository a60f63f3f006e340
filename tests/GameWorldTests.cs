/*
 * Drives a freshly built game world scene through server messages delivered on its socket and keys
 * held for whole frames, then checks what the scene spawned, moved, emitted or destroyed. The
 * constructor resets the static engine and builds a new scene for client "Tester" before every
 * test, so singletons and sockets start empty each time. Joined runs one frame so the client can
 * spawn its local player. Spawn delivers the spawn command for remote player P2 and looks it up in
 * the game world's dictionary. Most tests call Joined before Spawn, so remote players are checked
 * in a scene that already has its local player.
 */
using System.Linq;
using _CalnoNex_NeverRage.Example;
using SocketIO;
using UnityEngine;
using Xunit;

namespace _CalnoNex_NeverRage.Tests
{
    /// <summary>Through the game world scene as the example builds it.</summary>
    public class GameWorldTests
    {
        /// <summary>
        /// Built again for every test, because xUnit creates a new instance of the test class for
        /// each test method.
        /// </summary>
        readonly GameScene scene;

        public GameWorldTests()
        {
            // Reset comes before the build, so the new scene is the only one the static engine
            // knows.
            Engine.Reset();
            scene = GameScene.Build("Tester");
        }

        /// <summary>
        /// Searches the client object's children, so it throws if no LocalPlayer was spawned during
        /// the frame.
        /// </summary>
        Transform Joined()
        {
            Frames.Hold(1);
            return scene.ClientObject.GetComponentInChildren<LocalPlayer>().transform;
        }

        /// <summary>The server spawns remote player P2, its ID quoted as JSON sends it.</summary>
        Transform Spawn()
        {
            scene.Socket.Deliver("SpawnGlobalPlayerModel_Command", new JSONObject("{\"GlobalPlayerID_Data\":\"P2\"}"));
            // Returns null instead of throwing when the game world made no dictionary entry for
            // P2.
            return scene.GameWorld.localNetworkPlayersContainerDictionary.TryGetValue("P2", out GlobalPlayer player) ? player.transform : null;
        }

        [Fact]
        public void JoiningSpawnsTheLocalPlayerAtTheSpawnPoint()
        {
            Transform player = Joined();

            // The first event the client emits after joining must be LoadedLevel.
            Assert.Equal("LoadedLevel", scene.Socket.Emitted[0].name);
            Assert.Equal("Tester", player.gameObject.name);
            Assert.Same(scene.ClientObject.transform, player.parent);
            // Position and yaw are compared through their string forms, with Vector3 printed to
            // two decimals, so the spawn point must be (2, 0, 3) facing yaw 90.
            Assert.Equal("(2.00, 0.00, 3.00) 90", player.position + " " + player.eulerAngles.y);
            // The local player carries the shared GlobalPlayer and GlobalPlayerModel parts, but
            // both must stay disabled.
            Assert.False(player.GetComponent<GlobalPlayer>().enabled);
            Assert.False(player.GetComponentInChildren<GlobalPlayerModel>().enabled);

            // Disabling and re-enabling the game world must not drop it as the static instance.
            scene.GameWorld.enabled = false;
            scene.GameWorld.enabled = true;
            NeverRageGameWorld second = new GameObject("Game World").AddComponent<NeverRageGameWorld>();
            // A second game world is destroyed at once. Unity's overloaded == reports the
            // destroyed object as null, and the first stays NeverRageGameWorld.GameWorld.
            Assert.True(second == null);
            Assert.False(scene.GameWorld == null);
            Assert.Same(scene.GameWorld, NeverRageGameWorld.GameWorld);
        }

        [Fact]
        public void WithoutAClientNothingIsSpawned()
        {
            // With the static client cleared before any frame runs, the game world has no one to
            // spawn for.
            Client.LocalClientInstance = null;
            Frames.Hold(2);

            Assert.Empty(scene.Socket.Emitted);
            Assert.Null(scene.ClientObject.GetComponentInChildren<LocalPlayer>());
        }

        [Fact]
        public void LocalPlayerSendsItsIDAndTransform()
        {
            Transform player = Joined();
            // A remote player is spawned too, so the test also checks that its copy of the prefab
            // emits nothing.
            Spawn();
            player.position = new Vector3(1, 0, 4);
            player.eulerAngles = new Vector3(0, 30, 0);
            // Only events emitted after this count are checked, which skips LoadedLevel and
            // anything sent while spawning.
            int sent = scene.Socket.Emitted.Count;
            Frames.Hold(1);

            // One sender: the remote copy of the prefab has no socket.
            SocketIOEvent ev = Assert.Single(scene.Socket.Emitted.GetRange(sent, scene.Socket.Emitted.Count - sent));
            Assert.Equal("Client|TransformEmission", ev.name);
            // The ID is sent as a JSON string, so its text form keeps the quotes.
            Assert.Equal("\"Tester\"", ev.data["GlobalPlayerID_Data"].ToString());
            JSONObject sentTransform = ev.data["GlobalPlayerTranform_Data"];
            // Each of the six keys is read as a float. The yaw of 30 set above must come back as
            // rotationY, and every other rotation must be 0.
            Assert.Equal(new[] { 1f, 0, 4, 0, 30, 0 }, new[] { "positionX", "positionY", "positionZ", "rotationX", "rotationY", "rotationZ" }.Select(key => sentTransform[key].f));
        }

        [Fact]
        public void RemotePlayerJoinsUnderTheContainerAtTheSpawnPoint()
        {
            Joined();
            Transform remote = Spawn();

            Assert.Equal("P2", remote.gameObject.name);
            // Remote players go under the static players container, while the local player sits
            // under the client object.
            Assert.Same(NetworkPlayersContainer.localNetworkPlayersContainer.transform, remote.parent);
            Assert.Equal("(2.00, 0.00, 3.00) 90", remote.position + " " + remote.eulerAngles.y);
        }

        [Fact]
        public void RemotePlayerWithoutAContainerIsNotMade()
        {
            Joined();
            // With the container reference cleared, a spawn command creates no remote player.
            scene.GameWorld.networkPlayerContainerObject = null;

            Assert.Null(Spawn());
        }

        [Fact]
        public void RemotePlayerModelTakesTheSentTransform()
        {
            Joined();
            Transform remote = Spawn();
            // Position (5, 0, 1) and yaw 45 are sent for P2 and checked on P2's model child.
            scene.Socket.Deliver("Server|TransformEmission", new JSONObject("{\"GlobalPlayerID_Data\":\"P2\",\"GlobalPlayerTranform_Data\":{\"positionX\":5,\"positionY\":0,\"positionZ\":1,\"rotationX\":0,\"rotationY\":45,\"rotationZ\":0}}"));

            Transform model = remote.GetComponentInChildren<GlobalPlayerModel>().transform;
            Assert.Equal("(5.00, 0.00, 1.00) 45", model.position + " " + model.eulerAngles.y);
        }

        [Fact]
        public void RemotePlayerLeavesWhenDisconnected()
        {
            Joined();
            GameObject remote = Spawn().gameObject;
            // Disconnection uses its own ID field, DisconnectedLoggedInClientID_Data, not the
            // spawn field.
            scene.Socket.Deliver("LoggedInClientDisconnetion_Command", new JSONObject("{\"DisconnectedLoggedInClientID_Data\":\"P2\"}"));

            // P2's object must be destroyed, which == null detects, and its dictionary entry
            // removed.
            Assert.True(remote == null);
            Assert.Empty(scene.GameWorld.localNetworkPlayersContainerDictionary);
        }

        [Fact]
        public void LocalPlayerWalksRunsAndJumps()
        {
            Transform player = Joined();
            // With the camera turned to yaw 90, W must move the player along +x while z stays at
            // 3.
            Camera.main.transform.eulerAngles = new Vector3(0, 90, 0);

            Frames.Hold(30, KeyCode.W);
            float walked = player.position.x - 2;
            // Walking for 30 frames, half a second, must cover between 0.5 and 1 units.
            Assert.InRange(walked, 0.5f, 1f);
            Assert.Equal(3f, player.position.z, 0.001f);
            Frames.Hold(30, KeyCode.W, KeyCode.LeftShift);
            // Running for the same 30 frames must cover more than twice the walk. For example, a
            // walk of 0.8 needs a run longer than 1.6.
            Assert.True(player.position.x - 2 - walked > 2 * walked);

            // Space is held for two frames, then the height is sampled once a frame for half a
            // second to find the peak.
            Frames.Hold(2, KeyCode.Space);
            float highest = 0;
            for (int i = 0; i < 30; i++)
            {
                Frames.Hold(1);
                highest = System.Math.Max(highest, player.position.y);
            }
            Assert.True(highest > 0);
            // After the jump the player must be back at exactly y = 0 and grounded.
            Assert.Equal(0f, player.position.y);
            Assert.True(player.GetComponent<CharacterController>().isGrounded);
        }

        [Fact]
        public void ContainersParentIsKeptOnceAndCameraRegisters()
        {
            // The singletons created with the scene are captured before duplicates are added.
            GameObject first = NetworkObjectsContainersParent.localNetworkObjectsContainerParent.gameObject;
            NetworkPlayersContainer container = NetworkPlayersContainer.localNetworkPlayersContainer;
            GameObject second = new GameObject("NetworkObjectsContainersParent");
            second.AddComponent<NetworkObjectsContainersParent>();
            new GameObject("NetworkPlayersContainer").AddComponent<NetworkPlayersContainer>();

            // The duplicate parent object is destroyed whole, and the duplicate player container
            // leaves the static instance unchanged.
            Assert.True(second == null);
            Assert.Same(container, NetworkPlayersContainer.localNetworkPlayersContainer);
            Assert.Same(Camera.main.gameObject, NetworkCamera.NetworkCameraInstance);
            // Loading a scene destroys the client object, but the containers parent and player
            // container must survive it.
            Engine.LoadScene();
            Assert.True(scene.ClientObject == null);
            Assert.False(first == null || container == null);
        }
    }
}
