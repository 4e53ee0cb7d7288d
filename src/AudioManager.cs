/*
 * Keeps one audio object alive across scene loads, changes the background music whenever the
 * active scene changes, and plays short effects on request. Awake keeps the first instance and
 * destroys any later copy. Scene changes reach SetNewMusic through the event subscribed in
 * OnEnable. All effects share the one sfx source, so starting an effect cuts off any effect that
 * is still playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    [Header("Sources")]
    [SerializeField] private AudioSource music;
    [SerializeField] private AudioSource sfx;

    [Header("MusicClips")]
    [SerializeField] private AudioClip[] musicClips;

    [Header("SfxClips")]
    [SerializeField] private AudioClip clickSound;
    [SerializeField] private AudioClip giftSound;
    [SerializeField] private AudioClip whooshSound;
    [SerializeField] private AudioClip failSound;
    [SerializeField] private AudioClip selectSound;
    [SerializeField] private AudioClip laserSound;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        SceneManager.activeSceneChanged += SceneManager_activeSceneChanged;
    }

    private void OnDisable()
    {
        // Unsubscribing here stops a disabled manager, or a duplicate destroyed in Awake, from
        // being called on later scene changes.
        SceneManager.activeSceneChanged -= SceneManager_activeSceneChanged;
    }

    private void SceneManager_activeSceneChanged(Scene arg0, Scene arg1)
    {
        SetNewMusic();
    }

    public void SetNewMusic()
    {
        // At build index 27 the current music keeps playing and is not restarted.
        if (SceneManager.GetActiveScene().buildIndex == 27)
        {
            return;
        }
        if (SceneManager.GetActiveScene().buildIndex == 28)
        {
            music.Stop();
            // Scenes 28 to 31 use fixed clips 1 to 4, so musicClips needs at least five entries
            // for those scenes.
            music.clip = musicClips[1];
            music.Play();
        }
        else if (SceneManager.GetActiveScene().buildIndex == 29)
        {
            music.Stop();
            music.clip = musicClips[2];
            music.Play();
        }
        else if (SceneManager.GetActiveScene().buildIndex == 30)
        {
            music.Stop();
            music.clip = musicClips[3];
            music.Play();
        }
        else if (SceneManager.GetActiveScene().buildIndex == 31)
        {
            music.Stop();
            music.clip = musicClips[4];
            music.Play();
        }
        else
        {
            music.Stop();
            // Integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
            // play, including the fixed clips. An empty array makes this index throw.
            music.clip = musicClips[Random.Range(0, musicClips.Length)];
            music.Play();
        }
    }

    public void PlayClickSound()
    {
        sfx.clip = clickSound;
        // Volume is set on each call because the shared source still holds the level the previous
        // effect left on it.
        sfx.volume = 0.5f;
        sfx.Play();
    }

    public void PlayGiftSound()
    {
        sfx.clip = giftSound;
        sfx.volume = 1f;
        sfx.Play();
    }

    public void PlayWhooshSound()
    {
        sfx.clip = whooshSound;
        sfx.volume = 0.75f;
        sfx.Play();
    }

    public void PlayFailSound()
    {
        sfx.clip = failSound;
        sfx.volume = 0.25f;
        sfx.Play();
    }

    public void PlaySelectSound()
    {
        sfx.clip = selectSound;
        sfx.volume = 0.3f;
        sfx.Play();
    }
    public void PlayLaserSound()
    {
        sfx.clip = laserSound;
        sfx.volume = 0.3f;
        sfx.Play();
    }
}
