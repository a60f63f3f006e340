/*
 * Runs the pause menu and its settings. OnEnable hides the menu root and marks the cursor to be
 * locked, and Start locks and hides the cursor. Escape in Update shows the menu and frees the
 * cursor, and Exit_PauseMenu reverses both. The other public methods switch which sub-page
 * GameObject is active, apply a 16:9 windowed resolution chosen by index, toggle full screen, and
 * set master and music volume.
 */
using UnityEngine;
using UnityEngine.UI;

namespace _CalnoNex_NeverRage
{
    public class MenuBrain : MonoBehaviour
    {

        public Slider[] volumeSliders;
        public Toggle[] resolutionToggles;
        public int[] ScreenWidth;

        private int activeScreenResIndex;
        private bool lockMouseCursor;

        public GameObject GameMenu_Object;
        public GameObject menuSelectionPage_Object;
        public GameObject optionMenu_Object;
        public GameObject guideMenu_Object;
        public GameObject contactSupportMenu_Object;
        public GameObject controlsMenu_Object;
        public GameObject uiEditorMenu_Object;

        public AudioSource musicAudioSource;

        private float aspectRatio;

        private void OnEnable()
        {
            lockMouseCursor = true;

            // If any of these three objects is unassigned, it logs and returns before hiding the
            // menu. lockMouseCursor is already true, so Start still locks the cursor.
            if (GameMenu_Object == null || optionMenu_Object  == null || menuSelectionPage_Object == null) {
                print("A GameMenuContainer is Missing-Drag and Drop it On The Game Menu Object in the Inspector");
                return;
            }

            GameMenu_Object.SetActive(false);
        }

        private void Start()
        {
            if (lockMouseCursor) {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }

        private void Update()
        {
            // Escape only opens the menu. The lockMouseCursor check makes the cursor unlock once,
            // not on every press.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GameMenu_Object.SetActive(true);

                if (lockMouseCursor) {
                    lockMouseCursor = false;
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                }

            }
        }

        public void  Quit_Application() {
            Application.Quit();
        }

        public void Settings_Menu()
        {
            menuSelectionPage_Object.SetActive(false);
            optionMenu_Object.SetActive(true);
        }

        /// <summary>
        /// Returns to the selection page and hides every sub-page. No other method hides the
        /// sub-pages again.
        /// </summary>
        public void GameGuides_Menu()
        {
            menuSelectionPage_Object.SetActive(true);
            optionMenu_Object.SetActive(false);
            guideMenu_Object.SetActive(false);
            contactSupportMenu_Object.SetActive(false);
            controlsMenu_Object.SetActive(false);
            uiEditorMenu_Object.SetActive(false);
        }

        public void Guide_Menu()
        {
            // Each page method like this one only hides the selection page and shows its own
            // sub-page.
            menuSelectionPage_Object.SetActive(false);
            guideMenu_Object.SetActive(true);
        }

        public void ContactSupport()
        {
            menuSelectionPage_Object.SetActive(false);
            contactSupportMenu_Object.SetActive(true);
        }

        public void Controls_Menu()
        {
            menuSelectionPage_Object.SetActive(false);
            controlsMenu_Object.SetActive(true);
        }

        public void  UiEditor_Menu() {
            menuSelectionPage_Object.SetActive(false);
            uiEditorMenu_Object.SetActive(true);
        }

        public void  Exit_PauseMenu() {
            // Closing the menu sets lockMouseCursor back to true, so the next Escape frees the
            // cursor again.
            GameMenu_Object.SetActive(false);
            lockMouseCursor = true;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        public void SetScreenResolution(int i) {
            // i must be a valid index into both resolutionToggles and ScreenWidth. Nothing happens
            // unless the toggle at i is on.
            if (resolutionToggles[i].isOn)
            {
                activeScreenResIndex = i;
                aspectRatio = 1.7777778f;
                // The height comes from the width at 16:9, truncated: 1920 gives 1080 and 1366
                // gives 768.
                Screen.SetResolution(ScreenWidth[i], (int)(ScreenWidth[i] / aspectRatio), false);
            }
        }

        public void SetFullscreen(bool isFullscreen)
        {
            for (int i = 0; i < resolutionToggles.Length; i++)
            {
                // Resolution toggles are greyed out in full screen.
                resolutionToggles[i].interactable = !isFullscreen;
            }

            if (isFullscreen)
            {
                Resolution[] allResolutions = Screen.resolutions;
                // Takes the last entry of Screen.resolutions as the full-screen size.
                Resolution maxResolution = allResolutions[allResolutions.Length - 1];
                Screen.SetResolution(maxResolution.width, maxResolution.height, true);
            }
            else
            {
                // Re-applies the stored index, which defaults to 0. It only takes effect if that
                // toggle is still on.
                SetScreenResolution(activeScreenResIndex);
            }
        }

        public void SetMasterVolume(float value) {
            // AudioListener.volume scales all audio, from 0 (silent) to 1 (full).
            AudioListener.volume = value;
        }

        public void SetMusicVolume(float value)
        {
            musicAudioSource.volume = value;
        }

    }

}
