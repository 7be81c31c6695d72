/*
 * Turns a sprite-based on-screen button into a touch control. Touch-down takes focus and shows the
 * pressed sprite. Moves swap the pressed and normal sprites depending on whether the touch is
 * still over the collider. Touch-up releases focus and, if the point is still inside, plays the
 * click sound and runs the action chosen by type. Music and Sounds radio buttons read their state
 * from AudioController and show enabled or disabled sprites, while other types switch scenes, open
 * store pages or start a purchase.
 */
using UnityEngine;
using com.adlibr.admobadlib;

public class ButtonController : InputBase
{
	public enum Button
	{
		Sounds,
		Music,
		PlayContours,
		Settings,
		Pause,
		Resume,
		Menu,
		Restart,
		Purchase,
		PlayColoring,
		ButtonHelp,
		PlayColorMixing,
		PlayCarte,
		ButtonRate,
		ButtonMoreGames
	};
	/// <summary>
	/// Selects the handler in OnButtonPress; ButtonHelp is instead handled in OnTouchDown and
	/// OnTouchUp.
	/// </summary>
	public Button type = Button.Sounds;
	/// <summary>
	/// Indexed by ButtonState, so a radio button needs four sprites in enum order; a non-radio
	/// button reads only indices 0 and 1.
	/// </summary>
	public Sprite[] sprites;
	public bool radio = false;
	public AudioClip click_sound;
	
	private SpriteRenderer button_renderer;
	/// <summary>
	/// Only changes which sprite a radio button shows; it never blocks a press.
	/// </summary>
	public bool is_enabled = true;
	
	void Awake()
	{
		// Fetched in Awake so that Init, run from Start or called by other code, can already set
		// the sprite.
		button_renderer = gameObject.GetComponent<SpriteRenderer>();
	}
	
	void Start ()
	{
		Init();
	}
	
	public void Init ()
	{
		
		// Only Music and Sounds radio buttons sync with AudioController; other radio buttons keep
		// their current is_enabled.
		if (radio)
		{
			if (type == Button.Music) 
				SwitchRadio(AudioController.IsMusicEnabled());
			else if (type == Button.Sounds)
				SwitchRadio(AudioController.IsSoundsEnabled());
		}
		
		ButtonUp();
	}

	public void SetButtonState (bool enable)
	{
		this.is_enabled = enable;
		ButtonUp();
	}
	
	/// <summary>
	/// Updates the state without redrawing; Init calls ButtonUp afterwards.
	/// </summary>
	void SwitchRadio (bool enable) 
	{
		this.is_enabled = enable;
	}
	
	public void SoundsButton ()
	{
		// Flips the setting, then reads it back so the sprite matches what AudioController stored.
		AudioController.EnableSounds(!AudioController.IsSoundsEnabled());
		SetButtonState(AudioController.IsSoundsEnabled());
	}
	
	public void MusicButton ()
	{
		AudioController.EnableMusic(!AudioController.IsMusicEnabled());
		SetButtonState(AudioController.IsMusicEnabled());
	}
	
	public void ButtonRate(){
		Application.OpenURL("market://details?id=com.examplestudio.coloring4in1");
	}
	
	public void ButtonMoreGames(){
		Application.OpenURL("market://search?q=pub:Example+Studio+Games");
	}
	
	public void HelpButton(){
		Coloring.Instance.ButtonHelpDown();
	}
	
