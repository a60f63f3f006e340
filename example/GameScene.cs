/*
 * Builds, in code, the objects the client's scripts expect: the client object with its socket,
 * identity and login scripts, the network containers, a camera, a spawn point, an inactive player
 * prefab, the game world and the menu. Objects are made active unless stated, so each script added
 * to them runs its Awake and OnEnable right inside AddComponent. Build hands back the socket, game
 * world and menu, and State reads them after each frame to print one line of text.
 */
using System.Linq;
using SocketIO;
using UnityEngine;
using UnityEngine.UI;

namespace _CalnoNex_NeverRage.Example
{
    /// <summary>
    /// The game world scene, built in code as a loaded scene would hold it, in an order that sets
    /// each singleton before a script reads it.
    /// </summary>
    public class GameScene
    {
        public GameObject ClientObject;
        public SocketIOComponent Socket;
        public NeverRageGameWorld GameWorld;
        public MenuBrain Menu;

        public static GameScene Build(string playerID)
        {
            // The playerID goes into a new DataBase asset, and LocalClientIdentity.LocalPlayerID
            // later reads the ID from there.
            GameScene scene = new GameScene();
            DataBase dataBase = ScriptableObject.CreateInstance<DataBase>();
            dataBase.ID = playerID;

            scene.ClientObject = new GameObject("Client");
            scene.Socket = scene.ClientObject.AddComponent<SocketIOComponent>();
            scene.ClientObject.AddComponent<Client>();
            // LocalClientIdentity has no Awake or OnEnable, so setting dataBase after AddComponent
            // is early enough.
            scene.ClientObject.AddComponent<LocalClientIdentity>().dataBase = dataBase;
            scene.ClientObject.AddComponent<LoginCleint>();

            GameObject containers = new GameObject("NetworkObjectsContainersParent");
            containers.AddComponent<NetworkObjectsContainersParent>();
            // Make's true keeps the players container active under its parent.
            Make("NetworkPlayersContainer", containers, true).AddComponent<NetworkPlayersContainer>();

            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<NetworkCamera>();

            GameObject spawnPoint = new GameObject("SpawnPoint");
            spawnPoint.transform.position = new Vector3(2, 0, 3);
            spawnPoint.transform.eulerAngles = new Vector3(0, 90, 0);

            // A prefab: kept inactive, so only its copies run.
            GameObject player = new GameObject("Player");
            // Deactivating before any AddComponent means none of the player scripts wake here. The
            // Model child is made active, but it sits under an inactive parent, so
            // GlobalPlayerModel stays asleep as well.
            player.SetActive(false);
            player.AddComponent<CharacterController>();
            player.AddComponent<Animator>();
            player.AddComponent<HashIDs>();
            player.AddComponent<LocalPlayer>();
            player.AddComponent<GlobalPlayer>();
            player.AddComponent<LocalPlayerMovementController>();
            Make("Model", player, true).AddComponent<GlobalPlayerModel>();

            GameObject world = new GameObject("GameWorld");
            // PlayerPrefab and SpawnPoint are set after the world's Awake and OnEnable have run,
            // so only code that runs in Start or later sees them.
            scene.GameWorld = world.AddComponent<NeverRageGameWorld>();
            scene.GameWorld.PlayerPrefab = player;
            scene.GameWorld.SpawnPoint = spawnPoint.transform;
            world.AddComponent<PlayerTransformReceiver>();
            world.AddComponent<GameWorldBrain>();

            // MenuBrain reads its fields in OnEnable, so they are set before the menu is activated.
            GameObject menu = new GameObject("Menu");
            menu.SetActive(false);
            // The chained assignment keeps the same MenuBrain in both scene.Menu and brain.
            MenuBrain brain = scene.Menu = menu.AddComponent<MenuBrain>();
            brain.GameMenu_Object = Make("GameMenu", menu, true);
            brain.menuSelectionPage_Object = Make("MenuSelectionPage", brain.GameMenu_Object, true);
            // The other five pages start inactive, so State at start prints "menu open:
            // MenuSelectionPage".
            brain.optionMenu_Object = Make("OptionMenu", brain.GameMenu_Object, false);
            brain.guideMenu_Object = Make("GuideMenu", brain.GameMenu_Object, false);
            brain.contactSupportMenu_Object = Make("ContactSupportMenu", brain.GameMenu_Object, false);
            brain.controlsMenu_Object = Make("ControlsMenu", brain.GameMenu_Object, false);
            brain.uiEditorMenu_Object = Make("UiEditorMenu", brain.GameMenu_Object, false);
            brain.musicAudioSource = Make("Music", menu, true).AddComponent<AudioSource>();
            brain.ScreenWidth = new[] { 1280, 1600, 1920 };
            // One toggle per width, in the same order, so toggle i stands for ScreenWidth[i]; for
            // example "Resolution1600" is at index 1, which the toggle input line depends on.
            brain.resolutionToggles = brain.ScreenWidth.Select(width => Make("Resolution" + width, brain.optionMenu_Object, true).AddComponent<Toggle>()).ToArray();
            // Only the 1280 toggle starts on, matching the screen's starting width.
            brain.resolutionToggles[0].isOn = true;
            // Index 0 is the master volume slider and index 1 the music slider.
            brain.volumeSliders = new[] { "MasterVolume", "MusicVolume" }.Select(name => Make(name, brain.optionMenu_Object, true).AddComponent<Slider>()).ToArray();
            foreach (Slider slider in brain.volumeSliders)
            {
                slider.value = 1;
            }
            menu.SetActive(true);
            return scene;
        }

