/*
 * Plays BGM, sound effects and voices on AudioSource channels that it adds to its own GameObject:
 * two for BGM, two for SE and one for voice. Start runs Init before CreateAudioSources. This sizes
 * the per-channel lists of coroutine handles, 0-100 channel levels and playing names, which the
 * public methods index by channel number. Each frame Update advances the resume fade and rewrites
 * every channel's volume from the combined settings times that channel's level. It then jumps any
 * looping BGM back from its loop end to its loop start. Volume and pan easing run as coroutines,
 * whose stored handles answer the IsBGMPanVolCor, IsSEPanVolCor and IsVoicePanVolCor queries.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Collections;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    // 共通
    private bool m_BGMConfigFlag = true;  // BGM有効無効判定
    private bool m_SEConfigFlag = true; // SE有効無効判定
    /// <summary>
    /// UpdateSilentVolume turns this flag into m_silentModeVol: 0 when set, 1 when clear.
    /// </summary>
    private bool m_silentModeFlag = false;  // サイレント
    /// <summary>
    /// Init and a resume set it true, and a pause sets it false; other code can read it through the
    /// public getter.
    /// </summary>
    public bool m_activeFlag { get; private set; } = false;  // フォーカス状態
    private bool m_BGMPauseFlag = false;    // BGMポーズ

    /// <summary>
    /// Mirrors the value last passed to AudioListener.volume by SetMasterVolume. It is not a factor
    /// in the per-channel product, which uses m_silentModeVol as its master factor.
    /// </summary>
    private float m_masterVolume = 0;  // マスターボリューム
    private float m_silentModeVol = 0;  // サイレントモードフラグによる補正用
    /// <summary>
    /// The three config volumes come from saved levels as (level + 1) * 0.1, so level 4 gives 0.5.
    /// SetBGMVolume, SetSEVolume and SetVoiceVolume can also store values down to 0.
    /// </summary>
    private float m_BGMConfigVolume = 0;   // 新規連続で再生するBGMのボリューム
    private float m_SEConfigVolume = 0;    // 新規再生するSEのボリューム
    private float m_VoiceConfigVolume = 0; // 新規再生するボイスのボリューム

    /// <summary>
    /// The mute factors are 1 or 0. SetBGMConfigFlag and SetSEConfigFlag set the BGM and SE ones,
    /// and the voice factor keeps the 1 that Init gives it.
    /// </summary>
    private float m_BGMMuteVolume = 0;   // BGMの有効無効判定用
    private float m_SEMuteVolume = 0;    // SEの有効無効判定用
    private float m_VoiceMuteVolume = 0; // ボイスの有効無効判定用
    /// <summary>
    /// GetCalculateBGMVolume recomputes this on each call: 0.5 while voice channel 0 plays and the
    /// soften-BGM option is on, otherwise 1.
    /// </summary>
    private float m_voiceWithBGMVolume = 1.0f;

    private float m_fadeBGMVolume = 0;   // BGMフェードボリューム
    private float m_resumeBGMVolume = 0; // BGM再開ボリューム
    /// <summary>
    /// 0 means no resume fade is running. OnApplicationPause(false) sets it to 1, and Update then
    /// counts it up each frame.
    /// </summary>
    private int m_resumeBGMCount = 0;    // BGM再開ボリュームカウンタ
    private string m_NextPlayngBGM;      // BGM再開用
    private int m_fadeBGMMode = 0;       // BGMフェードモード
    private const float DEFAULT_BGM_VOLUME = 1.0f;

    /// <summary>
    /// Init and CreateAudioSources both loop over these counts, so changing one resizes the
    /// AudioSource lists and every parallel per-channel list together. The bgmLoopFromTo array is
    /// fixed at two entries, matching BGM_CHANNEL_MAX.
    /// </summary>
    private const int BGM_CHANNEL_MAX = 2;    // BGMチャンネル数
    private const int SE_CHANNEL_MAX = 2;     // SEチャンネル数
    private const int VOICE_CHANNEL_MAX = 1;  // ボイスチャンネル数

    /// <summary>
    /// Holds one name per BGM channel, empty when idle. PlayBGM compares against it to skip a
    /// request for the file already on that channel.
    /// </summary>
    public List<string> m_nowPlayngBGM = new List<string>();
    /// <summary>
    /// Holds the name last given to PlayVoice, and StopVoice clears it. IsThisVoicePlaying compares
    /// against it.
    /// </summary>
    public string m_nowPlayngVoice = "";

    #region VARIABLES

    /// <summary>
    /// The public methods use their channel argument as an index straight into these lists, so it
    /// must lie between 0 and the channel count minus one, or the List indexer throws.
    /// </summary>
    private List<AudioSource> m_BGMCompList = new List<AudioSource>();     // BGMチャンネル用
    private List<AudioSource> m_SECompList = new List<AudioSource>();      // SEチャンネル用
    private List<AudioSource> m_VoiceCompList = new List<AudioSource>();   // Voiceチャンネル用
    /// <summary>
    /// The voice channel PlayVoice will use next. It wraps back to 0, so with one voice channel it
    /// stays 0.
    /// </summary>
    private int m_VoicePlayIndex = 0;            // 再生したボイスのチャンネル
    /// <summary>
    /// A handle is stored here when an easing coroutine starts, and that coroutine sets it back to
    /// null when it finishes.
    /// </summary>
    List<Coroutine> VolCorBGM = new List<Coroutine>();
    List<Coroutine> PanCorBGM = new List<Coroutine>();
    List<Coroutine> VolCorSE = new List<Coroutine>();
    List<Coroutine> PanCorSE = new List<Coroutine>();
    List<Coroutine> VolCorVoice = new List<Coroutine>();
    List<Coroutine> PanCorVoice = new List<Coroutine>();
    // Each channel's own 0-100 volume, multiplied into its level every frame.
    List<float> ChannelVolBGM = new List<float>();
    List<float> ChannelVolSE = new List<float>();
    List<float> ChannelVolVoice = new List<float>();

    #endregion

    #region BGMループ位置指定

    /// <summary>
    /// A per-BGM-channel loop window. While audioSource is set, Update moves playback back to
    /// timeFrom once the play time passes timeTo.
    /// </summary>
    private class BgmLoopFromTo
    {
        public float timeFrom = 0; // ループ開始位置
        public float timeTo = 0;   // ループ終了位置
        /// <summary>
        /// Null turns the window off. PlayBGM and StopBGM clear it before any new window is set.
        /// </summary>
        public AudioSource audioSource = null;

        // 更新
        public void Update()
        {
            if (audioSource == null) return;

            // The jump happens on the first frame past timeTo. With timeFrom 2 and timeTo 60, a
            // frame at time 60.02 sets the time to 2, so the overshoot depends on the frame
            // length.
            if (audioSource.time <= timeTo) return;

            audioSource.time = timeFrom;
        }
    }

    /// <summary>
    /// Holds one entry per BGM channel, indexed by the same channel number as m_BGMCompList.
    /// </summary>
    BgmLoopFromTo[] bgmLoopFromTo =
    {
        new BgmLoopFromTo(),
        new BgmLoopFromTo(),
    };


    // BGMごとのループ位置を管理する辞書
    private Dictionary<string, float[]> bgmLoopPoint = new Dictionary<string, float[]>
    {
        {"BGM01",new float[] {3.1442f   ,99.1442f }},
        {"BGM02",new float[] {5.2951f  ,155.8834f }},
        {"BGM03",new float[] {6.0258f  ,162.0258f }},
        {"BGM04",new float[] {13.0125f ,160.4823f }},
        {"BGM05",new float[] {6.7465f  ,105.7446f }},
        {"BGM06",new float[] {6.4307f  ,160.7153f }},
        {"BGM07",new float[] {15.6529f ,133.0435f }},
        {"BGM08",new float[] {14.8508f ,186.7468f }},
        {"BGM09",new float[] {2.9021f  , 36.4978f }},
        {"BGM10",new float[] {5.0530f  , 75.7899f }},
        {"BGM11",new float[] {2.1425f  ,105.0002f }},
        {"BGM12",new float[] {6.0003f  ,138.0003f }},
        {"BGM13",new float[] {3.6960f  , 75.6960f }},
        {"BGM14",new float[] {6.3701f  , 83.1701f }},
        {"BGM15",new float[] {5.1007f  , 57.6007f }},
        {"BGM16",new float[] {3.5765f  , 86.4337f }},
        {"BGM17",new float[] {4.7101f  ,118.9962f }},
        {"BGM18",new float[] {0.7206f  ,140.7206f }},
        {"BGM19",new float[] {0.0000f  ,110.0005f }},
        {"BGM20",new float[] {5.8733f  ,109.3077f }},

    };

    #endregion

    #region BGM_キャラクター発話

    private class AudioClipData
    {
        // 初期値設定
        public AudioClipData(string i_filename, float i_volume)
        {
            filename = i_filename;
            volume = i_volume;

            pan = 0.0f;
        }

        public string filename; // ファイル名
        public float volume;    // ボリューム
        public float pan;       // パン
    }

    #endregion

    // 初期化
    private void Init()
    {
        // 各値初期化
        m_masterVolume = 1.0f;
        m_silentModeVol = 1.0f;
        m_BGMConfigVolume = 1.0f;
        m_SEConfigVolume = 1.0f;
        m_VoiceConfigVolume = 1.0f;

        m_BGMMuteVolume = 1.0f;
        m_SEMuteVolume = 1.0f;
        m_VoiceMuteVolume = 1.0f;

        m_fadeBGMVolume = 1.0f;
        m_resumeBGMVolume = 1.0f;
        m_resumeBGMCount = 0;

        m_voiceWithBGMVolume = 1.0f;

        m_silentModeFlag = false;
        m_activeFlag = true;
        m_BGMPauseFlag = false;

        // Each per-channel list gets one entry per channel here, and CreateAudioSources adds the
        // matching AudioSources. Channel levels start at 100, the full level.
        for (int i = 0; i < BGM_CHANNEL_MAX; i++)
        {
            m_nowPlayngBGM.Add("");
           
            VolCorBGM.Add(null);
            PanCorBGM.Add(null);
            ChannelVolBGM.Add(100);
        }

        for (int i = 0; i < SE_CHANNEL_MAX; i++)
        {
            VolCorSE.Add(null);
            PanCorSE.Add(null);
            ChannelVolSE.Add(100);
        }

        for (int i = 0; i < VOICE_CHANNEL_MAX; i++)
        {
            VolCorVoice.Add(null);
            PanCorVoice.Add(null);
            ChannelVolVoice.Add(100);
        }

        //BGM、NV、音声のボリュームをセーブデータから参照する
        m_BGMConfigVolume = (userDataUtil.optionSaveData.BGMVolumeLV + 1) * 0.1f;
        // As on the BGM line above, a saved level L gives (L + 1) * 0.1, so level 9 gives 1.0 and
        // level 0 gives 0.1. These values replace the 1.0 defaults set earlier in Init.
        m_SEConfigVolume = (userDataUtil.optionSaveData.SEVolumeLV + 1) * 0.1f;
        m_VoiceConfigVolume = (userDataUtil.optionSaveData.VoiceVolumeLV + 1) * 0.1f;

    }
    /// <summary>
    /// Rereads the three saved levels with the same mapping as Init. The new levels reach the
    /// AudioSources on the next Update, which reapplies every channel volume.
    /// </summary>
    public void UpdateSettingVolume()
    {      
        //BGM、NV、音声のボリュームをセーブデータから参照する
        m_BGMConfigVolume = (userDataUtil.optionSaveData.BGMVolumeLV + 1) * 0.1f;
        m_SEConfigVolume = (userDataUtil.optionSaveData.SEVolumeLV + 1) * 0.1f;
        m_VoiceConfigVolume = (userDataUtil.optionSaveData.VoiceVolumeLV + 1) * 0.1f;
    }
    // AudioSourceを作成
    private void CreateAudioSources()
    {
        // BGMを作成
        for (int i = 0; i < BGM_CHANNEL_MAX; i++)
        {
            // Every AudioSource sits on this one GameObject, and its order in the list gives its
            // channel number.
            AudioSource audio = gameObject.AddComponent<AudioSource>();
            // playOnAwake is off, so a channel stays silent until a Play method sets its clip and
            // plays it.
            audio.playOnAwake = false;

            m_BGMCompList.Add(audio);
        }

        // SEを作成
        for (int i = 0; i < SE_CHANNEL_MAX; i++)
        {
            AudioSource audio = gameObject.AddComponent<AudioSource>();
            audio.playOnAwake = false;

            m_SECompList.Add(audio);
        }

        // ボイスを作成
        m_VoicePlayIndex = 0;
        for (int i = 0; i < VOICE_CHANNEL_MAX; i++)
        {
            AudioSource audio = gameObject.AddComponent<AudioSource>();
            audio.playOnAwake = false;

            m_VoiceCompList.Add(audio);
        }
    }

    // サイレントモードの更新
    private void UpdateSilentMode()
    {
    }

    // 初回Start()
    void Start()
    {
        // Init must come first, because it sizes the per-channel lists that later code indexes by
        // channel.
        Init();
        CreateAudioSources();

        // マスターボリュームはサイレントボタンとは関係なく
        // 常に1に保つ
        SetMasterVolume(1.0f);

        UpdateSilentMode();
        // Sets m_silentModeVol from m_silentModeFlag; that value is the first factor in every
        // channel's volume.
        UpdateSilentVolume();
    }

    // アプリのフォーカス
    // 使用例 : ホームボタンで閉じるとtrue /　再度起動時でfalse
    private void OnApplicationPause(bool pause)
    {
        // A pause only clears m_activeFlag. A resume also sets the counter to 1, which starts the
        // frame-counted BGM fade in Update.
        if (pause)
        {
            m_activeFlag = false;
        }
        else
        {
            m_activeFlag = true;
            m_resumeBGMCount = 1;
            UpdateSilentMode();
            UpdateSilentVolume();
        }
    }

    void Update()
    {
        // Frame-counted resume fade, started by OnApplicationPause(false). It stays silent
        // through frame 90, then rises linearly; count 105 gives 0.5. At 120 the counter returns
        // to 0 with full volume.
        if (m_resumeBGMCount > 0)
        {
            // The counter is raised before it is tested, so the first frame after a resume reads
            // 2.
            m_resumeBGMCount++;
            if (m_resumeBGMCount >= 120)
            {
                m_resumeBGMCount = 0;
                m_resumeBGMVolume = 1.0f;
            }
            else if (m_resumeBGMCount > 90)
            {
                // For example, a count of 100 gives (100 - 90) / 30, about 0.33.
                m_resumeBGMVolume = ((float)(m_resumeBGMCount - 90) / 30);
            }
            else
            {
                m_resumeBGMVolume = 0;
            }
        }

        // Each frame, every channel's volume is reassigned as the combined settings times that
        // channel's 0-100 volume, which SetVolumeBGM, SetVolumeSE and SetVolumeVoice ease.
        UpdateBGMVolume();
        UpdateSEVolume();
        UpdateVoiceVolume();

        // BGMループ位置指定処理
        foreach (BgmLoopFromTo bgmLoopFromTo in bgmLoopFromTo)
        {
            // This runs after the volume updates; an entry with no audioSource returns at once.
            bgmLoopFromTo.Update();
        }
    }

    /// <summary>
    /// Clamps to 0-100, the scale of the per-channel levels, so 150 becomes 100 and -5 becomes 0.
    /// </summary>
    private float CheckVolumeRange(float volume)
    {
        if (volume > 100) volume = 100;
        if (volume < 0)   volume = 0;
        return volume;
    }

    /// <summary>
    /// Clamps pan to -15..+15. Callers then divide by 15 to get panStereo's -1..1 range, so 7.5
    /// becomes 0.5.
    /// </summary>
    private float CheckPanRange(float pan)
    {
        if (pan > +15) pan = +15;
        if (pan < -15) pan = -15;
        return pan;
    }

    private void UpdateSilentVolume()
    {
        if (m_silentModeFlag)
        {
            m_silentModeVol = 0.0f;
        }
        else
        {
            m_silentModeVol = 1.0f;
        }
    }

    #region BGM

    // BGMボリューム設定
    public void SetVolumeBGM(int channel, float volume, float time)
    {
        AudioSource audio = m_BGMCompList[channel];

        volume = CheckVolumeRange(volume);

        // The handle stays non-null until the coroutine ends, and IsBGMPanVolCor reports that.
        VolCorBGM[channel] = StartCoroutine( CorBGMVolume(channel, audio, volume, time));
    }
    private IEnumerator CorBGMVolume(int channel, AudioSource contAudio, float targetVol, float time)
    {
        // 現在の音量を、指定された目標の音量に変更する
        if (time > 0)
        {
            // The rate per second comes from the level at the moment the easing starts: going from
            // 100 to 40 over 2 s gives -30 per second. Each frame adds rate * deltaTime, and
            // Update turns the level into the AudioSource volume.
            float fixVol = (targetVol - ChannelVolBGM[channel]) / time;
            float timer = 0.0f;
            // The last frame can overshoot the target slightly; the assignment after the loop
            // snaps the level to targetVol.
            while (timer < time)
            {
                ChannelVolBGM[channel] += fixVol * Time.deltaTime;
                timer += Time.deltaTime;
                yield return null;
            }

        }
        // With a time of 0 or less the loop is skipped, and the target applies at once.
        ChannelVolBGM[channel] = targetVol;
        // Writes the final volume directly too, using the same product that Update computes each
        // frame.
        contAudio.volume = GetCalculateBGMVolume() * targetVol / 100;
        VolCorBGM[channel] = null;
        yield break;
    }
    // BGMパン設定
    public void SetPanBGM(int channel, float pan, float time)
    {
        AudioSource audio = m_BGMCompList[channel];

        pan = CheckPanRange(pan);

        // pan / 15 maps the clamped -15..+15 range onto panStereo's -1..1.
        PanCorBGM[channel] = StartCoroutine(CorPanBGMVolume(channel, audio, pan / 15, time));
    }
    private IEnumerator CorPanBGMVolume(int channel, AudioSource contAudio, float targetPan, float time)
    {
        // 現在のパンを、指定された目標のパンに変更する
        if (time > 0)
        {
            // Pan has no separate per-channel value, so it eases from the AudioSource's current
            // panStereo.
            float fixPan = (targetPan - contAudio.panStereo) / time;
            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.panStereo += fixPan * Time.deltaTime;
                timer += Time.deltaTime;
                yield return null;
            }
        }
        contAudio.panStereo = targetPan;
        PanCorBGM[channel] = null;
        yield break;
    }

    // BGM再生
    public void PlayBGM(int channel, string filename, bool i_loopFlag = true, float i_volume = DEFAULT_BGM_VOLUME)
    {
        // An empty name leaves the channel untouched.
        if (filename == "") return;
        if (m_nowPlayngBGM[channel] == filename) return;    // 既に再生中の場合戻りもう1度再生させたい時は、StopBGM()を通してからPlayに流さなければならない
        m_BGMCompList[channel].Stop();
        // The clip is looked up by name in the BGM folder from PathDef.
        AudioClip clip = assetLoader.getAudioClip(filename, PathDef.BGMPath);
        m_BGMCompList[channel].clip = clip;
        // The name is recorded here, so StopBGM, ReplayBGM and GetPlayingBGM see the new file.
        m_nowPlayngBGM[channel] = filename;
        m_BGMCompList[channel].loop = i_loopFlag;
        // Starting a clip resets the channel level to 100, which drops any earlier eased level. At
        // 100 the volume written next equals what Update would compute.
        ChannelVolBGM[channel] = 100;
        m_BGMCompList[channel].volume = GetCalculateBGMVolume();
        m_BGMCompList[channel].time = 0;  // 再生位置を０に
        m_BGMCompList[channel].Play();

        // BGMループ位置指定処理用辞書チェック
        bgmLoopFromTo[channel].audioSource = null;
 
        // The old loop window was cleared above. A non-looping play, or a name missing from
        // bgmLoopPoint, therefore plays with only AudioSource.loop or no loop at all.
        if (i_loopFlag == false) return;

        // For a listed name, Update repeats the span between timeFrom and timeTo. AudioSource.loop
        // also stays set, so a clip that ends before timeTo restarts from 0.
        if (bgmLoopPoint.ContainsKey(filename))
        {
            bgmLoopFromTo[channel].timeFrom = bgmLoopPoint[filename][0];
            bgmLoopFromTo[channel].timeTo = bgmLoopPoint[filename][1];
            bgmLoopFromTo[channel].audioSource = m_BGMCompList[channel];
       } 

    }

    // BGM停止（別のBGMを鳴らすことでも止まる）
    public void StopBGM(int channel)
    {
        // Clearing the name lets the next PlayBGM of the same file start instead of returning
        // early. Only this channel's loop points are cleared.
        m_BGMCompList[channel].Stop();
        m_nowPlayngBGM[channel] = "";
        // BGMループ位置指定処理
        bgmLoopFromTo[channel].audioSource = null;
    }

    // BGM再生（おそらくアプリ復帰時に再生を再開するのに使われる）
    public void ReplayBGM()
    {
        // Each channel with a recorded name restarts from time 0 through PlayBGM's defaults, so it
        // plays looped, at full channel level, and with its loop window looked up again.
        for (int i = 0; i < m_nowPlayngBGM.Count; ++i)
        {
            if (m_nowPlayngBGM[i] != "")
            {
                string play = m_nowPlayngBGM[i];
                m_nowPlayngBGM[i] = ""; // 文字列ぶっ壊さないとPlayからリターンされちゃう
                PlayBGM(i, play);
            }
        }
    }

    // BGM取得
    public string GetPlayingBGM()
    {
        // Returns the name on the lowest-numbered busy channel, so when both channels are busy,
        // channel 1's name is not reported. Returns empty when no channel has a name.
        for (int i = 0; i < m_nowPlayngBGM.Count; ++i)
        {
            if (m_nowPlayngBGM[i] != "")
            {
                return m_nowPlayngBGM[i];
            }
        }
        return "";
    }

    // フェイルセーフ（BGMチャンネルキープ判定用関数、チャンネル奪われてないかのチェック用）
    public bool IsBGMPlaying(int channel)
    {
        // Reads AudioSource.isPlaying, which becomes false once a non-looping clip ends, even
        // though m_nowPlayngBGM still holds its name.
        return m_BGMCompList[channel].isPlaying;
    }

    // BGMのパンやボリュームイージング中かどうかを返す
    public bool IsBGMPanVolCor(int channel)
    {
        // True while either the volume or the pan coroutine for this channel has not finished.
        if (VolCorBGM[channel] != null) return true;
        if (PanCorBGM[channel] != null) return true;
        return false;
    }

    #endregion

    #region SE

    // SEボリューム設定
    public void SetVolumeSE(int channel, float volume, float time)
    {
        AudioSource audio = m_SECompList[channel];

        volume = CheckVolumeRange(volume);

        VolCorSE[channel] = StartCoroutine(CorSEVolume(channel, audio, volume, time));
    }
    private IEnumerator CorSEVolume(int channel, AudioSource contAudio, float targetVol, float time)
    {
        // 現在の音量を、指定された目標の音量に変更する
        if (time > 0)
        {
            // Uses the same easing as the BGM coroutine, applied to ChannelVolSE; at the end the
            // level snaps to the target and the handle is cleared.
            float fixVol = (targetVol - ChannelVolSE[channel]) / time;
            float timer = 0.0f;
            while (timer < time)
            {
                ChannelVolSE[channel] += fixVol * Time.deltaTime;
                timer += Time.deltaTime;
                yield return null;
            }
        }
        ChannelVolSE[channel] = targetVol;
        contAudio.volume = GetCalculateSEVolume() * targetVol / 100;
        VolCorSE[channel] = null;
        yield break;
    }

    // SEパン設定
    public void SetPanSE(int channel, float pan, float time)
    {
        AudioSource audio = m_SECompList[channel];

        pan = CheckPanRange(pan);

        PanCorSE[channel] = StartCoroutine( CorPanSEVolume(channel, audio, pan / 15, time));
    }
    // SEのパンを変更する
    private IEnumerator CorPanSEVolume(int channel, AudioSource contAudio, float targetPan, float time)
    {
        // 現在のパンを、指定された目標のパンに変更する
        if (time > 0)
        {
            // As with BGM, the pan eases from the source's current panStereo to targetPan.
            float fixPan = (targetPan - contAudio.panStereo) / time;
            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.panStereo += fixPan * Time.deltaTime;
                timer += Time.deltaTime;
                yield return null;
            }
        }
        contAudio.panStereo = targetPan;
        PanCorSE[channel] = null;
        yield break;

    }

    //SEの空き番号で再生
    public void PlaySEAutoChannel(string filename, bool loop = false, bool i_isOverwride = true)
    {
        // Picks the highest-numbered idle channel. When all channels are busy, channel 0 is
        // stopped and reused, or nothing plays if i_isOverwride is false.
        int channel = 0;
        // Each later idle channel overwrites an earlier one, so the highest index wins: with both
        // channels idle, channel 1 is chosen.
        for (int i = 0; i < m_SECompList.Count; ++i)
        {
            if (!m_SECompList[i].isPlaying)
            {
                channel = i;
            }
         }
        // This can only trigger when every channel is busy, since otherwise the chosen channel is
        // idle.
        if (!i_isOverwride && m_SECompList[channel].isPlaying) return;

        m_SECompList[channel].Stop();
        m_SECompList[channel].clip = assetLoader.getAudioClip(filename, PathDef.SEPath);
        m_SECompList[channel].loop = loop;
        // The channel level returns to full, as in PlayBGM, and the volume is written at the
        // combined SE level.
        ChannelVolSE[channel] = 100;
        m_SECompList[channel].volume = GetCalculateSEVolume();
        m_SECompList[channel].Play();
    }

    //SE再生
    public void PlaySE(int channel, string filename, bool loop = false, bool i_isOverwride = true)
    {
        //i_isOverwride = trueで呼ばれた際、すでにならしているSEがあっても、そのSEを止めて上書きして再生する
        //false の場合は、ならしているSEがあるなら、objnameが同じだったとしても再生しない
        if ((!i_isOverwride) && (m_SECompList[channel].isPlaying))
        {
            return;
        }

        // With override on, the current SE on this channel is stopped and its clip replaced, even
        // when the file name is the same.
        m_SECompList[channel].Stop();
        m_SECompList[channel].clip = assetLoader.getAudioClip(filename, PathDef.SEPath);
        m_SECompList[channel].loop = loop;
        ChannelVolSE[channel] = 100;
        m_SECompList[channel].volume = GetCalculateSEVolume();
        m_SECompList[channel].Play();

    }

    public void StopSE(int channel)
    {
        if (m_SECompList != null)
        {
            m_SECompList[channel].Stop();
        }
    }

    // SEのパンやボリュームイージング中かどうかを返す
    public bool IsSEPanVolCor(int channel)
    {
        if (VolCorSE[channel] != null) return true;
        if (PanCorSE[channel] != null) return true;
        return false;
    }

    public bool IsSEPlaying(int channel)
    {
        if (m_SECompList == null) return false;
        return m_SECompList[channel].isPlaying;
    }

    #endregion

    #region Voice

    // ボイスボリューム設定
    public void SetVolumeVoice(int channel, float volume, float time)
    {
        AudioSource audio = m_VoiceCompList[channel];

        volume = CheckVolumeRange(volume);

        VolCorVoice[channel] = StartCoroutine( CorVoiceVolume(channel, audio, volume, time));
    }
    private IEnumerator CorVoiceVolume(int channel, AudioSource contAudio, float targetVol, float time)
    {
        // 現在の音量を、指定された目標の音量に変更する
        if (time > 0)
        {
            float fixVol = (targetVol - ChannelVolVoice[channel]) / time;
            float timer = 0.0f;
            while (timer < time)
            {
                ChannelVolVoice[channel] += fixVol * Time.deltaTime;
                timer += Time.deltaTime;
                yield return null;
            }
        }
        ChannelVolVoice[channel] = targetVol;
        contAudio.volume = GetCalculateVoiceVolume() * targetVol / 100;
        VolCorVoice[channel] = null;
        yield break;
    }

    // ボイスパン設定
    public void SetPanVoice(int channel, float pan, float time)
    {
        AudioSource audio = m_VoiceCompList[channel];

        pan = CheckPanRange(pan);

        PanCorVoice[channel] = StartCoroutine(CorPanVoiceVolume(channel, audio, pan / 15, time));
    }
    private IEnumerator CorPanVoiceVolume(int channel, AudioSource contAudio, float targetPan, float time)
    {
        // 現在のパンを、指定された目標のパンに変更する
        if (time > 0)
        {
            float fixPan = (targetPan - contAudio.panStereo) / time;
            float timer = 0.0f;
            while (timer < time)
            {
                contAudio.panStereo += fixPan * Time.deltaTime;
                timer += Time.deltaTime;
                yield return null;
            }
        }
        contAudio.panStereo = targetPan;
        PanCorVoice[channel] = null;
        yield break;
    }

    //ボイス再生
    public int PlayVoice(string filename, bool isSystem = false)
    {
        // The channel is read from m_VoicePlayIndex before that index advances. The number
        // returned is this one, for later StopVoice, SetVolumeVoice or SetPanVoice calls.
        AudioSource audio = m_VoiceCompList[m_VoicePlayIndex];
        audio.playOnAwake = false;
        // The name is recorded even when the play below is skipped.
        m_nowPlayngVoice = filename;

        AudioClip clip = null;
        // isSystem picks the system voice folder instead of the character voice folder.
        if (isSystem)
        {
            clip = assetLoader.getAudioClip(filename, PathDef.VoicePathSys);
        }
        else
        {
            clip = assetLoader.getAudioClip(filename, PathDef.VoicePathCh);
        }

        audio.clip = clip;
        audio.loop = false;

        // ボイス再生処理
        System.Action act = () =>
        {
            // Stop followed by Play restarts the clip from its start.
            audio.Stop();
            audio.loop = false;
            // The voice level and centre pan undo any earlier easing.
            audio.volume = GetCalculateVoiceVolume();
            audio.panStereo = 0.0f;
            audio.Play();
        };

        int conChannel = m_VoicePlayIndex;

        // Round-robin advance; with VOICE_CHANNEL_MAX at 1, it wraps straight back to 0.
        m_VoicePlayIndex++;
        if (m_VoicePlayIndex >= VOICE_CHANNEL_MAX)
        {
            m_VoicePlayIndex = 0;
        }


        // A new clip has stopped the channel. If it still sounds with the same clip, Play is
        // skipped.
        if (audio.isPlaying == false)
        {
            // The channel level resets to full only when the play actually happens.
            ChannelVolVoice[conChannel] = 100;
            act.Invoke();
        }

        return conChannel;
    }

    // ボイスを止める
    public void StopVoice(int channel)
    {
        // m_nowPlayngVoice is shared by all voice channels, so stopping any channel clears it.
        m_VoiceCompList[channel].Stop();
        m_nowPlayngVoice = "";
    }

    // ボイスのパンやボリュームイージング中かどうかを返す
    public bool IsVoicePanVolCor(int channel)
    {
        if (VolCorVoice[channel] != null) return true;
        if (PanCorVoice[channel] != null) return true;
        return false;
    }

    public bool IsVoicePlaying(int channel)
    {
        if (m_VoiceCompList == null) return false;
        return m_VoiceCompList[channel].isPlaying;
    }

    public bool IsThisVoicePlaying(string voiceName)
    {
     // Checks channel 0 only, which is the single voice channel.
     return ( m_nowPlayngVoice == voiceName && IsVoicePlaying(0));
    }

    #endregion

    #region 共通

    // 今鳴っているすべての音を止める
    public void StopAllSound()
    {
        // BGM channels stop through StopBGM, so their names and loop windows are cleared too;
        // StopVoice also clears the voice name.
        for (int i = 0; i < m_BGMCompList.Count; ++i)
        {
            StopBGM(i);
        }

        for (int i = 0; i < m_VoiceCompList.Count; ++i)
        {
            StopVoice(i);
        }

        for (int i = 0; i < m_SECompList.Count; ++i)
        {
            StopSE(i);
        }
    }

    // 音量計算
    private float GetCalculateMasterVolume()
    {
        // The master factor here is only the silent-mode factor. AudioListener.volume, set by
        // SetMasterVolume, scales all output separately.
        return m_silentModeVol;
    }
    private float GetCalculateBGMVolume()
    {

        // Because of this check, starting or ending a voice on channel 0 lowers or restores BGM on
        // the next Update: with a config volume of 0.8, BGM plays at 0.4 during the voice.
        if (userDataUtil.optionSaveData.isBGMSoftWhenVoicePlaying && IsVoicePlaying(0))
        {
            m_voiceWithBGMVolume = 0.5f;
        }
        else
        {
            m_voiceWithBGMVolume = 1.0f;
        }

        // For example, silent 1 × config 0.6 × mute 1 × voice factor 0.5 × resume 1 gives 0.3.
        // During the first 90 frames of a resume fade, the resume factor makes the product 0.
        return
                GetCalculateMasterVolume()
              * m_BGMConfigVolume 
              * m_BGMMuteVolume 
              * m_voiceWithBGMVolume
              * m_resumeBGMVolume;
    }
    private float GetCalculateSEVolume()
    {
        return
                GetCalculateMasterVolume()
              * m_SEConfigVolume 
              * m_SEMuteVolume;
    }
    private float GetCalculateVoiceVolume()
    {
        return
                GetCalculateMasterVolume()
              * m_VoiceConfigVolume 
              * m_VoiceMuteVolume;
    }

    public void SetMasterVolume(float i_volume)
    {
        m_masterVolume = i_volume;
        // AudioListener.volume scales every sound heard in the scene, not only these channels.
        AudioListener.volume = m_masterVolume;

    }
    public float GetMasterVolume()
    {
        return m_masterVolume;
    }

    public void SetBGMVolume(float i_volume)
    {

        // Clamps with a dead zone: 1.2 becomes 1.0, any value up to 0.1 becomes 0, and 0.5 stays
        // 0.5. So the 0.1 that saved level 0 gives would be stored as 0 through this path.
        if (1.0f <= i_volume)
        {
            i_volume = 1.0f;
        }
        else
        {
            if (0.1f >= i_volume)
            {
                i_volume = 0.0f;
            }
        }

        // The BGM channels pick up this level on the next Update.
        m_BGMConfigVolume = i_volume;
    }

    public void SetSEVolume(float i_volume)
    {
        if (1.0f <= i_volume)
        {
            i_volume = 1.0f;
        }
        else
        {
            if (0.1f >= i_volume)
            {
                i_volume = 0.0f;
            }
        }

        m_SEConfigVolume = i_volume;
        // The new level is reapplied to every SE channel at once, without waiting for Update.
        UpdateSEVolume();
    }

    public void SetVoiceVolume(float i_volume)
    {
        if (1.0f <= i_volume)
        {
            i_volume = 1.0f;
        }
        else
        {
            if (0.1f >= i_volume)
            {
                i_volume = 0.0f;
            }
        }
        m_VoiceConfigVolume = i_volume;
        UpdateVoiceVolume();
    }

    public float GetBGMVolume()
    {
        return m_BGMConfigVolume;
    }

    public float GetSEVolume()
    {
        return m_SEConfigVolume;
    }

    public float GetVoiceVolume()
    {
        return m_VoiceConfigVolume;
    }

    // BGMボリューム更新
    public void UpdateBGMVolume()
    {
        for (int i = 0; i < m_BGMCompList.Count; ++i)
        {
            // Uses each channel's current level, so an easing in progress carries through.
            m_BGMCompList[i].volume = GetCalculateBGMVolume() * ChannelVolBGM[i] / 100;
        }
    }

    // SEボリューム更新
    public void UpdateSEVolume()
    {
        for (int i = 0; i < m_SECompList.Count; ++i)
        {
            m_SECompList[i].volume = GetCalculateSEVolume() * ChannelVolSE[i] / 100;
        }
    }

    // Voiceボリューム更新
    public void UpdateVoiceVolume()
    {
        for (int i = 0; i < m_VoiceCompList.Count; ++i)
        {
            m_VoiceCompList[i].volume = GetCalculateVoiceVolume() * ChannelVolVoice[i] / 100;
        }
    }


    // BGMままならん時の応急措置や・・
    public void SetBGMConfigFlag(bool i_bool )
    {
        m_BGMConfigFlag = i_bool;
        // Muting is a factor of 0 in the product, so channel levels and easing are kept and come
        // back when the flag is set true again.
        m_BGMMuteVolume = (i_bool ? 1f : 0f);
    }
    // SEままならん時の応急措置や・・
    public void SetSEConfigFlag(bool i_bool )
    {
        m_SEConfigFlag = i_bool;
        m_SEMuteVolume = (i_bool ? 1f : 0f);
        UpdateSEVolume();

    }



    #endregion

}
