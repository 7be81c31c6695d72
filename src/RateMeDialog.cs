/*
 * Shows a rate prompt until the player chooses to rate, and remembers that choice under a saved
 * key where 1 means ask again. Start calls Init, which hides the dialog and loads or creates the
 * flag.
 */
using UnityEngine;

public class RateMeDialog : MonoBehaviour
{
	public static RateMeDialog	Instance;
	public GameObject			dialog;
	public string				package_name;

	#region private variables
	private string				ask_key = "need_ask";
	private bool				enable;
	private bool				need_ask;
	#endregion

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		Init();
	}

	public void Init()
	{
		enable = false;
		dialog.SetActive(false);

		if (PlayerPrefs.HasKey(ask_key))
		{
			need_ask = PlayerPrefs.GetInt(ask_key) == 1;
		}
		else
		{
			need_ask = true;
			PlayerPrefs.SetInt(ask_key, need_ask ? 1 : 0);
		}
	}

	public bool IsEnabled()
	{
		return enable;
	}

	public void EnableDialog(bool _enable)
	{
		enable = _enable;
		dialog.SetActive(enable);
	}

	public void AskRate()
	{
		// Once the player has rated, this keeps the dialog hidden.
		EnableDialog(need_ask);
	}

	public void RateLater()
	{
		EnableDialog(false);
	}

	public void RateNow()
	{
		need_ask = false;
		// Saves 0, so later AskRate calls keep the dialog hidden.
		PlayerPrefs.SetInt(ask_key, need_ask ? 1 : 0);
		Application.OpenURL("market://details?id=" + package_name);
		EnableDialog(false);
	}

	public void GoToRate()
	{
		// Unlike RateNow, this leaves the saved flag unchanged.
		Application.OpenURL("market://details?id=" + package_name);
		EnableDialog(false);
	}
}
