using UnityEngine;

/// <summary>
/// Makes its own object on the first read of Instance and keeps it across scene loads. Music loops on
/// one AudioSource; effects play one shot on the other.
/// </summary>
public class CSoundManager : MonoBehaviour
{
    private static CSoundManager _Instance;

    public CSoundPlayer SFXPlayer;
    public CSoundPlayer MusicPlayer;

    public static CSoundManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new GameObject("CSoundManager").AddComponent<CSoundManager>();
                DontDestroyOnLoad(_Instance.gameObject);
            }
            return _Instance;
        }
    }

    void Awake()
    {
        SFXPlayer = new CSoundPlayer(gameObject.AddComponent<AudioSource>(), false);
        MusicPlayer = new CSoundPlayer(gameObject.AddComponent<AudioSource>(), true);
    }

    public class CSoundPlayer
    {
        private AudioSource mSource;
        private bool mbMusic;

        public CSoundPlayer(AudioSource source, bool bMusic)
        {
            mSource = source;
            mbMusic = bMusic;
        }

        /// <summary>
        /// A muted source plays nothing.
        /// </summary>
        public bool Mute
        {
            get { return mSource.mute; }
            set { mSource.mute = value; }
        }

        public float Volume
        {
            get { return mSource.volume; }
            set { mSource.volume = value; }
        }

        public void Play(string clip, float volume = 1f)
        {
            if (mbMusic)
            {
                mSource.clip = Resources.Load<AudioClip>(clip);
                mSource.loop = true;
                mSource.Play();
            }
            else
                mSource.PlayOneShot(Resources.Load<AudioClip>(clip), volume);
        }
    }
}
