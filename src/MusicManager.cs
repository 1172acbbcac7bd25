using UnityEngine;

public class MusicManager:UnitySingleton<MusicManager>
{
    public int		music_muted = 0;							
    public int		sound_muted = 0;							
    public int		vibrate_mute = 0;
    const int 		MAX_SOUNDS = 8;
    private AudioSource[] sounds = new AudioSource[MAX_SOUNDS];		
    private AudioSource music = null;
    private int      now_soundid = 0;
    public int      MergeSoundId;      //玩家合成播放背景音乐唯一合成音乐 不占音频频道

    private int     playBgid;
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;   
        init();
    }
    // Use this for initialization
    void Start ()
    {
    }
    
    public	void	init()
    {
        music_muted = PlayerPrefs.GetInt ("music_muted", 0);
        sound_muted = PlayerPrefs.GetInt ("sound_muted", 0);
        vibrate_mute = PlayerPrefs.GetInt("Vibrate_muted", 0);
        music = gameObject.AddComponent<AudioSource>();		
        Debug.LogError("mu:" + (music_muted == 1).ToString());
        music.mute = music_muted == 1;	
        for(int i = 0; i < MAX_SOUNDS; ++i)					
        {
            sounds[i] = gameObject.AddComponent<AudioSource>();
            sounds[i].mute = sound_muted == 1;
        }
        AudioListener al = Camera.main.GetComponent<AudioListener>();
        al.enabled = !(sound_muted == 1 && music_muted == 1);
    }
    public void PlayStopMusic()
    {
        if (music.clip != null)
        {
            music.Play();
        }
    }

    public void StopPlayMusic()
    {
        music.Stop();
    }
    //	背景音乐(可循环)
    public	void 	play_music(string url,bool loop=true)
    {
        var clip = Resources.Load<AudioClip>(url);
        music.clip = clip;
        music.loop = loop;
        music.Play();
    }
    //	音效(单次播放)
    public	int 	play_sound(string url,bool loop = false,float Volum=1.0f)
    {
        int rid = now_soundid;
        var clip = Resources.Load<AudioClip>(url);
        sounds[now_soundid].clip = clip;
        sounds[now_soundid].loop = loop;
        sounds[now_soundid].Play();
        sounds[now_soundid].volume = Volum;
        now_soundid ++;
        now_soundid = now_soundid >= sounds.Length ? 0 : now_soundid;
        return rid;
    }
    //	停止音效
    public	void 	stop_sound(int soundid)
    {
        if(soundid < 0 || soundid >= sounds.Length)
            return;
        sounds[soundid].Stop();
        sounds[soundid].clip = null;
    }
    //	停止背景音乐
    public	void 	stop_music()
    {
        music.Stop();
        music.clip = null;
    }
    //	停止所有音效
    public	void 	stop_all_sounds()
    {
        for(int i = 0; i < sounds.Length; ++i)
        {
            sounds[i].Stop();
            sounds[i].clip = null;
        }
    }
    //	设置音乐静音
    public	void 	set_music_mute(bool mute)
    {
        
        Debug.LogError("mute:" + mute.ToString());
        Debug.LogError("this.music_muted:" + music_muted);
        if(mute == (music_muted == 1))
            return;
        music_muted = mute ? 1 : 0;

        music.mute = mute;
        AudioListener al = Camera.main.GetComponent<AudioListener>();
        al.enabled = !(mute && sound_muted == 1);
        //记录
        PlayerPrefs.SetInt ("music_muted", music_muted);
    }


    //	设置音效静音
    public	void 	set_sound_mute(bool mute)
    {
        if(mute == (sound_muted == 1))
            return;
        sound_muted = mute ? 1 : 0;
        for(int i = 0; i < MAX_SOUNDS; ++i)
            sounds[i].mute = mute;
        Camera.main.GetComponent<AudioListener>().enabled = !(mute && music_muted == 1);
        PlayerPrefs.SetInt ("sound_muted", sound_muted);
    }

    public bool musicMuted
    {
        get { return music_muted == 1; }
    }
    public bool soundMuted
    {
        get { return sound_muted == 1; }
    }

    //播放背景音乐
    public void playBg1()
    {
        if (playBgid == 1)
        {
            return;
        }
        playBgid = 1;
        stop_music();
        play_music("Music/AGameMain", true);
    }

    public void playBg3()
    {
        if (playBgid == 3)
        {
            return;
        }
        playBgid = 3;
        stop_music();
        play_music("Music/AInGame", true);
    }
    

    //播放准备对战背景音乐
    public void playBg2()
    {
        if (playBgid == 2)
        {
            return;
        }
        playBgid = 2;
        stop_music();
        play_music("Music/APrepareMatch", true);
    }

    //播放点击按钮音效
    public void playClickBtnSound()
    {
        play_sound("Music/click", false);
    }

    //播放加速音乐
    public void playSpeedSound()
    {
        play_sound("Music/ASpeedNew", false);
    }

    //播放刷刷刷的音乐
    public void playShurikSound()
    {
        play_sound("Music/AShurikNew", false);
    }

    //播放第一名的音乐
    public void playFirstSound()
    {
        play_sound("Music/AFirstNew", false);
    }

    //播放第二名音乐
    public void playSecendSound()
    {
        play_sound("Music/ASecendNew", false);
    }

    //播放打开宝箱音效
    public void playOpenBoxSound()
    {
        play_sound("Music/AOpenBox", false);
    }

    //播放打开福袋音效
    public void playAOpenBagSound()
    {
        play_sound("Music/AOpenBagNew", false);
    }

    //播放招财猫叫音效
    public void playCatSound()
    {
        play_sound("Music/ACatNew", false);
    }

    //播放段位升级音效
    public void playDanUpSound()
    {
        play_sound("Music/ADanUpNew", false);
    }

    //播放烟雾音效
    public void playSmokeSound()
    {
        play_sound("Music/ASmokeNew", false);
    }
    //播放获得段位奖励的音效
    public void playDanRewardSound()
    {
        play_sound("Music/ADanRewardNew", false);
    }

    //播放解锁皮肤音效
    public void playLockSkinSound()
    {
        play_sound("Music/LockSkin", false);
    }
    //开始震动
    public void StartVibrate()
    {
        if(vibrate_mute==1)
        {
            return;
        }
#if UNITY_IPHONE || UNITY_ANDROID
        Handheld.Vibrate();
#endif
    }
    //震动设置
    public void SetVibrateState(bool mute)
    {
        if (mute == (vibrate_mute == 1))
            return;
        vibrate_mute = mute ? 1 : 0;
        PlayerPrefs.SetInt("Vibrate_muted", vibrate_mute);
        if (!mute) Handheld.Vibrate();
    }
    public bool vibrateMuted
    {
        get { return vibrate_mute == 1; }
    }
}
