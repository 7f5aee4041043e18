/*
 * Plays the end-of-level results screen and pays out the level's rewards. Start reads GameStatus
 * from PlayerPrefs and runs one of two coroutines, ShowMissionComplete or GameOver, which pop
 * panels in and count numbers up, while Update fills the XP bar after a completed level. Reward,
 * score and XP values come from PlayerPrefs keys set elsewhere. collectReward or Continue credits
 * them to the GameController, and reset then deletes those keys and destroys this object.
 * doublerewardBtn subscribes to the rewarded-video callback, and a completed video sets counter to
 * 2, which collectReward multiplies into every payout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameUp : MonoBehaviour {
	public GameObject Title;
	public GameObject ScoreObject;
	public GameObject BonusObject;
	public GameObject RewardPanel;
	public GameObject ContinueBtn;
	public GameObject DoubleRewardBtn;
	public GameController GameC;
	public Text LevelRewardCash;
	public Text LevelRewardGold;
	public Text BonusRewardCash;
	public Text XPReward;
	public Text XPNeededTxt;
	public Text LvLTxt;
	public Text ScoreTxt;
	public int cashreward;
	public int goldreward;
	public int bonus;
	public int xp;
	public int score;
	private string series;
	public Image xpBar;
	public GameObject CollectButtton;
	public ParticleSystem LvLParticles;
	/// <summary>
	/// Value the XP bar currently shows; Update raises it by one per half second, starting from
	/// whatever the inspector gives it.
	/// </summary>
	public int xpBoost;
	/// <summary>
	/// XP earned this level, read from XpReward in Start; the bar animation stops once xpBoost
	/// reaches it.
	/// </summary>
	public int targetXp;
	bool isBoost=false;
	public GameObject messageBox;
	public AudioSource audioSource;
	public AudioSource audioSource2;
	public AudioClip LevelTitle;
	public AudioClip hitSound;
	public AudioClip TypeWriteSound;
	/// <summary>
	/// Displayed running totals for the count-up loops; each loop ends when its total equals the
	/// target.
	/// </summary>
	int totalScore=0;
	int totalBonus=0;
	int TotalCashReward=0;
	/// <summary>
	/// Reward multiplier used by collectReward: 1 by default, 2 after a completed rewarded video.
	/// </summary>
	int counter = 1;
	/// <summary>
	/// Float accumulator behind the count-ups, because MoveTowards steps are fractional; it starts
	/// at 0 from this initializer for the score count.
	/// </summary>
	float tempVal =0.0f;
	/// <summary>
	/// Accumulates frame time in Update so the XP bar advances once per 0.5 seconds.
	/// </summary>
	float timer =0.0f;


	void OnEnable(){
		if (LvLParticles != null){
			// Stop(true) also stops child particle systems, so the level-up burst stays off until
			// Update plays it.
			LvLParticles.Stop (true);
		}
	}

	/// <summary>
	/// Hides every results element, then reveals them in sequence: each one starts at double size
	/// and eases back, and the numbers count up at 700 units per second. For example, a score of
	/// 1400 takes about two seconds. Once the buttons are visible, it waits one second and notifies
	/// AdsManager.OnGamePause.
	/// </summary>
	public IEnumerator ShowMissionComplete (int score,int bonus,int RewardCash){
		Title.SetActive (false);
		ScoreObject.SetActive (false);
		BonusObject.SetActive (false);
		RewardPanel.SetActive (false);
		ContinueBtn.SetActive (false);
		DoubleRewardBtn.SetActive (false);
		yield return new WaitForSeconds (1f);

		audioSource.PlayOneShot (LevelTitle);
		Title.transform.localScale = Vector3.one * 2.0f;
		Title.SetActive (true);
		LeanTween.scale (Title, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);

		audioSource.PlayOneShot (hitSound);

		yield return new WaitForSeconds (0.5f);
		ScoreObject.transform.localScale = Vector3.one * 2.0f;
		ScoreObject.SetActive (true);
		LeanTween.scale (ScoreObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
		while (totalScore != score) {
			// The ticking clip on audioSource2 only starts while audioSource is silent, so it is
			// held back while the title or hit clip is still sounding.
			if (!audioSource.isPlaying)
				audioSource2.PlayOneShot (TypeWriteSound);
			
			tempVal = Mathf.MoveTowards (tempVal, score, 700*Time.deltaTime);
			// Casting truncates, but MoveTowards lands exactly on the integer target, so the loop
			// ends once tempVal reaches the target.
			totalScore = (int)tempVal;
			ScoreTxt.text = "" + totalScore;

			yield return  null;
		}
			
		yield return new WaitForSeconds (0.5f);
		audioSource.PlayOneShot (hitSound);

		BonusObject.transform.localScale = Vector3.one * 2.0f;
		BonusObject.SetActive (true);
		LeanTween.scale (BonusObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
		// Reset so the bonus count starts from zero rather than from the final score value.
		tempVal = 0.0f;
		while (totalBonus != bonus) {
			if (!audioSource.isPlaying)
				audioSource2.PlayOneShot (TypeWriteSound);
			
			tempVal = Mathf.MoveTowards (tempVal, bonus, 700*Time.deltaTime);
			totalBonus = (int)tempVal;
			BonusRewardCash.text = "" + totalBonus;
			yield return null;
		}
		yield return new WaitForSeconds (0.5f);
		audioSource.PlayOneShot (hitSound);

		RewardPanel.transform.localScale = Vector3.one * 2.0f;
		RewardPanel.SetActive (true);
		LeanTween.scale (RewardPanel, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);

		tempVal = 0.0f;
		while (TotalCashReward != RewardCash) {
			if (!audioSource.isPlaying)
				audioSource2.PlayOneShot (TypeWriteSound);

			tempVal = Mathf.MoveTowards (tempVal, RewardCash, 700*Time.deltaTime);
			TotalCashReward = (int)tempVal;
			LevelRewardCash.text = "" + TotalCashReward;
			yield return null;
		}
			
		yield return new WaitForSeconds (0.5f);
		audioSource.PlayOneShot (hitSound);
		ContinueBtn.transform.localScale = Vector3.one * 2.0f;
		ContinueBtn.SetActive (true);
		// Both buttons settle at half scale rather than full scale.
		LeanTween.scale (ContinueBtn, new Vector3 (0.5f, 0.5f, 0.5f), 0.5f).setEase (LeanTweenType.easeOutBack);
	
		yield return new WaitForSeconds (0.5f);
		audioSource.PlayOneShot (hitSound);
		DoubleRewardBtn.transform.localScale = Vector3.one * 2.0f;
		DoubleRewardBtn.SetActive (true);
		LeanTween.scale (DoubleRewardBtn, new Vector3 (0.5f, 0.5f, 0.5f), 0.5f).setEase (LeanTweenType.easeOutBack);

		yield return new WaitForSeconds (1f);
		if (AdsManager.Instance)
			AdsManager.Instance.OnGamePause ();

		yield return null;

	}

	/// <summary>
	/// Same pop-in and count-up sequence as ShowMissionComplete, but without the reward panel or
	/// the double-reward button, and with a shorter 0.2 second pause before Continue appears. It
	/// ends by calling AdsManager.OnGameFail.
	/// </summary>
	public IEnumerator GameOver (int score,int bonus){
		Title.SetActive (false);
		ScoreObject.SetActive (false);
		BonusObject.SetActive (false);
		ContinueBtn.SetActive (false);

		yield return new WaitForSeconds (0.5f);

		audioSource.PlayOneShot (LevelTitle);
		Title.transform.localScale = Vector3.one * 2.0f;
		Title.SetActive (true);
		LeanTween.scale (Title, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);

		yield return new WaitForSeconds (0.5f);
		audioSource.PlayOneShot (hitSound);
		ScoreObject.transform.localScale = Vector3.one * 2.0f;
		ScoreObject.SetActive (true);
		LeanTween.scale (ScoreObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
		while (totalScore != score) {
			if (!audioSource.isPlaying)
				audioSource2.PlayOneShot (TypeWriteSound);
			
			tempVal = Mathf.MoveTowards (tempVal, score, 700*Time.deltaTime);
			totalScore = (int)tempVal;
			ScoreTxt.text = "" + totalScore;

			yield return  null;
		}
			
		BonusObject.transform.localScale = Vector3.one * 2.0f;
		BonusObject.SetActive (true);
		LeanTween.scale (BonusObject, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
		tempVal = 0.0f;
		while (totalBonus != bonus) {
			if (!audioSource.isPlaying)
				audioSource2.PlayOneShot (TypeWriteSound);
			
			tempVal = Mathf.MoveTowards (tempVal, bonus, 700*Time.deltaTime);
			totalBonus = (int)tempVal;
			BonusRewardCash.text = "" + totalBonus;
			yield return null;
		}
		yield return new WaitForSeconds (0.2f);
		audioSource.PlayOneShot (hitSound);

		ContinueBtn.transform.localScale = Vector3.one * 2.0f;
		ContinueBtn.SetActive (true);
		LeanTween.scale (ContinueBtn, new Vector3 (0.5f, 0.5f, 0.5f), 0.5f).setEase (LeanTweenType.easeOutBack);

		yield return new WaitForSeconds (1f);
		if (AdsManager.Instance)
			AdsManager.Instance.OnGameFail ();
		yield return null;

	}

	void Start () {
		// Creates the Review and ReviewCount keys on first run, so the increment at the end of
		// Start reads 0 on the first run.
		if(!PlayerPrefs.HasKey("Review")) {
			PlayerPrefs.SetString("Review", "NotDone");
		}
		if(!PlayerPrefs.HasKey("ReviewCount")) {
			PlayerPrefs.SetInt("ReviewCount" , 0);
		}

		GameC = FindObjectOfType<GameController> ();
		// GameStatus selects the screen. "GameUp" shows the reward flow with XP, "GameOver" shows
		// score and bonus only, and any other value leaves the screen idle.
		if (PlayerPrefs.GetString ("GameStatus").Equals ("GameUp")) {
			LevelRewardGold.text = PlayerPrefs.GetInt ("GoldReward").ToString();
			BonusRewardCash.text = PlayerPrefs.GetInt ("LevelBonus").ToString();
			StartCoroutine(
				ShowMissionComplete (PlayerPrefs.GetInt ("PlayerGameScore"),
					PlayerPrefs.GetInt ("LevelBonus"),
					PlayerPrefs.GetInt ("CashReward")));
			// The level number is read from a key built as GPSeason + GPSeries + "_Level".
			AdsManager.Instance.SetEvent("LevelStatusComplete  "+PlayerPrefs.GetString("GPSeries")+" Level "+ PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+
			                                                              PlayerPrefs.GetString("GPSeries")+"_Level").ToString());
			// XP is handed to the GameController at once. The bar animation below only displays
			// it, reading nextTargetXp and currentLvl afterwards.
			GameC.UpdateXP (PlayerPrefs.GetInt("XpReward"));
			isBoost=true;
			targetXp=PlayerPrefs.GetInt("XpReward");
			XPNeededTxt.text = PlayerPrefs.GetInt("XpReward").ToString()+"/"+GameC.nextTargetXp.ToString();
			// Collect stays hidden until the XP bar has reached targetXp or the level threshold.
			CollectButtton.SetActive(false);
		}else if (PlayerPrefs.GetString ("GameStatus").Equals ("GameOver")) {
			BonusRewardCash.text = PlayerPrefs.GetInt ("LevelBonus").ToString();
			ScoreTxt.text = PlayerPrefs.GetInt ("PlayerGameScore").ToString();
			StartCoroutine(
				GameOver (PlayerPrefs.GetInt ("PlayerGameScore"),
					PlayerPrefs.GetInt ("LevelBonus")));
			AdsManager.Instance.SetEvent("LevelStatus : Game Over :"+PlayerPrefs.GetString("GPSeries")+" Level "+ PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+
			                                                              PlayerPrefs.GetString("GPSeries")+"_Level").ToString());
		}
			
		PlayerPrefs.SetInt("ReviewCount", PlayerPrefs.GetInt("ReviewCount") + 1);
	}

	/// <summary>
	/// While isBoost is set, ticks the bar every half second. For example, with targetXp 3 and
	/// nextTargetXp 10, after 1.5 seconds xpBoost is 3, the fill is 0.3 and Collect appears.
	/// </summary>
	void Update () {
		if(isBoost==true)
		{
			timer+=Time.deltaTime;
			if (timer >= 0.5f)
			{
				timer = 0.0f;
				xpBoost+=1;
				// Multiplying by 1f forces float division; integer division would leave the fill
				// at 0 until the bar is full.
				xpBar.fillAmount= (xpBoost*1f)/GameC.nextTargetXp;
				XPReward.text="LvL "+GameC.currentLvl.ToString();
				XPNeededTxt.text=xpBoost.ToString()+"/"+GameC.nextTargetXp.ToString();
				// Reaching the level threshold stops the animation, even before targetXp, and
				// shows Collect.
				if(xpBoost>=GameC.nextTargetXp)
				{
					xpBar.fillAmount= 1f;
					isBoost=false;
					CollectButtton.SetActive(true);
					LvLParticles.Play(true);
					XPReward.text="LvL "+GameC.currentLvl.ToString();
				}
				if(xpBoost>=targetXp)
				{
					xpBoost=targetXp;
					isBoost=false;
					CollectButtton.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Credits cash plus bonus, gold and score, each times counter. For example, with CashReward
	/// 200, LevelBonus 50 and counter 2, UpdateCash receives 500. It then clears isOver, shows an
	/// interstitial and tears down through reset.
	/// </summary>
	public void collectReward () {
		// counter is 1 normally and 2 after one completed video; the bonus is multiplied as
		// doubleReward shows it.
		GameC.UpdateCash(PlayerPrefs.GetInt("CashReward")*counter+PlayerPrefs.GetInt("LevelBonus")*counter);
		GameC.UpdateGold(PlayerPrefs.GetInt("GoldReward")*counter);
		GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore")*counter);

		GamePlayController.isOver=false;
		AdsManager.Instance.ShowAdmobInterstetials ();
		reset ();
	}

	/// <summary>
	/// Shows a message for the given result string. Only "completed" changes state: it sets counter
	/// and redraws the four values at their doubled amounts.
	/// </summary>
	public void doubleReward(string msg){
		messageBox.SetActive (true);
		if(msg.Equals("failed"))
		{
			messageBox.GetComponent<MessageBoxSady>().UpdateMessage("failed! reward can't be doubled.");
		}else if(msg.Equals("completed"))
		{
			messageBox.GetComponent<MessageBoxSady>().UpdateMessage("congrats! reward has been doubled.");
			// The reward is doubled once, however many videos are completed.
			counter = 2;
			LevelRewardCash.text = (PlayerPrefs.GetInt ("CashReward")*counter).ToString();
			LevelRewardGold.text = (PlayerPrefs.GetInt ("GoldReward")*counter).ToString();
			BonusRewardCash.text = (PlayerPrefs.GetInt ("LevelBonus") * counter).ToString();
			ScoreTxt.text = (PlayerPrefs.GetInt("PlayerGameScore")*counter).ToString();
		}else if(msg.Equals("incomplete"))
		{
			messageBox.GetComponent<MessageBoxSady>().UpdateMessage("Interupted! reward can't be doubled");
		}

	}

	void doublerewardBtnCallBack(RewardVideoResults result,RewardType type,int rewardAmmount)
	{
			// The handler unsubscribes on every result, so each button press subscribes it once.
			AdsManager.Instance.OnRewardedVideoCallBack -=doublerewardBtnCallBack;
			// Only a completed video doubles the reward; Skipped and Failed leave counter
			// unchanged.
			if(result.Equals(RewardVideoResults.Completed))
			{
				doubleReward("completed");
			}else if(result.Equals(RewardVideoResults.Skipped))
			{

			}else if (result.Equals(RewardVideoResults.Failed))
			{
				
			}
	}
	/// <summary>
	/// Subscribing before showing the video ensures the result reaches doublerewardBtnCallBack.
	/// RewardType.Cash and 100 are passed through to AdsManager as they are.
	/// </summary>
	public void doublerewardBtn(){
		if (AdsManager.Instance) {
			AdsManager.Instance.OnRewardedVideoCallBack += doublerewardBtnCallBack;
			AdsManager.Instance.ShowUnityAds_RewardedVideo (RewardType.Cash, 100);
		}
	}

	/// <summary>
	/// Credits only the bonus and the score, not CashReward or GoldReward, and notifies
	/// AdsManager.OnLoading before tearing down.
	/// </summary>
	public void Continue () {
		GameC.UpdateCash(PlayerPrefs.GetInt("LevelBonus"));
		GameC.UpdateScore(PlayerPrefs.GetInt("PlayerGameScore"));
		if(AdsManager.Instance)
			AdsManager.Instance.OnLoading ();
		
		GamePlayController.isOver=false;

		reset ();
	}

	/// <summary>
	/// Broadcasts UpdateRecords before deleting the reward keys. With GameStatus removed, a later
	/// instance's Start takes neither branch until the key is set again.
	/// </summary>
	void reset(){
		updateAchAndTasks ();
		PlayerPrefs.DeleteKey ("CashReward");
		PlayerPrefs.DeleteKey ("GoldReward");
		PlayerPrefs.DeleteKey ("LevelBonus");
		PlayerPrefs.DeleteKey ("GameStatus");
		PlayerPrefs.DeleteKey ("XpReward");
		PlayerPrefs.DeleteKey ("PlayerGameScore");
		Destroy (gameObject);
	}
	void updateAchAndTasks(){
		// BroadcastMessage calls UpdateRecords on every component in the GameController's object
		// and its children.
		GameC.gameObject.BroadcastMessage ("UpdateRecords");
	}
}
