/*
 * Exercises the pause menu that the game scene builds: Escape toggles it, the page buttons switch
 * pages, and toggles, fullscreen and sliders set the display and volume. The constructor resets
 * the engine, builds the scene and runs one frame before any check, so each test starts from the
 * menu's state after its first frame.
 */
using System;
using _CalnoNex_NeverRage.Example;
using UnityEngine;
using Xunit;

namespace _CalnoNex_NeverRage.Tests
{
    /// <summary>Through the menu as the example's scene builds it.</summary>
    public class MenuTests
    {
        readonly MenuBrain menu;

        public MenuTests()
        {
            Engine.Reset();
            menu = GameScene.Build("Tester").Menu;
            // One frame runs first, so the closed menu has already locked and hidden the cursor
            // before the first assertion.
            Frames.Hold(1);
        }

        [Fact]
        public void PauseMenuOpensClosesAndSwitchesPages()
        {
            Assert.False(menu.GameMenu_Object.activeSelf);
            Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
            // Escape held for one frame opens the menu, which frees and shows the cursor.
            // Exit_PauseMenu restores both.
            Frames.Hold(1, KeyCode.Escape);
            Assert.True(menu.GameMenu_Object.activeSelf);
            Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));

            // Settings and Controls each hide the selection page and show their own page.
            // GameGuides shows the selection page again and hides the page that was open.
            menu.Settings_Menu();
            Assert.Equal((false, true), (menu.menuSelectionPage_Object.activeSelf, menu.optionMenu_Object.activeSelf));
            menu.GameGuides_Menu();
            Assert.Equal((true, false), (menu.menuSelectionPage_Object.activeSelf, menu.optionMenu_Object.activeSelf));
            menu.Controls_Menu();
            Assert.Equal((false, true), (menu.menuSelectionPage_Object.activeSelf, menu.controlsMenu_Object.activeSelf));
            menu.GameGuides_Menu();
            Assert.Equal((true, false), (menu.menuSelectionPage_Object.activeSelf, menu.controlsMenu_Object.activeSelf));

            menu.Exit_PauseMenu();
            Assert.False(menu.GameMenu_Object.activeSelf);
            Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));

            // Quitting is observed through Application.quitting. The handler is removed before the
            // assertion, so it does not reach later tests.
            bool quit = false;
            Action quitting = () => quit = true;
            Application.quitting += quitting;
            menu.Quit_Application();
            Application.quitting -= quitting;
            Assert.True(quit);
        }

        [Fact]
        public void DisplayFollowsTheToggleThatIsOnAndFullscreen()
        {
            // Index 2 with its toggle on gives 1920x1080 windowed. Calling index 1 while its
            // toggle is off leaves that unchanged.
            menu.resolutionToggles[2].isOn = true;
            menu.SetScreenResolution(2);
            Assert.Equal((1920, 1080, false), (Screen.width, Screen.height, Screen.fullScreen));
            menu.resolutionToggles[1].isOn = false;
            menu.SetScreenResolution(1);
            Assert.Equal((1920, 1080, false), (Screen.width, Screen.height, Screen.fullScreen));

            menu.resolutionToggles[2].isOn = false;
            menu.resolutionToggles[1].isOn = true;
            menu.SetScreenResolution(1);
            // Fullscreen keeps 1920x1080 even with toggle 1 selected and makes every toggle
            // non-interactable. Leaving fullscreen applies 1600x900 and makes them interactable
            // again.
            menu.SetFullscreen(true);
            Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.DoesNotContain(menu.resolutionToggles, toggle => toggle.interactable);
            menu.SetFullscreen(false);
            Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.All(menu.resolutionToggles, toggle => Assert.True(toggle.interactable));
        }

        [Fact]
        public void VolumeSlidersSetMasterAndMusicVolume()
        {
            menu.volumeSliders[0].value = 0.25f;
            // The slider values are passed straight through: 0.25 becomes the listener's volume
            // and 0.5 the music source's volume.
            menu.SetMasterVolume(menu.volumeSliders[0].value);
            menu.volumeSliders[1].value = 0.5f;
            menu.SetMusicVolume(menu.volumeSliders[1].value);

            Assert.Equal(0.25f, AudioListener.volume);
            Assert.Equal(0.5f, menu.musicAudioSource.volume);
        }
    }
}
