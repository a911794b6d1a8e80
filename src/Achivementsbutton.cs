/*
 * Acts as a button: pressing plays a click and lowers Back3 by 0.035, releasing raises it back,
 * and a full click opens the achievements screen.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class Achivementsbutton : MonoBehaviour {

	public GameObject Back3;
	public GameObject ClickSound;

	private void OnMouseDown()
	{
		ClickSound.GetComponent<AudioSource>().Play();
		Back3.transform.Translate(Vector2.down * 0.035f);
	}

	private void OnMouseUp()
	{
		Back3.transform.Translate(Vector2.up * 0.035f);
	}

	private void OnMouseUpAsButton ()
	{
		Social.ShowAchievementsUI();
	}



}
