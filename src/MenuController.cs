/*
 * Starts the menu music, passing true, plays the bull clip through PlaySound, then initialises the
 * sound and music buttons.
 */
using UnityEngine;

public class MenuController : BaseController
{
	public static MenuController Instance;
	public ButtonController sounds_btn;
	public ButtonController music_btn;
	public AudioSource music;
	public AudioSource bull;
	private void Awake()
	{
		Instance = this;
	}

	public override void Init()
	{
		AudioController.PlayMusic(music, music.clip, true);
		AudioController.PlaySound(bull.clip);
		sounds_btn.Init();
		music_btn.Init();		
	}
		
}