        /// <summary>
        /// The object is parented before its active state is set. Whether scripts added afterwards
        /// wake at once depends on active and on the parent's state.
        /// </summary>
        static GameObject Make(string name, GameObject parent, bool active)
        {
            GameObject made = new GameObject(name);
            made.transform.SetParent(parent.transform);
            made.SetActive(active);
            return made;
        }

        /// <summary>
        /// The frame's number, the local player, each remote player's model, the menu, the cursor,
        /// the screen and the volumes.
        /// </summary>
        public string State(int frame)
        {
            // This finds a LocalPlayer only on the client object or its descendants; otherwise the
            // line shows "none".
            LocalPlayer local = ClientObject.GetComponentInChildren<LocalPlayer>();
            string line = "frame " + frame + " | local " + (local == null ? "none" : Pose(local.transform));
            foreach (var remote in GameWorld.localNetworkPlayersContainerDictionary)
            {
                // Each key is a remote player's ID. The pose printed is that of the model child,
                // not of the root object.
                line += " | remote " + remote.Key + " " + Pose(remote.Value.GetComponentInChildren<GlobalPlayerModel>().transform);
            }
            GameObject[] pages = { Menu.menuSelectionPage_Object, Menu.optionMenu_Object, Menu.guideMenu_Object, Menu.contactSupportMenu_Object, Menu.controlsMenu_Object, Menu.uiEditorMenu_Object };
            // Pages are tested by activeSelf, so a page shows as open only while GameMenu itself
            // is active; otherwise the line reads "menu closed".
            line += " | menu " + (Menu.GameMenu_Object.activeSelf ? "open: " + string.Join(", ", pages.Where(page => page.activeSelf).Select(page => page.name)) : "closed");
            line += $" | cursor {Cursor.lockState} | screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")}";
            // F2 prints two decimals, e.g. "volume 1.00 music 1.00".
            return line + $" | volume {AudioListener.volume:F2} music {Menu.musicAudioSource.volume:F2}";
        }

        static string Pose(Transform transform)
        {
            // For example, the spawn point gives "(2.00, 0.00, 3.00) yaw 90.0".
            return $"{transform.position} yaw {transform.eulerAngles.y:F1}";
        }
    }
}
