using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SyreVik.Framework
{
    /// <summary>
    /// Plays the sounds and the music, with clips loaded from Resources/Sound by name. A sound on
    /// a numbered channel replaces the one playing there; other sounds overlap.
    /// </summary>
    public class AudioPlayer : GameFramework
    {
        // Seconds that FadeOutMusic takes.
        private const float FADE_OUT_TIME = 1.0f;

        // Clips loaded so far, by name.
        private Dictionary<string, AudioClip> mClips = new Dictionary<string, AudioClip>();
        // One source per channel.
        private Dictionary<int, AudioSource> mChannels = new Dictionary<int, AudioSource>();
        // Source of the sounds played without a channel.
        private AudioSource mSoundSource;
        // Source of the music.
        private AudioSource mMusicSource;
        // The running fade, stopped when the music is changed.
        private Coroutine mFade;

        /// <summary>
        /// Name of the music playing, null when none.
        /// </summary>
        public string PlayingMusicClipName
        {
            get;
            private set;
        }

        /// <summary>
        /// Plays the sound over whatever is playing.
        /// </summary>
        public void PlayAudio(string inName)
        {
            AudioClip clip = GetClip(inName);
            if (clip == null)
            {
                return;
            }
            if (mSoundSource == null)
            {
                mSoundSource = gameObject.AddComponent<AudioSource>();
            }
            mSoundSource.PlayOneShot(clip);
        }

        /// <summary>
        /// Plays the sound on the channel, stopping the one playing there.
        /// </summary>
        public void PlayAudio(int inChannel, string inName)
        {
            AudioClip clip = GetClip(inName);
            if (clip == null)
            {
                return;
            }
            AudioSource source;
            if (!mChannels.TryGetValue(inChannel, out source))
            {
                source = gameObject.AddComponent<AudioSource>();
                mChannels.Add(inChannel, source);
            }
            source.Stop();
            source.clip = clip;
            source.Play();
        }

        /// <summary>
        /// Plays the music at full volume; music of the same name already playing goes on.
        /// </summary>
        public void PlayMusic(string inName, bool inLoop)
        {
            StopFade();
            if (mMusicSource == null)
            {
                mMusicSource = gameObject.AddComponent<AudioSource>();
            }
            mMusicSource.volume = 1.0f;
            if (PlayingMusicClipName == inName)
            {
                return;
            }
            AudioClip clip = GetClip(inName);
            if (clip == null)
            {
                return;
            }
            mMusicSource.Stop();
            mMusicSource.clip = clip;
            mMusicSource.loop = inLoop;
            mMusicSource.Play();
            PlayingMusicClipName = inName;
        }

        /// <summary>
        /// Stops the music.
        /// </summary>
        public void StopMusic()
        {
            StopFade();
            if (mMusicSource != null)
            {
                mMusicSource.Stop();
            }
            PlayingMusicClipName = null;
        }

        /// <summary>
        /// Lowers the music to silence over FADE_OUT_TIME, then stops it.
        /// </summary>
        public void FadeOutMusic()
        {
            if (PlayingMusicClipName == null)
            {
                return;
            }
            StopFade();
            mFade = StartCoroutine(FadeOut());
        }

        /// <summary>
        /// Sets the volume of the music playing.
        /// </summary>
        public void SetMusicVolume(float inVolume)
        {
            if (mMusicSource != null)
            {
                mMusicSource.volume = inVolume;
            }
        }

        /// <summary>
        /// Lowers the music's volume to nothing over FADE_OUT_TIME, then stops the music.
        /// </summary>
        private IEnumerator FadeOut()
        {
            float startVolume = mMusicSource.volume;
            for (float time = 0.0f; time < FADE_OUT_TIME; time += Time.deltaTime)
            {
                mMusicSource.volume = startVolume * (1.0f - time / FADE_OUT_TIME);
                yield return null;
            }
            mFade = null;
            StopMusic();
        }

        /// <summary>
        /// Stops the running fade, if any, leaving the volume where it is.
        /// </summary>
        private void StopFade()
        {
            if (mFade != null)
            {
                StopCoroutine(mFade);
                mFade = null;
            }
        }

        /// <summary>
        /// The clip Resources/Sound/inName, loaded once; null, with a warning, when there is none.
        /// </summary>
        private AudioClip GetClip(string inName)
        {
            AudioClip clip;
            if (!mClips.TryGetValue(inName, out clip))
            {
                clip = Resources.Load("Sound/" + inName) as AudioClip;
                if (clip == null)
                {
                    Debug.LogWarning("Sound not found: " + inName);
                    return null;
                }
                mClips.Add(inName, clip);
            }
            return clip;
        }
    }
}
