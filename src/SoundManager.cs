/*
 * Keeps one persistent audio manager alive across scenes and plays all game audio through sources
 * it builds itself. Awake sets the singleton, builds a ring of 25 pooled effect sources, one
 * looping music source and one single-clip source, then loads the saved volumes. Effects go round
 * the pool via PlayClipAtPoint, which scales each one by the shared effects volume. Music either
 * plays directly, through a fade coroutine, or cycles through m_music by a stored index. Volume
 * setters save to PlayerPrefs and push the value to the sources straight away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance { get; private set; }
    [SerializeField]
    public AudioClip[] m_music;
    [SerializeField]
    public AudioClip m_sFXBtn, m_sFXCollision, m_sFXStarCollected, m_sFXHighScore;
    private float m_musicVolume = 1f;
    private float m_soundFXVolume = 1f;
    public float GetMusicVolume() { return m_musicVolume; }
    public float GetSoundFXVolume() { return m_soundFXVolume; }
    private AudioSource[] m_globalSoundsPool;
    private int m_globalSoundsPoolSize = 25;
    private int m_globalSoundIndex = 0;
    private AudioSource m_audioSource1;
    private AudioSource m_backgroundMusicSource;
    void Awake()
    {
        // A duplicate is destroyed before it builds anything, so only the first instance owns
        // sources; it persists, and its parented children go with it.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        //Create sounds pool!
        m_globalSoundsPool = new AudioSource[m_globalSoundsPoolSize];
        for (int i = 0; i < m_globalSoundsPoolSize; ++i)
        {
            GameObject newAudioObj = new GameObject("GlobalSounds");
            m_globalSoundsPool[i] = newAudioObj.AddComponent<AudioSource>();
            PrepareAudioSource(ref m_globalSoundsPool[i]);
            // In Unity a lower priority number wins, so pooled effects (128) outrank the music and
            // single-clip sources (156) when voices run short.
            m_globalSoundsPool[i].priority = 128;
            m_globalSoundsPool[i].transform.parent = transform;
        }

        //Create source for background music
        GameObject newAudioBGM = new GameObject("BackgroundMusic");
        m_backgroundMusicSource = newAudioBGM.AddComponent<AudioSource>();
        // Ignoring listener pause keeps music playing through AudioListener.pause; PauseMusic is
        // the way to pause it.
        m_backgroundMusicSource.ignoreListenerPause = true;
        m_backgroundMusicSource.loop = true;
        m_backgroundMusicSource.clip = null;
        m_backgroundMusicSource.priority = 156;
        PrepareAudioSource(ref m_backgroundMusicSource);
        m_backgroundMusicSource.transform.parent = transform;

        //Create source for stuffs
        GameObject newAudioStuff = new GameObject("AudioSource1");
        m_audioSource1 = newAudioStuff.AddComponent<AudioSource>();
        m_audioSource1.ignoreListenerPause = true;
        m_audioSource1.loop = false;
        m_audioSource1.clip = null;
        m_audioSource1.priority = 156;
        PrepareAudioSource(ref m_audioSource1);
        m_audioSource1.transform.parent = transform;

        // Unity runs a coroutine up to its first yield at once, so the saved volumes are applied
        // within Awake.
        StartCoroutine(ProcessStart());
    }
    IEnumerator ProcessStart()
    {
        //Get stored sound values
        GetMusicValue();
        GetSoundFXValue();

        UpdateMusicVolume();
        UpdateSoundFXVolume();

        yield return null;
    }
    public void SetMusicValue(float a_value)
    {
        m_musicVolume = a_value;
        PlayerPrefs.SetFloat("music_volume", m_musicVolume);
        UpdateMusicVolume();
    }
    public void SetSoundFXValue(float a_value)
    {
        m_soundFXVolume = a_value;
        PlayerPrefs.SetFloat("soundfx_volume", m_soundFXVolume);
        UpdateSoundFXVolume();
    }
    /// <summary>
    /// The sound_status flag is saved apart from the volumes; the volume setters alone never change
    /// it.
    /// </summary>
    public void EnableAllSound()
    {
        SetMusicValue(1f);
        SetSoundFXValue(1f);

        PlayerPrefs.SetInt("sound_status", 1);
    }
    public void DisableAllSound()
    {
        SetMusicValue(0f);
        SetSoundFXValue(0f);

        PlayerPrefs.SetInt("sound_status", 0);
    }
    public bool IsSoundEnabled()
    {
        // A missing key counts as enabled.
        if (PlayerPrefs.GetInt("sound_status", 1) == 1)
            return true;

        return false;
    }
    void GetMusicValue()
    {
        m_musicVolume = PlayerPrefs.GetFloat("music_volume", m_musicVolume);
    }
    void GetSoundFXValue()
    {
        m_soundFXVolume = PlayerPrefs.GetFloat("soundfx_volume", m_soundFXVolume);
    }
    public void UpdateMusicVolume()
    {
        m_backgroundMusicSource.volume = m_musicVolume;
    }
    /// <summary>
    /// This resets every pooled source to the plain effects volume, dropping any per-call a_volume
    /// scale that PlayClipAtPoint applied.
    /// </summary>
    public void UpdateSoundFXVolume()
    {
        foreach (AudioSource source in m_globalSoundsPool)
        {
            source.volume = m_soundFXVolume;
        }

        if (m_audioSource1)
        {
            m_audioSource1.volume = m_soundFXVolume;
        }
    }
    public void StopAllSoundsFX()
    {
        if (m_audioSource1)
        {
            m_audioSource1.Stop();
        }

        for (int i = 0; i < m_globalSoundsPoolSize; ++i)
        {
            m_globalSoundsPool[i].Stop();
        }
    }
    void Start()
    {
        if (Instance != this)
            return;
    }
    /// <summary>
    /// Each repeat takes the next pool slot and wraps modulo 25, so the 26th sound in a row reuses
    /// slot 0 and cuts off whatever it was playing. With a_numToLoop 3 the clip starts on three
    /// slots at once. Volume is effects volume times a_volume, e.g. 0.5 × 0.6 = 0.3.
    /// </summary>
    public void PlayClipAtPoint(AudioClip clip, Vector3 position = new Vector3(), float a_minPitch = 1, float a_maxPitch = 1, int a_numToLoop = 1, float a_volume = 1.0f)
    {
        if (Instance != this)
            return;

        if (clip != null)
        {
            for (int i = 0; i < a_numToLoop; ++i)
            {
                m_globalSoundsPool[m_globalSoundIndex].pitch = Random.Range(a_minPitch, a_maxPitch);
                m_globalSoundsPool[m_globalSoundIndex].transform.position = position;
                m_globalSoundsPool[m_globalSoundIndex].clip = clip;
                m_globalSoundsPool[m_globalSoundIndex].volume = m_soundFXVolume * a_volume;
                m_globalSoundsPool[m_globalSoundIndex].Play();

                m_globalSoundIndex = (m_globalSoundIndex + 1) % m_globalSoundsPoolSize;
            }
        }
    }
    public void PlayButtonSound()
    {
        // The button sound gets a random pitch between 0.8 and 1.2 on each press.
        PlayClipAtPoint(m_sFXBtn, Vector3.zero, 0.8f, 1.2f, 1, 1.0f);
    }
    /// <summary>
    /// Returns true only when playback actually started. A different clip replaces the current one
    /// unless a_waitTillClipIsFinished is set and something is still playing. The same clip
    /// restarts only once it has stopped.
    /// </summary>
    public bool PlayAudioSource1(AudioClip clip, bool a_waitTillClipIsFinished = false)
    {
        if (Instance != this)
            return false;

        if (clip != null)
        {
            if (m_audioSource1)
            {
                if (clip != m_audioSource1.clip)
                {
                    if (a_waitTillClipIsFinished)
                    {
                        if (m_audioSource1.isPlaying)
                            return false;
                    }

                    m_audioSource1.clip = clip;
                    m_audioSource1.Play();

                    return true;
                }
                else
                {
                    if (!m_audioSource1.isPlaying)
                    {
                        m_audioSource1.Play();
                        
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public void StopAudioSource1()
    {
        m_audioSource1.Stop();
    }
    /// <summary>
    /// Despite the name, this steps through m_music in order: a stored index of 2 with three clips
    /// becomes 3, wraps to 0, is saved, and clip 0 plays. On a first run the default 0 becomes 1.
    /// </summary>
    public void PlayBackgroundMusicRandom()
    {
        int musicIndex = EncryptedPlayerPrefs.GetInt("MusicIndex", 0);
        musicIndex++;
        if (musicIndex >= m_music.Length)
        {
            musicIndex = 0;
        }
        EncryptedPlayerPrefs.SetInt("MusicIndex", musicIndex);

        AudioClip clip = m_music[musicIndex];
        if (clip)
        {
            PlayBackgroundMusic(clip, true, false, 1);
        }
    }
    public void PlayBackgroundMusic(AudioClip clip, bool a_loop, bool a_fade = false, float a_fadeSpeed = 1f)
    {
        if (Instance != this)
            return;

        if (clip == null)
            return;

        if (!m_backgroundMusicSource)
            return;

        // A fade-in ignores the current volume and starts from zero, because FadeMusic's first
        // step runs at once.
        if (a_fade)
            StartCoroutine(FadeMusic(true, m_musicVolume, a_fadeSpeed));
        else
            m_backgroundMusicSource.volume = m_musicVolume;

        m_backgroundMusicSource.clip = clip;

        // Loop is only applied when the source was not already playing; the volume is left to the
        // fade or the line above.
        if (!m_backgroundMusicSource.isPlaying)
        {
            m_backgroundMusicSource.loop = a_loop;
            m_backgroundMusicSource.Play();
        }
    }
    /// <summary>
    /// Volume moves by deltaTime × a_fadeSpeed each frame. At speed 1 a fade-in to 0.8 takes about
    /// 0.8 seconds, and the clamp to the target ends the loop. A fade-out stops the source on
    /// reaching zero, then calls StopBackgroundMusic without fading.
    /// </summary>
    IEnumerator FadeMusic(bool a_fadeIn, float a_volume, float a_fadeSpeed)
    {
        if (a_fadeIn)
        {
            m_backgroundMusicSource.volume = 0f;

            while (m_backgroundMusicSource.volume < a_volume)
            {
                m_backgroundMusicSource.volume += Time.deltaTime * a_fadeSpeed;
                if (m_backgroundMusicSource.volume > a_volume)
                    m_backgroundMusicSource.volume = a_volume;

                yield return null;
            }
        }
        else
        {
            m_backgroundMusicSource.volume = a_volume;

            while (m_backgroundMusicSource.volume > 0f)
            {
                m_backgroundMusicSource.volume -= Time.deltaTime * a_fadeSpeed;
                if (m_backgroundMusicSource.volume < 0f)
                {
                    m_backgroundMusicSource.volume = 0f;
                    m_backgroundMusicSource.Stop();
                }

                yield return null;
            }
            StopBackgroundMusic(false, 1f);
        }
    }
    public void StopBackgroundMusic(bool a_fade = false, float a_fadeSpeed = 1f)
    {
        if (Instance != this)
            return;

        if (a_fade)
            StartCoroutine(FadeMusic(false, m_musicVolume, a_fadeSpeed));
        else
        {
            if (m_backgroundMusicSource && m_backgroundMusicSource.isPlaying)
            {
                m_backgroundMusicSource.Stop();
            }
        }
    }
    /// <summary>
    /// Sets logarithmic falloff between 15 and 75 units and turns off play-on-awake. This only
    /// takes effect once Instance is set, which Awake does before building any source.
    /// </summary>
    public void PrepareAudioSource(ref AudioSource source)
    {
        if (Instance != this)
            return;

        source.rolloffMode = AudioRolloffMode.Logarithmic;
        source.minDistance = 15f;
        source.maxDistance = 75f;
        source.playOnAwake = false;
    }
    public void PauseMusic(bool a_pause)
    {
        if (a_pause)
            m_backgroundMusicSource.Pause();
        else
            m_backgroundMusicSource.UnPause();
    }
    /// <summary>
    /// Picks at random from the front half of the list and moves the pick to the end, so recent
    /// clips sit at the back and are less likely to come up again. With 6 clips the index is 0, 1
    /// or 2. With 1 clip Mathf.Max keeps the range at index 0.
    /// </summary>
    public AudioClip GetLRU(List<AudioClip> clips)
    {
        AudioClip sound = clips[Random.Range(0, Mathf.Max(1, (int)(clips.Count * 0.5f)))];
        clips.Remove(sound);
        clips.Add(sound);
        return sound;
    }
    /// <summary>
    /// Takes the first clip and moves it to the end, giving round-robin order. An empty list
    /// returns null.
    /// </summary>
    public AudioClip GetNIL(List<AudioClip> clips)
    {
        if (clips.Count > 0)
        {
            AudioClip sound = clips[0];
            clips.Remove(sound);
            clips.Add(sound);
            return sound;
        }
        return null;
    }
}
