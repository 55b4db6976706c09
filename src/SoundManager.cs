/*
 * Plays the game's sounds through one instance reached by the static instance field. Each method
 * assigns a clip to one of its AudioSources but plays it only when the PlayerPrefs key "Sound" is
 * 1. With sound off, the clip is still set. Most one-shot sounds share the ButtonClick source, so
 * starting one replaces whatever was playing there. The randomized methods also pick a clip and a
 * pitch between the low and high bounds.
 */
using UnityEngine;

/// <summary>
/// Serializable so each entry's death clips can be set in the Inspector; RandomEnemySound indexes
/// enemySound to pick an entry.
/// </summary>
[System.Serializable]
public class Sound
{
    public AudioClip[] dieSound;
}



public class SoundManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first SoundManager to wake; any later one destroys its own game object, so only
    /// one instance stays.
    /// </summary>
    public static SoundManager instance = null;
    public AudioSource efxSource;
    public AudioSource enemySource;
    public AudioSource musicSource;

    public Sound[] enemySound;
    public AudioClip Clickbtn_sound;
    public AudioClip takeMONEYSound;
    public AudioClip Clickbtn_scroll;
    public AudioClip Sound_SellGun;
    public AudioClip Sound_upgrade;
    public AudioClip Sound_BuildGun;
    public AudioClip GateCloseSound;
    public AudioClip GateOpenSound;
    public AudioClip DisableBtnClick;
    public AudioClip cameraClicked;
    public AudioClip Sound_Victory;
    public AudioClip Sound_Defeat;
    public AudioClip Sound_BeforeEnemy;
    public AudioClip Sound_PullGun;
    public AudioClip Sound_BombSupport;

    public AudioSource ButtonClick;
    /// <summary>
    /// Pitch bounds for the randomized methods; the float Random.Range returns a value from 0.95 to
    /// 1.05 inclusive with these defaults.
    /// </summary>
    public float lowPitchRange = 0.95f;
    public float highPitchRange = 1.05f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

    }
    void OnEnable()
    {

    }

    public void PlaySingle(AudioClip clip)
    {
        efxSource.clip = clip;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            efxSource.Play();
        }
    }

    public void RandomizeSfx(params AudioClip[] clips)
    {

        // The integer Random.Range excludes its upper bound, so the index runs from 0 to
        // clips.Length - 1. Called with no clips, it yields 0 and the indexing below throws.
        int randomIndex = Random.Range(0, clips.Length);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        // The pitch stays on efxSource afterwards, so a later PlaySingle also plays at this
        // randomized pitch.
        efxSource.pitch = randomPitch;
        efxSource.clip = clips[randomIndex];
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            efxSource.Play();
        }
    }

    public void RandomEnemySound(int index)
    {
        // index picks the Sound entry and must lie within enemySound; the clip is then drawn at
        // random from that entry's dieSound array.
        int randomIndex = Random.Range(0, enemySound[index].dieSound.Length);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        // As with RandomizeSfx, this pitch stays on enemySource for later plays.
        enemySource.pitch = randomPitch;
        enemySource.clip = enemySound[index].dieSound[randomIndex];
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            enemySource.Play();
        }

    }
    public void EnemySound(int index)
    {
    }
    public void ButtonOnclick()
    {
        ButtonClick.clip = Clickbtn_sound;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void SoundTakeMONEY()
    {
        ButtonClick.clip = takeMONEYSound;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void OnClick_btnScroll()
    {
        ButtonClick.clip = Clickbtn_scroll;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void SellGunSound()
    {
        ButtonClick.clip = Sound_SellGun;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void BuildGunSound()
    {
        ButtonClick.clip = Sound_BuildGun;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void UpGradeSound()
    {
        ButtonClick.clip = Sound_upgrade;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }

    public void Victory_Sound()
    {
        ButtonClick.clip = Sound_Victory;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    /// <summary>
    /// GameOver stops musicSource before calling this, so the defeat clip plays without music.
    /// </summary>
    public void Defeat_Sound()
    {
        ButtonClick.clip = Sound_Defeat;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void Before_EnemySound()
    {
        ButtonClick.clip = Sound_BeforeEnemy;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void PullGun_Sound()
    {
        ButtonClick.clip = Sound_PullGun;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void GateOpen()
    {
        ButtonClick.clip = GateOpenSound;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void GateClose()
    {
        // GameOver's LoadHome plays this as the transition's "In" trigger fires, one second before
        // it loads the menu.
        ButtonClick.clip = GateCloseSound;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void DisableBtn()
    {
        ButtonClick.clip = DisableBtnClick;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void CameraCapture()
    {
        ButtonClick.clip = cameraClicked;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
    public void DropBomSound()
    {
        ButtonClick.clip = Sound_BombSupport;
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            ButtonClick.Play();
        }
    }
}
