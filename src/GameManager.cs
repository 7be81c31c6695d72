using UnityEngine;

/// <summary>
/// Starts the game and switches the screens: one controller per scene, shown one at a time.
/// RadioShowBanner and TimeShowBanner hold the fullscreen ad rule of the games.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public enum Scenes
	{
		Splash,
		Menu,
		Contours,
		Carte,
		Coloring,
		ColorMixing
	};

	// Indexed by Scenes.
	public BaseController[] controllers;

	public bool RadioShowBanner;
	public int TimeShowBanner;

	private BaseController current;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		InputManager.Instance.Init();
		ManagerGoogle.Instance.Init();
		LayoutTransition(Scenes.Splash);
	}

	private void Update()
	{
		InputManager.Instance.Process();
		if (current != null)
			current.Process();
	}

	/// <summary>
	/// Releases and hides the current screen, then shows and inits the new one. A screen may
	/// transition to itself to load its next level.
	/// </summary>
	public void LayoutTransition(Scenes scene)
	{
		if (current != null)
		{
			current.Release();
			current.self.SetActive(false);
		}
		current = controllers[(int)scene];
		current.self.SetActive(true);
		current.Init();
	}
}
