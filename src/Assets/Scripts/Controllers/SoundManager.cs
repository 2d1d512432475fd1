/*
 * Maps short sound names to Resources paths and plays the loaded AudioClips through an
 * AudioSource. Start fills the name-to-path table, loads every clip into the name-to-clip cache
 * and only then marks the manager initialized. PlaySound ignores any call made before that point.
 * Callers pass a name and may pass their own AudioSource; without one, the shared
 * PlayerSoundSource plays the clip and its volume is set from the volume argument.
 */
namespace Assets.Scripts.Controllers
{
    using System.Collections.Generic;

    using UnityEngine;

    public class SoundManager : MonoBehaviour
    {
        #region Public Fields

        /// <summary>
        /// Default output for PlaySound when no source is passed. Its volume is overwritten on each
        /// such call and stays at the last value used.
        /// </summary>
        public AudioSource PlayerSoundSource;

        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Set at the end of Start. Until then PlaySound returns without playing anything, so calls
        /// made before this Start has run are lost.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Sound key mapped to a path relative to a Resources folder, with no file extension. Keys
        /// and file names do not always match; for example, colt_reload loads colt_reload_2.
        /// </summary>
        private Dictionary<string, string> _soundPaths = new Dictionary<string, string>();

        /// <summary>
        /// Cache of loaded clips by key. Resources.Load returns null for a path it cannot find, and
        /// that null is stored like any other clip.
        /// </summary>
        private Dictionary<string, AudioClip> _sounds = new Dictionary<string, AudioClip>();

        #endregion Private Fields

        #region Unity lifecycle

