/*
 * Pressing plays a click and lowers Back2 by 0.035 units, releasing raises it back, and a full
 * click opens the Play Games leaderboard screen.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class LeaderButton : MonoBehaviour {

	public GameObject Back2;
	public GameObject ClickSound;

	private void OnMouseDown()
	{
		ClickSound.GetComponent<AudioSource>().Play();
		Back2.transform.Translate(Vector2.down * 0.035f);
	}

	private void OnMouseUp()
	{
		Back2.transform.Translate(Vector2.up * 0.035f);
	}

	private void OnMouseUpAsButton ()
	{		
		PlayGamesPlatform.Instance.ShowLeaderboardUI ("LEADERBOARD_ID");
	}

}
