/*
 * Keeps the music and sound toggles in step with two PlayerPrefs strings, "Musics" and "Sounds",
 * and routes named button presses to the GameController. Awake gives each key the value "True" if
 * it is missing, then musicSetting and soundSetting read the keys and update each toggle's state,
 * its ON/OFF label and an image shown only when off. Music also starts or stops MusicSource.
 * setSound and setMusic store the new value and reapply it. GC is looked up in Start, so
 * actionOfButton needs Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickActions : MonoBehaviour {
	public GameController GC;
	public Toggle Sounds;
	public Toggle Musics;
	public AudioSource MusicSource;
	public AudioClip ClickSound;
	private Image musicOff;
	private Text musicOnOff;
	private Image soundOff;
	private Text soundOnOff;

	void Awake()
	{
		// Default both settings to on before the first read, so the "True" comparisons below see a
		// stored value.
		if (!PlayerPrefs.HasKey ("Sounds"))
			PlayerPrefs.SetString ("Sounds", "True");
		if (!PlayerPrefs.HasKey ("Musics"))
			PlayerPrefs.SetString ("Musics", "True");
		musicSetting ();
		soundSetting ();
	}

	// Use this for initialization
	void Start () {
		GC = FindObjectOfType<GameController> ();
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Plays the click clip through this object's own AudioSource, but only while the sound setting
    /// is exactly "True".
    /// </summary>
    public void click()
    {
        if(PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(ClickSound);
        }
    }

    void musicSetting()
    {
        // The ! test uses Unity's object truthiness. The first Image and Text found on the
        // toggle's object or its children are looked up once and then reused on later calls.
        if (!musicOff)
            musicOff = Musics.gameObject.GetComponentInChildren<Image>();
        if (!musicOnOff)
            musicOnOff = Musics.gameObject.GetComponentInChildren<Text>();

        // Any stored value other than "True", such as "False", takes the off branch, which stops
        // the music and shows the off image.
        if (PlayerPrefs.GetString("Musics").Equals("True"))
        {
            MusicSource.Play();
            Musics.isOn = true;
			musicOnOff.text = "ON";
			musicOff.enabled = false;
		}
        else
        {
            MusicSource.Stop();
            Musics.isOn = false;
			musicOnOff.text = "OFF";
			musicOff.enabled = true;
		}
    }

    void soundSetting()
    {
        if (!soundOff)
            soundOff = Sounds.gameObject.GetComponentInChildren<Image>();
        if (!soundOnOff)
            soundOnOff = Sounds.gameObject.GetComponentInChildren<Text>();

        // Same pattern as musicSetting, but without an audio source. This setting only gates
        // click().
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            Sounds.isOn = true;
            soundOnOff.text = "ON";
            soundOff.enabled = false;
        }
        else
        {
            Sounds.isOn = false;
            soundOnOff.text = "OFF";
            soundOff.enabled = true;
        }
        
    }

    public void setSound(bool s)
    {
        // bool.ToString yields "True" or "False". A true argument therefore stores "True", which
        // matches the comparison in soundSetting and click.
        PlayerPrefs.SetString("Sounds", s.ToString());
        if (!soundOff)
            soundOff = Sounds.gameObject.GetComponentInChildren<Image>();
        if (!soundOnOff)
            soundOnOff = Sounds.gameObject.GetComponentInChildren<Text>();

        soundSetting();
        print("Sound is " + s.ToString());
        
    }

    public void setMusic(bool m)
    {
        // The value is saved before musicSetting runs, so the reapply reads the new value and
        // starts or stops MusicSource to match.
        PlayerPrefs.SetString("Musics", m.ToString());
        if (!musicOff)
            musicOff = Musics.gameObject.GetComponentInChildren<Image>();
        if (!musicOnOff)
            musicOnOff = Musics.gameObject.GetComponentInChildren<Text>();

        musicSetting();

        print("Music is " + m.ToString());
    }

    /// <summary>
    /// Unknown strings fall through every branch and do nothing. Most branches play the click sound
    /// and then ask GC to switch menus or task panels, some after logging a screen event through
    /// AdsManager.
    /// </summary>
    public void actionOfButton(string btn_type)
    {
        if (btn_type == "store")
        {
            click();
            GC.OpenMenu("GameStore");
        }
        else if(btn_type == "play_to_levels")
        {
            AdsManager.Instance.SetEvent("MissionSelectionScreen");
            click();
            GC.OpenMenu("SeasonSelection");
        }
        else if (btn_type == "game_tasks")
        {
            click();
            GC.OpenMenu("Tasks");
            GC.OpenTask("DailyTasks");
        }
        else if (btn_type == "achievements")
        {
            AdsManager.Instance.SetEvent("Game Achevements Screen");
            click();
            GC.OpenTask("GameAch");
        }
        else if (btn_type == "leaderboard")
        {
            click();
            // Loads the scene with build index 3 directly instead of going through GC.
            Application.LoadLevel(3);
        }
        else if (btn_type == "daily_tasks")
        {
            AdsManager.Instance.SetEvent("Daily Task Screen");
            click();
            GC.OpenTask("DailyTasks");
        }
        else if (btn_type == "back_to_main")
        {
            AdsManager.Instance.SetEvent("Home Screen");
            click();
            GC.OpenMenu("MainMenu");
        }
        else if (btn_type == "GunStore")
        {
            AdsManager.Instance.SetEvent("GunStore Screen");
            click();
            GC.OpenMenu("GunStore");
        }
        else if (btn_type == "settings")
        {
            AdsManager.Instance.SetEvent("settings Screen");
            AdsManager.Instance.OnSettingsScreen();
            GC.OpenMenu("Settings");
            click();
        }
        else if (btn_type == "cash")
        {
            // The currency, XP and energy branches add fixed amounts and play no click sound.
            GC.UpdateCash(50);
        }
        else if (btn_type == "gold")
        {
            GC.UpdateGold(100);
        }
        else if (btn_type == "xp")
        {
            GC.UpdateXP(10);
        }
        else if (btn_type == "energy")
        {
            GC.UpdateEnergy(1);
        }
        else if (btn_type == "back")
        {
            click();
            GC.Back();
        }
        else if (btn_type == "PopUpBeforeVideo")
        {
            click();
            // Passing false to SetParent keeps the popup's local layout relative to GC's transform
            // instead of preserving its world position.
            GameObject go = Instantiate(GC.popup);
            go.name = "WatchVideo";
            go.GetComponent<GenericPopUp>().setPopUp("Watch Video!", "Watch Video and get reward of 100 Cash", "Watch Now", "RewardedVideo");
            go.gameObject.transform.SetParent(GC.gameObject.transform, false);
		}
        else if(btn_type == "rateus")
        {
            click();
            // The store page address is built from the running app's identifier.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
    }
}
