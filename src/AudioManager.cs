using UnityEngine;

/// <summary>
/// Persistent holder of the sound effect clips and the single looping music source. The first copy
/// to wake owns them, and later copies destroy themselves.
/// </summary>
public class AudioManager : MonoBehaviour
{

    #region SINGLETON
    private static AudioManager _instance;

    public static AudioManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<AudioManager>();

                //Tell unity not to destroy this object when loading a new scene!
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    public void Awake()
    {
        //Check if instance already exists
        if (_instance == null)
        {
            //if not, set instance to this
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            // Slots are read as _sfxClips[(int)eSfx]. The shoot, ui click/pop-up and hit pairs
            // share a clip; robotScream holds EnemyDestroy2 and robotScreamBig EnemyDestroy1.
            _sfxClips = new AudioClip[18];
            _sfxClips[(int)eSfx.shootSoft] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Shoot");
            _sfxClips[(int)eSfx.shootHard] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Shoot");
            _sfxClips[(int)eSfx.uiClick] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Accept");
            _sfxClips[(int)eSfx.uiPopUp] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Accept");
            _sfxClips[(int)eSfx.hitElectric] = Resources.Load<AudioClip>("Sound/Sfx/sfx_PlayerDamage");
            _sfxClips[(int)eSfx.hitGround] = Resources.Load<AudioClip>("Sound/Sfx/sfx_PlayerDamage");
            _sfxClips[(int)eSfx.robotScreamBig] = Resources.Load<AudioClip>("Sound/Sfx/sfx_EnemyDestroy1");
            _sfxClips[(int)eSfx.robotScream] = Resources.Load<AudioClip>("Sound/Sfx/sfx_EnemyDestroy2");
            _sfxClips[(int)eSfx.jetPack] = Resources.Load<AudioClip>("Sound/Sfx/sfx_JetPack1");
            _sfxClips[(int)eSfx.uiCancel] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Cancel");
            _sfxClips[(int)eSfx.uiMoney] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Money");
            _sfxClips[(int)eSfx.uiAlertMission] = Resources.Load<AudioClip>("Sound/Sfx/sfx_AlertAchievement");
            _sfxClips[(int)eSfx.uiAlertSpeed] = Resources.Load<AudioClip>("Sound/Sfx/sfx_AlertSpeedUp2");
            _sfxClips[(int)eSfx.uiCompleted] = Resources.Load<AudioClip>("Sound/Sfx/sfx_CompleteMission");
            _sfxClips[(int)eSfx.uiNewMission] = Resources.Load<AudioClip>("Sound/Sfx/sfx_NewMission");
            _sfxClips[(int)eSfx.cube] = Resources.Load<AudioClip>("Sound/Sfx/sfx_cube");
            _sfxClips[(int)eSfx.uiEquip] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Equip");
            _sfxClips[(int)eSfx.uiBuy] = Resources.Load<AudioClip>("Sound/Sfx/sfx_Buy");

            _musicClips = new string[(int)eMusic.MAX];
            _musicClips[(int)eMusic.mainMenu] = "Sound/Music/TrackA";
            _musicClips[(int)eMusic.gamePlay] = "Sound/Music/TrackB";
            // The music source is parented under this persistent object so it survives scene loads
            // with it.
            music = new GameObject("Music");
            musicSource = music.AddComponent<AudioSource>();

            music.transform.parent = this.transform;
            music.transform.localPosition = Vector3.zero;
            Init();
        }
        //If instance already exists and it's not this:
        else if (_instance != this)
        {
            //Then destroy this. This enforces our singleton pattern,
            //    meaning there can only ever be one instance of an 
            //    AudioManager
            // Each scene's copy first moves the kept manager to that scene's camera.
            _instance.Init();
            Destroy(gameObject);
        }
    }
    #endregion

    private AudioClip[] _sfxClips;
    private string[] _musicClips;
    private GameObject music;
    private AudioSource musicSource;
    public eMusic actualMusic;

    /// <summary>
    /// Camera.main must exist. The music child sits at local zero, so it follows this move.
    /// </summary>
    public void Init()
    {
        transform.position = Camera.main.transform.position;
    }

    public void PlaySfx(eSfx esfx)
    {
        // The object is named after its clip and destroyed after the clip's length. PlayOnlyOneSfx
        // searches for that name.
        GameObject go = new GameObject("SFX: " + _sfxClips[(int)esfx].name);
        go.transform.position = Camera.main.transform.position;
        go.transform.parent = Camera.main.transform;

        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = _sfxClips[(int)esfx];
        source.volume = GameControl._instance.gameFxMute;
        source.Play();
        Destroy(go, _sfxClips[(int)esfx].length);
    }

    /// <summary>
    /// Skips playback while any object with the same clip name is active, including one made by
    /// PlaySfx. Slots sharing a clip block each other: a playing shootSoft suppresses shootHard.
    /// </summary>
    public void PlayOnlyOneSfx(eSfx esfx)
    {
        GameObject go1 = GameObject.Find("SFX: " + _sfxClips[(int)esfx].name);

        if (!go1)
        {
            GameObject go = new GameObject("SFX: " + _sfxClips[(int)esfx].name);
            go.transform.position = Camera.main.transform.position;
            go.transform.parent = Camera.main.transform;

            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = _sfxClips[(int)esfx];
            source.volume = GameControl._instance.gameFxMute;
            source.Play();
            Destroy(go, _sfxClips[(int)esfx].length);
        }
    }

    /// <summary>
    /// Utilizar solo para musicas en bucle, ya que nunca se destruye.
    /// </summary>
    public void PlayMusic(eMusic emusic)
    {
        // Requests are ignored while a track plays, so call StopAll before switching. actualMusic
        // changes only when a track starts.
        if (!musicSource.isPlaying)
        {
            actualMusic = emusic;
            musicSource.clip = Resources.Load<AudioClip>(_musicClips[(int)emusic]);
            musicSource.loop = true;
            musicSource.volume = GameControl._instance.gameMusicMute;
            musicSource.Play();
        }
    }

    public void ChangeVolumeMusic()
    {
        // A stopped source keeps its old volume, and PlayMusic applies the current setting on the
        // next start.
        if (musicSource.isPlaying)
        {
            musicSource.volume = GameControl._instance.gameMusicMute;
        }
    }

    public void StopAll()
    {
        musicSource.Stop();
    }

    public bool isPlayingMusic(eMusic emusic)
    {
        if (musicSource.isPlaying && actualMusic == emusic)
            return true;
        else
            return false;
    }
}