        private void Start()
        {
            this._soundPaths["ground_step_0"] = @"Sounds/Player/Footsteps/dirt_footsteps_1";
            this._soundPaths["ground_step_1"] = @"Sounds/Player/Footsteps/dirt_footsteps_2";
            this._soundPaths["swimming"] = @"Sounds/Player/Footsteps/swimming";
            this._soundPaths["breathing_underwater"] = @"Sounds/Player/Footsteps/breathing_underwater";
            this._soundPaths["bullet_hit_wood"] = @"Sounds/BulletHits/bullet_hit_wood";
            this._soundPaths["bullet_hit_body"] = @"Sounds/BulletHits/body";
            this._soundPaths["bullet_hit_concrete"] = @"Sounds/BulletHits/wood_hit";
            this._soundPaths["cut_bush"] = @"Sounds/BulletHits/cut_bush";
            this._soundPaths["bullet_hit_metal"] = @"Sounds/BulletHits/metal";
            this._soundPaths["bullet_hit_dirt"] = @"Sounds/BulletHits/bullet_hit_dirt";
            this._soundPaths["bear_attack"] = @"Sounds/Animals/bear_attack";
            this._soundPaths["bear_dead"] = @"Sounds/Animals/bear_dead";
            this._soundPaths["boar_attack"] = @"Sounds/Animals/boar_attack";
            this._soundPaths["boar_dead"] = @"Sounds/Animals/boar_dead";
            this._soundPaths["player_hurt"] = @"Sounds/Player/player_hurt";
            this._soundPaths["player_dead"] = @"Sounds/Player/player_dead";
            this._soundPaths["player_drink"] = @"Sounds/Player/player_drink";
            this._soundPaths["player_eat"] = @"Sounds/Player/player_eat";
            this._soundPaths["player_oh_yeah"] = @"Sounds/Player/player_oh_yeah";
            this._soundPaths["player_yes"] = @"Sounds/Player/player_yes";
            this._soundPaths["player_ha_ha"] = @"Sounds/Player/player_ha_ha";
            this._soundPaths["head_hit"] = @"Sounds/Player/head_hit";
            this._soundPaths["write_diary"] = @"Sounds/Player/write_diary";
            this._soundPaths["open_book"] = @"Sounds/Player/open_book";
            this._soundPaths["close_book"] = @"Sounds/Player/close_book";
            this._soundPaths["bowstring"] = @"Sounds/Player/bowstring";
            this._soundPaths["arrow"] = @"Sounds/Player/arrow";
            this._soundPaths["fire"] = @"Sounds/fire";
            this._soundPaths["break_weapon"] = @"Sounds/Player/break_weapon";
            this._soundPaths["colt_shoot"] = @"Sounds/Player/colt_shoot";
            this._soundPaths["colt_reload"] = @"Sounds/Player/colt_reload_2";
            this._soundPaths["colt_dry"] = @"Sounds/Player/colt_dry";
            this._soundPaths["carbine_shoot"] = @"Sounds/Player/carbine_shoot";
            this._soundPaths["carbine_reload"] = @"Sounds/Player/carbine_reload";
            this._soundPaths["start_grenade"] = @"Sounds/Player/start_grenade";
            this._soundPaths["grenade_explosion"] = @"Sounds/Player/grenade_explosion";
            this._soundPaths["tree_fall"] = @"Sounds/Player/tree_fall";
            this._soundPaths["rock_impact"] = @"Sounds/Player/rock_impact";
            this._soundPaths["thunder"] = @"Sounds/Player/Thunder01";
            this._soundPaths["mp44_fire_many"] = @"Sounds/Player/mp44_fire_many";
            this._soundPaths["mp44_fire_one"] = @"Sounds/Player/mp44_fire_one";
            this._soundPaths["mp44_fire_two"] = @"Sounds/Player/mp44_fire_two";
            this._soundPaths["zombie_attack"] = @"Sounds/Zombies/zombie_attack";
            this._soundPaths["zombie_dead"] = @"Sounds/Zombies/zombie_dead";
            this._soundPaths["zombie_idle"] = @"Sounds/Zombies/zombie_idle";
            this._soundPaths["zombie_eat"] = @"Sounds/Zombies/zombie_eat";
            this._soundPaths["wolf_attack"] = @"Sounds/Animals/wolf_attack";
            this._soundPaths["wolf_die"] = @"Sounds/Animals/wolf_die";
            this._soundPaths["wolf_howling"] = @"Sounds/Animals/wolf_howling";
            this._soundPaths["pig"] = @"Sounds/Animals/pig";
            this._soundPaths["open_chest"] = @"Sounds/UI/open_chest";
            this._soundPaths["slot_effect"] = @"Sounds/SlotMachine/slot_effect";
            this._soundPaths["slot_machine_start"] = @"Sounds/SlotMachine/slot_machine_start";
            this._soundPaths["slot_machine_win"] = @"Sounds/SlotMachine/slot_machine_win";

            // Loads every listed clip at startup, so later PlaySound calls for these keys are
            // served from the cache.
            foreach (var sound in this._soundPaths)
            {
                this._sounds[sound.Key] = Resources.Load<AudioClip>(sound.Value);
            }

            this._isInitialized = true;
        }

        #endregion Unity lifecycle

        #region Public methods

        /// <summary>
        /// A null or empty name returns silently, as does any call before Start has run. The volume
        /// argument applies only when the default source is used; a caller's own source keeps its
        /// own volume. A name missing from the cache is loaded from _soundPaths and cached. A name
        /// in neither dictionary makes the _soundPaths indexer throw KeyNotFoundException.
        /// </summary>
        public void PlaySound(string soundName, AudioSource audioSource = null, float volume = 1)
        {
            if (!this._isInitialized || string.IsNullOrEmpty(soundName))
            {
                return;
            }

            if (audioSource == null)
            {
                // Requires PlayerSoundSource to be assigned in the inspector.
                audioSource = this.PlayerSoundSource;
                audioSource.volume = volume;
            }

            if (this._sounds.ContainsKey(soundName))
            {
                audioSource.PlayOneShot(this._sounds[soundName]);
            }
            else
            {
                // Lazy path for keys not already in the cache; the clip is cached so the next call
                // skips the load.
                this._sounds[soundName] = Resources.Load<AudioClip>(this._soundPaths[soundName]);
                audioSource.PlayOneShot(this._sounds[soundName]);
            }
        }

        #endregion Public methods
    }
}
