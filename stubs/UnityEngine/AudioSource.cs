// Stand-in for Unity's AudioSource: no sound is output; Play and PlayOneShot report the clip's
// name through EngineHost.SoundPlayed.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip mClip;
        [SerializeField]
        private bool mLoop;
        [SerializeField]
        private float mVolume = 1f;

        public AudioClip clip
        {
            get { return mClip; }
            set { mClip = value; }
        }

        public bool loop
        {
            get { return mLoop; }
            set { mLoop = value; }
        }

        public float volume
        {
            get { return mVolume; }
            set { mVolume = value; }
        }

        public void Play()
        {
            PlayOneShot(mClip);
        }

        public void Stop()
        {
            // Nothing is output, so nothing goes on playing.
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                EngineHost.RaiseSoundPlayed(clip.name);
            }
        }
    }
}
