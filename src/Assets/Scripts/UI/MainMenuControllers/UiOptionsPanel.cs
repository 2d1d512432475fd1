using UnityEngine;

namespace Assets.Scripts.UI.MainMenuControllers
{
    /// <summary>
    /// The options: a slider for each setting that the game reads at the next load, kept in PlayerPrefs as a value from 0 to 1.
    /// </summary>
    public class UiOptionsPanel : UiMenuPanel
    {
        public UIGrid SlidersGrid;
        public GameObject BackButton;

        // The PlayerPrefs key, the slider's title and the value that the game has while nothing is stored.
        private static readonly string[] Keys = { "DrawDistance", "SoundVolume", "ControlSensivity" };
        private static readonly string[] Titles = { "draw_distance", "sound_volume", "control_sensivity" };
        private static readonly float[] Defaults = { 1f, 1f, 0f };

        void Start()
        {
            UIEventListener.Get(BackButton).onClick = ShowMainMenu;
            var prefab = Resources.Load<GameObject>(SettingsScrollBarPrefabPath);
            for (int i = 0; i < Keys.Length; i++)
            {
                string key = Keys[i];
                var slider = NGUITools.AddChild(SlidersGrid.gameObject, prefab).GetComponent<UiMenuSlider>();
                slider.Title.text = Localization.Get(Titles[i]);
                slider.ScrollBar.value = PlayerPrefs.GetFloat(key, Defaults[i]);
                EventDelegate.Add(slider.ScrollBar.onChange, () =>
                {
                    PlayerPrefs.SetFloat(key, slider.ScrollBar.value);
                    PlayerPrefs.Save();
                });
            }
            SlidersGrid.Reposition();
        }
    }
}
