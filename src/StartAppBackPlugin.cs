/*
 * Loads an ad at start; Escape quits unless the ad plugin handles the back press.
 */
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
	void Start()
	{
		StartApp.StartAppWrapper.loadAd();
	}

	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
			{
				exit();
			}
		}
	}

	void exit()
	{
		Application.Quit();
	}
}
