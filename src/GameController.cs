/*
 * Runs the main menu scene: player progress (cash, gold, XP, level, energy, score) lives in
 * PlayerPrefs and setHeaderUI copies it into the header texts and bars. Start sets defaults for a
 * new player and reads the PlayerLevels XML to get xpNeeded. It then shows MainMenu, refreshes
 * each header value, and opens an end-of-level screen if GameStatus asks for one. UpdateCash and
 * UpdateGold do not save at once: they start a counter that Update steps each frame, and it saves
 * the gain when it reaches its target. Menus fade through CanvasGroup alpha targets that OpenMenu
 * sets and Update moves toward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.IO;

public class GameController : MonoBehaviour {
    public Text callback;
    public GameObject popup;
    public GameObject FreeCash;
    //For UI Header Part 1
    [Space(10)][Header("	UI Level & XP ")]
    public Text lvlTxt;
    public int currentLvl;
    public Text xpText;
    public int currentXp;
    public int nextTargetXp;
    public Image xpBar;

    //For UI Header Part 2
    [Space(10)][Header("	UI Energy ")]
    public int currentEnergy;
    public int TotalEnergy;
    public Image energyBar;
    //For UI Header Part 2
    [Space(10)][Header("	UI Assets ")]
    public Text goldTxt;
    public Text cashTxt;
    public Text scoreTxt;

    //For UI Menu Navigation
    [Space(10)][Header("	UI Menues ")]
    public GameObject GameUp;
    public GameObject GameOver;
    public string CurrentMenuName = string.Empty;
    public GameObject[] Tasks;
    public GameObject[] Menues;
    /// <summary>
    /// Set by readingXmlData from the xp_need node of the entry for curr_lvl; setHeaderUI uses it
    /// as the XP needed to finish the current level.
    /// </summary>
    public int xpNeeded;
    /// <summary>
    /// Read from the player_level node of the same XML entry; no other code in this class reads it.
    /// </summary>
    public int levelNo;
    /// <summary>
    /// Start replaces the inspector value with GameDataReader's total, and UnlockAllLevels stores
    /// one more than this.
    /// </summary>
    public int maxLevels = 10;
    /// <summary>
    /// Time since the last counter step; Update adds deltaTime and resets it on each step.
    /// </summary>
    float timerCash;
    float timerGold;
    public ParticleSystem CashEffect;
    public ParticleSystem GoldEffect;

    /*---------------------PRIVATE VARIABLES---------------*/
    private CanvasGroup currentAlphaObj;
    private CanvasGroup preAlphaObj;

    private float nextTargetAlpha;
    private float preTargetAlpha;
    /// <summary>
    /// For each counter: *Current is the number on screen, *Target is the total where counting
    /// stops, and *Value is the gain saved to PlayerPrefs when it stops.
    /// </summary>
    int cashTarget = 0;
    int cashCurrent = 0;
    int cashValue = 0;
    int goldTarget = 0;
    int goldCurrent = 0;
    int goldValue = 0;
    int xpTarget = 0;
    int xpCurrent = 0;
    int xpValue = 0;
    int lvlTarget = 0;
    int lvlCurrent = 0;
    int lvlValue = 0;
    /// <summary>
    /// Turns on the counter block in Update; UpdateCash and UpdateGold set it.
    /// </summary>
    bool isCounter = false;
    bool isCashUpdated = false;
    bool isGoldUpdated = false;
    bool isXpUpdated = false;
    bool isLevelUpdated = false;
    /* PARSING XML */

    void checkFileExists(string file)
    {
        // The path is persistentDataPath joined to the name with ".xml" added; if no such file
        // exists, nothing is read and xpNeeded stays as it is.
        if(System.IO.File.Exists(this.getPath(file)+".xml"))
        {
            this.readingXmlData(System.IO.File.ReadAllText(this.getPath(file)+".xml"));
        }
    }

    private string getPath(string name)
    {
        // The name is added with no separator, so a caller must pass it with a leading "/".
        return Application.persistentDataPath + name;
    }

    void readingXmlData(string file)
    {
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        xmlDoc.LoadXml(file); // load the file.
        // Level entries are read from the last child of the document's last top-level node, for
        // example a levels element holding xp_1, xp_2 and so on.
        XmlNode objectList = xmlDoc.LastChild.LastChild;
        int noOfXpEntries = objectList.ChildNodes.Count;
        for (int i=0; i<noOfXpEntries; i++)
        {
                XmlNode xpEntry = objectList.ChildNodes.Item(i); 
                // Picks the entry named after the stored level, e.g. curr_lvl 3 matches xp_3. If
                // no entry matches, xpNeeded and levelNo keep their old values. int.Parse throws
                // if the text is not a number.
                if(xpEntry.Name.Equals("xp_"+PlayerPrefs.GetInt("curr_lvl").ToString()))
                {
                    for(int y=0;y<xpEntry.ChildNodes.Count;y++)
                    {
                        XmlNode info = xpEntry.ChildNodes.Item(y);
                        if(info.Name=="xp_need")
                        xpNeeded = int.Parse(info.InnerText);
                    else if(info.Name=="player_level")
                        levelNo = int.Parse(info.InnerText);
                    }
                }
        }
    }

    string GetiPhoneDocumentsPath()
    {
        // Strip "/Data" from path
        string path = Application.dataPath.Substring( 0, Application.dataPath.Length - 5 );
        // Strip application name
        path = path.Substring(0, path.LastIndexOf( '/' ) );
        // Example: "/a/b/App.app/Data" loses "/Data" to give "/a/b/App.app", is cut at the last
        // slash to "/a/b", and becomes "/a/b/Documents".
        return path + "/Documents";
    }

    /* PARSING XML */

    private void freeCashButtonCallBack(RewardVideoResults result, RewardType type, int rewardAmount)
    {
        // The handler detaches on every result, so the next press subscribes it once again.
        AdsManager.Instance.OnRewardedVideoCallBack -= freeCashButtonCallBack;
        // Any result other than Completed pays nothing; the handler is already detached above.
        if( result.Equals(RewardVideoResults.Completed) )
        {
            // With an end-of-level screen open the video doubles its reward; else it pays rewardAmount.
            GameUp temp = FindObjectOfType<GameUp>();
            if (temp)
                temp.doubleReward("completed");
            else
                UpdateCash(rewardAmount);
        }
    }

    // On Free Cash Button pressed
    // This will call again the RewardedVideo Ads, if completed will call freeCashButtonCallBack function for reward confirms and give free coins to player
    public void freeCashButton()
    {
        // The handler is subscribed only when a video is ready, just before the video is shown.
        if (AdsManager.Instance.hasUnityAds_RewardedVideo())
        {
            AdsManager.Instance.OnRewardedVideoCallBack += freeCashButtonCallBack;
            AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.Cash, 100);
        }
        else
        {
            // With no video, a GenericPopUp is shown. Passing false to SetParent keeps its UI
            // layout under this canvas.
            GameObject PopUp = Instantiate(popup);
            PopUp.GetComponent<GenericPopUp>().setPopUp("Video Not Available",
                "Please Check Your Internet Connect and Try Again", "OK", "ok");
            PopUp.gameObject.transform.SetParent(this.gameObject.transform, false);
        }
    }

    // This will init default Prefs for [New Player]
    // [cash] [gold] [lvl] [xp] [score] [energy]
    void setDefaultGamePrefs()
    {
        // Each key is written only when missing, so saved progress is kept. A new player starts
        // with 1500 cash, 100 gold, 10 of 10 energy, level 1 and 0 XP.
        if (!PlayerPrefs.HasKey("hunt"))
        {
            PlayerPrefs.SetInt("hunt", 0);
        }
        if (!PlayerPrefs.HasKey("total_gold"))
        {
            PlayerPrefs.SetInt("total_gold", 100);
        }
        if (!PlayerPrefs.HasKey("total_cash"))
        {
            PlayerPrefs.SetInt("total_cash", 1500);
        }
        if (!PlayerPrefs.HasKey("total_energy"))
        {
            PlayerPrefs.SetInt("total_energy", 10);
        }
        if (!PlayerPrefs.HasKey("curr_energy"))
        {
            PlayerPrefs.SetInt("curr_energy", 10);
        }
        if (!PlayerPrefs.HasKey("curr_xp"))
        {
            PlayerPrefs.SetInt("curr_xp", 0);
        }
        if (!PlayerPrefs.HasKey("curr_lvl"))
        {
            PlayerPrefs.SetInt("curr_lvl", 1);
        }
    }

    // This will update value of [cash] [gold] [lvl] [xp] [score] [energy] to Player
    void setHeaderUI(string type, int value)
    {
        // The value is added to the stored pref (energy subtracts it), so passing 0 only refreshes
        // the display. The types are checked with separate ifs, so an unknown type does nothing.
        if (type == "lvl")
        {
            PlayerPrefs.SetInt("curr_lvl", PlayerPrefs.GetInt("curr_lvl") + value);
            currentLvl = PlayerPrefs.GetInt("curr_lvl");
            lvlTxt.text = currentLvl.ToString();
        }
        if (type == "xp")
        {
            PlayerPrefs.SetInt("curr_xp", PlayerPrefs.GetInt("curr_xp") + value);
            currentXp = PlayerPrefs.GetInt("curr_xp");
            nextTargetXp = xpNeeded;
            xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
            xpBar.fillAmount = ((float)currentXp) / ((float)nextTargetXp);
            // Level-up example: xpNeeded 100, curr_xp 80, gain 50 gives 130. 30 is stored, the
            // nested call redraws, a level is added and the XML is read again for the next target.
            // If the leftover still meets the target, the nested call repeats this branch.
            if (currentXp >= nextTargetXp)
            {
                int xp = currentXp - nextTargetXp;
                PlayerPrefs.SetInt("curr_xp", xp);
                currentXp = PlayerPrefs.GetInt("curr_xp");
                setHeaderUI("xp", 0);

                // The level must be raised before readingXmlData, which looks up the entry for the
                // current curr_lvl.
                setHeaderUI("lvl", 1);
                TextAsset textData = Resources.Load("CustomData/PlayerLevels") as TextAsset;
                readingXmlData(textData.text);
                nextTargetXp = xpNeeded;
                xpText.text = currentXp.ToString() + "/" + nextTargetXp.ToString();
                xpBar.fillAmount = ((float)currentXp) / ((float)nextTargetXp);

            }
        }
        if (type == "gold")
        {
            PlayerPrefs.SetInt("total_gold", PlayerPrefs.GetInt("total_gold") + value);
            goldTxt.text = PlayerPrefs.GetInt("total_gold").ToString();
        }
        if (type == "cash")
        {
            PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + value);
            cashTxt.text = PlayerPrefs.GetInt("total_cash").ToString();

        }
        if (type == "energy")
        {
            // Energy is spent here: UpdateEnergy(1) takes one away. If the result falls below
            // zero, for example 0 minus 1 gives -1, it is reset to 10 and redrawn.
            PlayerPrefs.SetInt("curr_energy", PlayerPrefs.GetInt("curr_energy") - value);
            currentEnergy = PlayerPrefs.GetInt("curr_energy");
            TotalEnergy = PlayerPrefs.GetInt("total_energy");
            if (currentEnergy < 0)
            {
                PlayerPrefs.SetInt("curr_energy", 10);
                currentEnergy = PlayerPrefs.GetInt("curr_energy");
                setHeaderUI("energy", 0);
            }
            // The bar shows current over total, e.g. 7 of 10 fills 0.7.
            energyBar.fillAmount = ((float)currentEnergy) / ((float)TotalEnergy);
        }
        if (type == "score")
        {
            PlayerPrefs.SetInt("player_score", PlayerPrefs.GetInt("player_score") + value);
            scoreTxt.text = PlayerPrefs.GetInt("player_score").ToString();
        }
    }

    //Make All Levels Unlocked
    public void UnlockAllLevels()
    {
        // The key combines the stored GPSeason and GPSeries strings with "_LevelComp". Its value
        // is maxLevels + 1, e.g. 11 when maxLevels is 10.
        PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason") + PlayerPrefs.GetString("GPSeries") + "_LevelComp", maxLevels + 1);
    }

    #region Unity Built In Methods
    // Use this for initialization
    void Start()
    {
        //This Log because we have to know the Levels on load of GameController
        print("currentLvl is in start  :::" + currentLvl);
        maxLevels = GameDataReader.Instance.getTotalLevels();
        GameConstants gameConstants = new GameConstants();

        // Defaults must exist before the XML lookup reads curr_lvl and before the header reads any
        // totals.
        setDefaultGamePrefs();

        TextAsset textData = Resources.Load("CustomData/PlayerLevels") as TextAsset;
        readingXmlData(textData.text);
        // An empty name hides every Task whose name is not empty.
        OpenTask(string.Empty);
        OpenMenu("MainMenu");
        // Calls with 0 change no stored value; they only fill the texts and bars from PlayerPrefs.
        setHeaderUI("cash", 0);
        setHeaderUI("gold", 0);
        setHeaderUI("xp", 0);
        setHeaderUI("energy", 0);
        setHeaderUI("lvl", 0);
        setHeaderUI("score", 0);

        // GetString returns "" for a missing key, so the rate-us popup needs RateUsClicked stored
        // as "false" and an odd currentLevelNo.
        if (PlayerPrefs.GetString ("GameStatus").Equals ("GameUp")) {
            OpenMenu("MissionSelection");
            GameObject temp = Instantiate(GameUp);
            temp.name = "GameUp Menu";
            temp.transform.SetParent (this.gameObject.transform, false);

            if(PlayerPrefs.GetInt("currentLevelNo")%2==1 && PlayerPrefs.GetString("RateUsClicked").Equals("false"))
            {
                print ("Rate Us Pop Up has shownnnnnnn ---");
                AdsManager.Instance.ShowRateUsPopUp ();
                print ("Rate Us Pop Up has shown ---");
            }
            else
            {
                print ("HHHHHHHHH    " + PlayerPrefs.GetInt("currentLevelNo"));
            }
        } else if (PlayerPrefs.GetString("GameStatus").Equals("GameOver"))
        {
            OpenMenu("MissionSelection");
            GameObject temp = Instantiate(GameOver);
            temp.name = "GameUp Menu";
            temp.transform.SetParent(this.gameObject.transform, false);
        }
        // A vSyncCount of 0 stops the frame rate from being tied to the display refresh.
        QualitySettings.vSyncCount = 0;
        if (AdsManager.Instance) {
            AdsManager.Instance.ShowBanner();
        }
    }

    void OnEnable()
    {
        // The effects are stopped here, and only UpdateCash or UpdateGold starts them, so they
        // play only while a counter runs.
        CashEffect.Stop();
        GoldEffect.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // The exit popup opens only when no GenericPopUp and no Loading exist, so repeated Escape
        // presses do not stack popups.
        if (Input.GetKeyUp(KeyCode.Escape) && !FindObjectOfType<GenericPopUp>() && !FindObjectOfType<Loading>())
        {
                GameObject temp = Instantiate(popup);
                temp.name = "Exit";
                temp.GetComponent<GenericPopUp>().setPopUp("Exit", "Do you want to exit?", "Yes", "quit");
                temp.GetComponent<RectTransform>().SetParent(transform, false);
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnExitScreen();
                    AdsManager.Instance.SetEvent("Exit Game Screen");
                }
        }

        //Header Number Counter
        if (isCounter)
        {
            timerCash+=Time.deltaTime;
            timerGold+=Time.deltaTime;
            if (isCashUpdated)
            {
                // 0.0001 s is shorter than any frame, so cash rises by 10 every frame; a gain of
                // 500 takes about 50 frames.
                if(timerCash>=0.0001f)
                {
                    timerCash = 0;
                    cashCurrent+=10;
                    cashTxt.color = Color.cyan;
                    cashTxt.text = cashCurrent.ToString();
                }
                // Steps of 10 can overshoot: going from 1500 to 1505 shows 1510. The save through
                // setHeaderUI then replaces the text with the stored 1505.
                if (cashCurrent >= cashTarget)
                {
                    isCashUpdated = false;
                    setHeaderUI("cash", cashValue);
                    cashTxt.color = Color.white;
                    cashTarget = 0;
                    cashValue = 0;
                    CashEffect.Stop();
                }
            }
            if (isGoldUpdated)
            {
                // Gold rises by 1 at most every 0.1 s, so a gain of 20 takes about 2 seconds.
                if(timerGold>=0.1f)
                {
                    timerGold = 0;
                    goldCurrent++;
                    goldTxt.color = Color.cyan;
                    goldTxt.text = goldCurrent.ToString();
                }
                if (goldCurrent >= goldTarget)
                {
                    isGoldUpdated = false;
                    setHeaderUI("gold", goldValue);
                    goldTxt.color = Color.white;
                    goldTarget = 0;
                    goldValue = 0;
                    GoldEffect.Stop();
                }
            }
        }

        //Navigation Animations
        if (currentAlphaObj && currentAlphaObj.alpha != nextTargetAlpha)
        {
            // Alpha Transition
            currentAlphaObj.alpha = Mathf.MoveTowards(currentAlphaObj.alpha, nextTargetAlpha, Time.deltaTime * 10f);
        }
        // The fade-out moves at the same rate, 10 alpha units per second, so a full fade takes
        // about 0.1 s.
        if (preAlphaObj && preAlphaObj.alpha != preTargetAlpha)
        {
            preAlphaObj.alpha = Mathf.MoveTowards(preAlphaObj.alpha, preTargetAlpha, Time.deltaTime * 10f);
        }

    }

    //PUBLIC FUNC NAVIGATE ALL MENU
    public void OpenTask(string name)
    {
        // Tasks switch at once with no fade. Only the task whose name matches is visible and takes
        // input.
        foreach (var obj in Tasks)
        {
            if (obj.name == name)
            {

                CanvasGroup Alpha = obj.GetComponent<CanvasGroup>();
                Alpha.alpha = 1f;
                Alpha.interactable = true;
                Alpha.blocksRaycasts = true;
            }
            else
            {

                CanvasGroup Alpha = obj.GetComponent<CanvasGroup>();
                Alpha.alpha = 0f;
                Alpha.interactable = false;
                Alpha.blocksRaycasts = false;
            }
        }
    }

    public void OpenMenu(string name)
    {
        // Only a menu at full alpha is counted as open and faded out. A menu still partway through
        // a fade keeps its alpha and input state.
        foreach (var obj in Menues)
        {
            if (obj.name == name)
            {
                CanvasGroup Alpha = obj.GetComponent<CanvasGroup>();
                currentAlphaObj = Alpha;
                nextTargetAlpha = 1f;
                Alpha.interactable = true;
                Alpha.blocksRaycasts = true;
            }
            else
            {
                if (obj.GetComponent<CanvasGroup>().alpha == 1f)
                {
                    CanvasGroup Alpha = obj.GetComponent<CanvasGroup>();
                    preAlphaObj = Alpha;
                    preTargetAlpha = 0f;
                    Alpha.interactable = false;
                    Alpha.blocksRaycasts = false;
                }
            }
        }
    }

    public void Back()
    {
        // Back acts on the first fully opaque menu. From MainMenu it offers exit, unless an "Exit"
        // popup or a Loading already exists. The listed submenus return to MainMenu, and any other
        // menu is passed over.
        foreach (var obj in Menues)
        {
            if (obj.GetComponent<CanvasGroup>().alpha == 1f)
            {
                if (obj.name == "MainMenu")
                {
                    if (!GameObject.Find("Exit") && !FindObjectOfType<Loading>())
                    {
                        if (AdsManager.Instance)
                        {
                            AdsManager.Instance.OnExitScreen();
                            AdsManager.Instance.SetEvent("Exit Game Screen");
                        }

                        GameObject PopUp = Instantiate(popup);
                        PopUp.name = "Exit";
                        PopUp.GetComponent<RectTransform>().SetParent(transform, false);

                        PopUp.GetComponent<GenericPopUp>().setPopUp("Exit", "Do you want to Exit", "Yes", "quit");

                        print("Instatiate Exit PoP Up");
                    }
                    // The break ends the loop once the first opaque menu is handled, so one Back
                    // press causes one action.
                    break;
                }
                else if (obj.name == "MissionSelection")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                else if (obj.name == "Tasks")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                else if (obj.name == "GunStore")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                else if (obj.name == "MoreGames")
                {
                    OpenMenu("MainMenu");
                    break;
                }

                else if (obj.name == "GameStore")
                {
                    OpenMenu("MainMenu");
                    break;
                }
                else if (obj.name == "Settings")
                {
                    OpenMenu("MainMenu");
                    break;
                }
            }
        }
    }

    #endregion

    //PUBLIC FUNC FOR UPDATES
    public void UpdateCash(int inc)
    {
        // Example with 1500 stored: UpdateCash(200) counts 1500 to 1700 with 200 pending. Calling
        // UpdateCash(100) before it ends restarts from 1500 toward 1800 with 300 pending.
        // PlayerPrefs changes only when the count ends.
        isCounter = true;
        cashCurrent = PlayerPrefs.GetInt("total_cash");
        cashTarget = PlayerPrefs.GetInt("total_cash") + cashValue + inc;
        isCashUpdated = true;
        // Adds to a gain still counting, which is saved with it when the counter ends.
        cashValue += inc;
        CashEffect.Play();
    }

    public void UpdateGold(int inc)
    {
        isCounter = true;
        // Works the same way as UpdateCash: pending gold builds up in goldValue and is saved when
        // the counter reaches goldTarget.
        goldCurrent = PlayerPrefs.GetInt("total_gold");
        goldTarget = PlayerPrefs.GetInt("total_gold") + goldValue + inc;
        goldValue += inc;
        isGoldUpdated = true;
        GoldEffect.Play();
    }

    public void UpdateEnergy(int inc)
    {
        // The amount is subtracted, so inc is the energy spent.
        setHeaderUI("energy", inc);
    }

    public void PurchaseEnergy()
    {
        // The cap of 10 is fixed and ignores total_energy. This method only opens popups; the
        // "energyPurchase" action string goes to GenericPopUp.
        if (PlayerPrefs.GetInt("curr_energy") < 10)
        {
            print("Energy : " + PlayerPrefs.GetInt("curr_energy"));
            if (PlayerPrefs.GetInt("total_cash") >= 100)
            {
                GameObject PopUp = Instantiate(popup);
                PopUp.name = "EnergyPurchase";
                PopUp.GetComponent<GenericPopUp>().setPopUp("Purchase Energy", 
                    "Click 'OK' to purchase 1 Energy for 100 Cash.", "OK", "energyPurchase");
                PopUp.gameObject.transform.SetParent(this.gameObject.transform, false);
            }
            else
            {
                GameObject PopUp = Instantiate(popup);
                PopUp.name = "NotEnoughCash";
                PopUp.GetComponent<GenericPopUp>().setPopUp("Insufficient Cash", 
                    "Get contracts and earn more cash", "OK", "ok");
                PopUp.gameObject.transform.SetParent(this.gameObject.transform, false);
            }
        }
        else
        {
            GameObject PopUp = Instantiate(popup);
            PopUp.name = "EnergyPurchase";
            PopUp.GetComponent<GenericPopUp>().setPopUp("Energy FULL", 
                "You are now fully reloaded! Go and get the new mission.", "OK", "ok");
            PopUp.gameObject.transform.SetParent(this.gameObject.transform, false);
        }
    }

    public void EnergyAdd(int inc)
    {
        // Always adds exactly one energy whatever inc is, and checks no upper limit.
        PlayerPrefs.SetInt("curr_energy", PlayerPrefs.GetInt("curr_energy") + 1);
        setHeaderUI("energy", 0);
    }

    public void UpdateXP(int inc)
    {
        setHeaderUI("xp", inc);
    }

    public void UpdateLevel(int inc)
    {
        callback.text = "Level "+inc+" Up";
        setHeaderUI("lvl", inc);
    }

    public void UpdateScore(int inc)
    {
        setHeaderUI("score", inc);
    }

    /// <summary>
    /// Takes the cost straight from stored cash, without the counter. A cost equal to the balance
    /// is allowed and leaves 0. If cash is short, it returns false and nothing changes.
    /// </summary>
    public bool buyFromCash(int cost)
    {
        if (cost <= PlayerPrefs.GetInt("total_cash"))
        {
            PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") - cost);
            setHeaderUI("cash", 0);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Same rule as buyFromCash, applied to total_gold and the gold text.
    /// </summary>
    public bool buyFromGold(int cost)
    {
        if (cost <= PlayerPrefs.GetInt("total_gold"))
        {
            PlayerPrefs.SetInt("total_gold", PlayerPrefs.GetInt("total_gold") - cost);
            setHeaderUI("gold", 0);
            return true;
        }
        else
            return false;
    }
}
