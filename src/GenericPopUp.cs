/*
 * Shows a one-button popup whose title, text, button label and action string are filled in by
 * setPopUp. Pressing the button plays a click, runs whatever the action string selects, then
 * destroys the popup. Sounds play only when the Sounds preference is "True".
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericPopUp : MonoBehaviour {
	public Text title;
	public Text msg;
	public Text buttonText;
	public string action;
	public AudioClip clicked;
	public AudioClip popupSound;

	void Start () {
		Sound (popupSound);
	}

	void Sound(AudioClip aud){
		// Reads the preference on every call, so a change to the setting applies to the next
		// sound.
		if(PlayerPrefs.GetString("Sounds").Equals("True")){
			GetComponent<AudioSource> ().PlayOneShot (aud);
		}
	}

	/// <summary>
	/// Must be called before the button is pressed, because PopUpAction compares action with Equals
	/// and needs it set.
	/// </summary>
	public void setPopUp(string label,string des,string btnText,string act){
		action = act;
		title.text = label;
		msg.text = des;
		buttonText.text = btnText;
	}

	public void PopUpAction(){
		Sound (clicked);
		if (action.Equals ("ok")) {
			
		}else if (action.Equals ("PolicyYes")) {
			PlayerPrefs.SetFloat("PolicyAgreed",1);
		}else if (action.Equals ("energyPurchase")) {
			GameController GC = FindObjectOfType<GameController> ();
			// Energy is added only when buyFromCash reports that the 100 cash was spent.
			if (GC.buyFromCash (100))
				GC.EnergyAdd (1);
		}else if (action.Equals ("RewardedVideo")) {
			FindObjectOfType<GameController> ().freeCashButton ();
		}

		if(action.Equals("quit")){
			Debug.Log("quit from application");
			Application.Quit();
		}else if (action.Equals ("BuyGun")) {
		} else if (action.Equals ("Upgrade")) {

		} else if (action.Equals ("NotEnoughCash")) {
			closePopUp ();
		} else if (action.Equals ("NotEnoughGold")) {
			closePopUp ();
		} else if (action.Equals ("AlreadyUpgraded")){
			closePopUp ();
		} else if (action.Equals ("UnLimitedEngery")) {

		}else if(action.Equals("InAppPurchaseOffer")){


		}else if (action.Equals ("RemoveAds")) {

		}
	
		// Every action, including quit, ends here, so the popup always destroys itself after one
		// press.
		closePopUp ();
	}
		
	public void closePopUp(){
		Destroy (gameObject);
	}
}
