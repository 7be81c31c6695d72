/*
 * After Init starts its coroutine, waits two seconds, then asks GameManager to switch to the menu
 * scene.
 */
using UnityEngine;
using System.Collections;

public class SplashController : BaseController
{
	public	static BaseController	Instance;
	
	private void Awake()
	{
		Instance = this;
	}
	
	IEnumerator NextScene()
	{
		yield return new WaitForSeconds(2.0f);
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
	}

	public override void Init ()
	{
		StartCoroutine(NextScene());
	}
}