	public void PlayButtonContours()
	{	
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Contours);
		GameManager.Instance.RadioShowBanner = false;
	}
	
	public void PlayCarteButton()
	{	
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Carte);
		GameManager.Instance.RadioShowBanner = false;
	}
	
	public void PlayColoringButton()
	{	
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Coloring);
		GameManager.Instance.RadioShowBanner = false;
	}
	
	public void PlayColorMixingButton()
	{	
		GameManager.Instance.LayoutTransition(GameManager.Scenes.ColorMixing);
		GameManager.Instance.RadioShowBanner = false;
	}
	
	public void SettingsButton()
	{
	
	}
	
	public void MenuButton()
	{
		// Kills every running tween before the layout changes.
		DG.Tweening.DOTween.Kill();
		ManagerGoogle.Instance.ShowSmallBanner();
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
	}
	
	public void PauseButton()
	{
		
	}
	
	public void ResumeButton()
	{
	}
	
	public void RestartButton()
	{
	}
	
	public void PurchaseButton()
	{
		ManagerGoogle.Purchase("admob");
	}
	
	public void OnButtonPress ()
	{
		// A missing click sound only logs a warning; the action below still runs.
		if (click_sound != null)
		{
			AudioController.PlaySound(click_sound);
		}
		else
		{
			print ("WARNING: Click sound is not attached to button '" + gameObject.name + "'");
		}
		
		// Types with no case here, such as ButtonHelp, do nothing on release.
		switch (type)
		{
			case Button.Sounds: SoundsButton(); break;
			case Button.Music: MusicButton(); break;
			case Button.PlayContours: PlayButtonContours(); break;
			case Button.Settings: SettingsButton(); break;
			case Button.Menu: MenuButton(); break;
			case Button.Pause: PauseButton(); break;
			case Button.Resume: ResumeButton(); break;
			case Button.Restart: RestartButton(); break;
			case Button.Purchase: PurchaseButton(); break;
			case Button.ButtonMoreGames: ButtonMoreGames(); break;
			case Button.ButtonRate: ButtonRate(); break;
			case Button.PlayColoring: PlayColoringButton(); break;
			case Button.PlayColorMixing: PlayColorMixingButton(); break;
			case Button.PlayCarte: PlayCarteButton(); break;
		}
	}
	
	public void ButtonDown()
	{	
		if (radio)
		{
			button_renderer.sprite = is_enabled ? sprites[(int)ButtonState.Enabled_Down] : sprites[(int)ButtonState.Disabled_Down];
		}
		else
		{
			button_renderer.sprite = sprites[(int)ButtonState.Enabled_Down];
		}
		
	}
	
	public void ButtonUp()
	{
		if (radio)
		{
			button_renderer.sprite = is_enabled ? sprites[(int)ButtonState.Enabled_Normal] : sprites[(int)ButtonState.Disabled_Normal];
		}
		else
		{
			button_renderer.sprite = sprites[(int)ButtonState.Enabled_Normal];
		}
	}
	
	public override bool OnTouchDown(Vector2 point)
	{
		focus = true;
		// Focus is set both locally and with InputManager; OnTouchUp clears both.
		InputManager.Instance.SetFocus(GetComponent<InputBase>());
		ButtonDown();
		// Help starts on press and is paired with ButtonHelpUp on release.
		if(type == Button.ButtonHelp)
			HelpButton();
		return true;
	}
	
	public override bool OnTouchUp(Vector2 point)
	{
		if (focus)
		{
			focus = false;
			InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
			ButtonUp();
			if(type == Button.ButtonHelp)
				Coloring.Instance.ButtonHelpUp();
			// The action fires only if the release point lies on this collider, so dragging off
			// before lifting cancels it.
			if (collider2D.OverlapPoint(point))
			{
				OnButtonPress();
			}
		}
		return true;
	}
	
	public override bool OnTouchMove(Vector2 point)
	{
		if (focus)
		{
			// The pressed look follows whether the touch is inside the collider.
			if (collider2D.OverlapPoint(point))
			{
				ButtonDown();
			}
			else 
			{
				ButtonUp();
			}
		}
		return true;
	}
	
	public override bool OnTouchExit(Vector2 point)
	{
		// Clearing focus here makes a later OnTouchUp skip the action.
		focus = false;
		ButtonUp();
		return true;
	}
}

/// <summary>
/// Each value is an index into ButtonController.sprites.
/// </summary>
public enum ButtonState
{
	Enabled_Normal = 0,
	Enabled_Down,
	Disabled_Normal,
	Disabled_Down
};
