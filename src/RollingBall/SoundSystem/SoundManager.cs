/*
 * Plays looping music and one-shot UI sounds loaded from Resources by name. Each public method
 * first calls CreateSources. On first use it makes one object, kept across scene loads, with two
 * audio sources: one for music and one for UI. Callers therefore need no setup, and a volume set
 * before PlayMusic still applies.
 */
using UnityEngine;

namespace RollingBall.SoundSystem
{
    public static class SoundManager
    {
        private static AudioSource musicSource;
        private static AudioSource uiSource;

        public static void PlayMusic(string name)
        {
            CreateSources();
            musicSource.clip = Resources.Load<AudioClip>(name);
            musicSource.loop = true;
            musicSource.Play();
        }

        public static void SetMusicVolume(float volume)
        {
            CreateSources();
            musicSource.volume = volume;
        }

        public static void PlaySoundUI(string name)
        {
            CreateSources();
            uiSource.PlayOneShot(Resources.Load<AudioClip>(name));
        }

        private static void CreateSources()
        {
            if (musicSource == null)
            {
                GameObject sounds = new GameObject("SoundManager");
                Object.DontDestroyOnLoad(sounds);
                musicSource = sounds.AddComponent<AudioSource>();
                uiSource = sounds.AddComponent<AudioSource>();
            }
        }
    }
}
