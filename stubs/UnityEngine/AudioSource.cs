// Stand-in for Unity's AudioSource: no sound is output; Play and PlayOneShot report the clip's
// name through EngineHost.SoundPlayed. A looping clip plays until Stop; any other ends with the
// frame it started in.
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
        private bool mPlaying;
        private int mPlayFrame;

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

        public bool isPlaying
        {
            get { return mPlaying && (mLoop || mPlayFrame == Time.frameCount); }
        }

        public void Play()
        {
            if (mClip == null)
            {
                return;
            }
            mPlaying = true;
            mPlayFrame = Time.frameCount;
            EngineHost.RaiseSoundPlayed(mClip.name);
        }

        public void Stop()
        {
            mPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                EngineHost.RaiseSoundPlayed(clip.name);
            }
        }
    }
}
