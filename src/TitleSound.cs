/*
 * Plays the logo sound, then switches to the looping main track when the logo ends.
 */
using UnityEngine;
using SyreVik.Framework;

public class TitleSound : MonoBehaviour
{
	void OnLogoEnter()
	{
    GameManager.GetFramework<AudioPlayer>().PlayAudio("logo");
  }

  void OnLogoEnd()
	{
    if (GameManager.GetFramework<AudioPlayer>().PlayingMusicClipName != "main")
      GameManager.GetFramework<AudioPlayer>().StopMusic();

    GameManager.GetFramework<AudioPlayer>().PlayMusic("main", true);
  }
}
