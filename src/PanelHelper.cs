/*
 * Exposes the Text that Score fills with the XP award label.
 */
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;

public class PanelHelper : MonoBehaviour {

	public Text great; 

	void Start () {
		
	}
	

	void FixedUpdate () {

	}
}
