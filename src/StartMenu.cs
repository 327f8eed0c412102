/*
 * Runs a start menu with three buttons (Start, Control, Credit), driven by two players' axes.
 * Update skips all input during a short cooldown, moves the highlight with the vertical axes by
 * scaling the chosen button up by 10%, and passes the confirm axes to CheckActionButton. Action
 * then loads the game scene or opens or closes a popup, and Popup and KillPopup share the popup
 * and currentPopup state. Start must run before Update, because Update indexes the buttonReseted
 * entries that Start adds.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartMenu : MonoBehaviour {

	private const float wait = 0.2f;
	public AudioClip music;
	public GameObject ButtonControl;
	public GameObject ButtonCredit;
	public GameObject ButtonStart;
	public GUIText ButtonControlText;
	public GUIText ButtonCreditText;
	public GUIText ButtonStartText;
	public GUIText BackSaveText;
	public GUIText PressButton;
	public GameObject PopupCredits;
	public GameObject PopupControls;
	public GameObject Loading;
	private GameObject currentGameObject;
	/// <summary>
	/// Original local scale of the highlighted button, written back when the highlight leaves it.
	/// </summary>
	private Vector3 scale;
	/// <summary>
	/// Starting at wait means input is ignored for the first 0.2 seconds.
	/// </summary>
	private float lastAction = wait;
	/// <summary>
	/// Per-axis latch: an action fires above 0.5, and the axis must fall below 0.3 before it can
	/// fire again.
	/// </summary>
	private Dictionary<string, bool> buttonReseted;
	private bool popup;
	private GameObject currentPopup;
	private bool savePresent;

	// Use this for initialization
	void Start () 
	{
		currentGameObject = ButtonStart;
		scale = currentGameObject.transform.localScale;
		buttonReseted = new Dictionary<string, bool> ();
		buttonReseted.Add ("Horizontal1", true);
		buttonReseted.Add ("Horizontal2", true);
		buttonReseted.Add ("Vertical1", true);
		buttonReseted.Add ("Vertical2", true);
		buttonReseted.Add ("Action1", true);
		buttonReseted.Add ("Action2", true);
		buttonReseted.Add ("ChangeAxe1", true);
		buttonReseted.Add ("ChangeAxe2", true);
		buttonReseted.Add ("BackMenu", true);
		PopupCredits.SetActive (false);
		PopupControls.SetActive (false);
		popup = false;
		// Only the presence of the "Saved" key matters here, and it decides whether BackSaveText
		// is shown.
		savePresent = PlayerPrefs.HasKey("Saved");
		BackSaveText.gameObject.SetActive (savePresent);
		audio.clip = music;
		audio.loop = true;
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Cooldown: after a move sets lastAction to 0.2, about 12 frames at 60 fps skip the rest
		// of Update, confirm buttons included.
		lastAction -= Time.deltaTime;
		if (lastAction > 0)
		{
			return;
		}
		lastAction = 0;
		// DeleteAll clears every PlayerPrefs key, not only "Saved".
		if (Input.GetAxis ("BackMenu") > 0.5f && buttonReseted["BackMenu"] && savePresent)
		{
			PlayerPrefs.DeleteAll();
			savePresent = false;
			BackSaveText.gameObject.SetActive(savePresent);
		}
		else if (!buttonReseted["BackMenu"] && Input.GetAxis("BackMenu") < 0.3f)
		{
			buttonReseted["BackMenu"] = true;
		}

		CheckActionButton ();
		// A positive axis moves the highlight Credit→Control→Start, and a negative one moves it
		// back. Movement stops at either end without wrapping.
		if (Input.GetAxis ("Vertical1") > 0.1f || Input.GetAxis ("Vertical2") > 0.1f) 
		{
			if (currentGameObject == ButtonCredit) 
			{
				lastAction = wait;
				// The old button must get its size back before scale is overwritten with the new
				// button's size.
				ButtonCredit.transform.localScale = scale;
				currentGameObject = ButtonControl;
				scale = currentGameObject.transform.localScale;
				currentGameObject.transform.localScale = scale * 1.1f;
			}
			else if (currentGameObject == ButtonControl) 
			{
				lastAction = wait;
				ButtonControl.transform.localScale = scale;
				currentGameObject = ButtonStart;
				scale = currentGameObject.transform.localScale;
				currentGameObject.transform.localScale = scale * 1.1f;
			}
		}
		else if (Input.GetAxis ("Vertical1") < -0.1f || Input.GetAxis ("Vertical2") < -0.1f) 
		{
			if (currentGameObject == ButtonControl) 
			{
				lastAction = wait;
				ButtonControl.transform.localScale = scale;
				currentGameObject = ButtonCredit;
				scale = currentGameObject.transform.localScale;
				currentGameObject.transform.localScale = scale * 1.1f;
			}
			else if (currentGameObject == ButtonStart) 
			{
				lastAction = wait;
				ButtonStart.transform.localScale = scale;
				currentGameObject = ButtonControl;
				scale = currentGameObject.transform.localScale;
				currentGameObject.transform.localScale = scale * 1.1f;
			}
		}

	}

	private void Action()
	{
		// While a popup is open, any confirm closes it, whatever button is highlighted.
		if (!popup) 
		{
			if (currentGameObject == ButtonStart) 
			{
				ButtonControl.gameObject.SetActive (false);
				ButtonCredit.gameObject.SetActive (false);
				ButtonStart.gameObject.SetActive (false);
				ButtonControlText.gameObject.SetActive (false);
				ButtonCreditText.gameObject.SetActive (false);
				PressButton.gameObject.SetActive (false);
				ButtonStartText.gameObject.SetActive (false);
				BackSaveText.gameObject.SetActive (false);
				Loading.SetActive(true);
				audio.Stop();
				// The menu widgets are hidden and the music stopped before the "LudumDare26" scene
				// loads.
				UnityEngine.Application.LoadLevel("LudumDare26");
			}
			else if (currentGameObject == ButtonCredit) 
			{
				Popup (true);
			}
			else if (currentGameObject == ButtonControl) 
			{
				Popup (false);
			}
		} 
		else
		{
			KillPopup ();
		}
	}

	private void Popup(bool credits)
	{
		Debug.Log ("poup!");
		ButtonControl.gameObject.SetActive (false);
		ButtonCredit.gameObject.SetActive (false);
		ButtonStart.gameObject.SetActive (false);
		ButtonControlText.gameObject.SetActive (false);
		ButtonCreditText.gameObject.SetActive (false);
		ButtonStartText.gameObject.SetActive (false);
		BackSaveText.gameObject.SetActive (false);
		PressButton.gameObject.SetActive (false);
		if (credits)
			currentPopup = PopupCredits;
		else
			currentPopup = PopupControls;
		// currentPopup records which popup to hide later, in KillPopup.
		currentPopup.SetActive (true);
		popup = true;
	}

	private void KillPopup()
	{
		ButtonControl.gameObject.SetActive (true);
		ButtonCredit.gameObject.SetActive (true);
		ButtonStart.gameObject.SetActive (true);
		ButtonControlText.gameObject.SetActive (true);
		ButtonCreditText.gameObject.SetActive (true);
		ButtonStartText.gameObject.SetActive (true);
		// BackSaveText comes back only if a save still exists.
		BackSaveText.gameObject.SetActive (savePresent);
		currentPopup.SetActive (false);
		popup = false;
	}

	/// <summary>
	/// Each player's confirm axis is checked separately. If both cross 0.5 in the same frame,
	/// Action runs twice, so a popup would open and then close again.
	/// </summary>
	private void CheckActionButton()
	{
		if (Input.GetAxis("ChangeAxe1") > 0.5f && buttonReseted["ChangeAxe1"])
		{
			Action();
			buttonReseted["ChangeAxe1"] = false;
		}
		else if (!buttonReseted["ChangeAxe1"] && Input.GetAxis("ChangeAxe1") < 0.3f)
		{
			buttonReseted["ChangeAxe1"] = true;
		}
		
		if (Input.GetAxis("ChangeAxe2") > 0.5f && buttonReseted["ChangeAxe2"])
		{
			Action();
			buttonReseted["ChangeAxe2"] = false;
		}
		else if (!buttonReseted["ChangeAxe2"] && Input.GetAxis("ChangeAxe2") < 0.3f)
		{
			buttonReseted["ChangeAxe2"] = true;
		}
	}
}
