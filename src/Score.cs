/*
 * Counts taps on this object. Awake restores the count and the award flags in stj from
 * PlayerPrefs, and each completed tap writes both back. FixedUpdate checks the count every physics
 * step. It shows a panel once per threshold, reports achievements and reloads the interstitial ad.
 * Start makes Play Games the Social platform before any report. The Next button closes the panel
 * and shows the loaded interstitial. The ads button adds 200 to the count when a rewarded video is
 * watched to the end.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GoogleMobileAds.Api;

/// <summary>
/// Save writes this to JSON and Awake reads it back, both under the key "sv".
/// </summary>
[Serializable]
public class SaveToJson
{
	private bool Sound = true;
	/// <summary>
	/// Holds one award flag per threshold, so each panel is shown only once; this class uses
	/// indices 1 to 14.
	/// </summary>
	public bool[] Aciv = new bool[15];
}

public class Score : MonoBehaviour {

	public Text score;
	/// <summary>
	/// Running tap total. It is stored under "cv" through an int cast, shown in the score text and
	/// compared against every threshold.
	/// </summary>
	public long count;

	/// <summary>
	/// Every flag starts false; Awake swaps in the saved copy when one exists.
	/// </summary>
	public SaveToJson stj = new SaveToJson();

	/// <summary>
	/// Each achievementN is reported at the threshold guarded by stj.Aciv[N], and achievement14
	/// goes with the first threshold of 50.
	/// </summary>
	string leaderboard = "LEADERBOARD_ID";
	string achievement1 = "ACHIEVEMENT_1_ID";
	string achievement2 = "ACHIEVEMENT_2_ID";
	string achievement3 = "ACHIEVEMENT_3_ID";
	string achievement4 = "ACHIEVEMENT_4_ID";
	string achievement5 = "ACHIEVEMENT_5_ID";
	string achievement6 = "ACHIEVEMENT_6_ID";
	string achievement7 = "ACHIEVEMENT_7_ID";
	string achievement8 = "ACHIEVEMENT_8_ID";
	string achievement9 = "ACHIEVEMENT_9_ID";
	string achievement10 = "ACHIEVEMENT_10_ID";
	string achievement11 = "ACHIEVEMENT_11_ID";
	string achievement12 = "ACHIEVEMENT_12_ID";
	string achievement13 = "ACHIEVEMENT_13_ID";
	string achievement14 = "ACHIEVEMENT_14_ID";

    public GameObject AdsBttn;

	public GameObject GreatPanel;

	public GameObject ClickSound;
	public GameObject GreenSound;
	public GameObject RedSound;
	public GameObject XpSound;

	public GameObject Stars;
	public GameObject NextBttn;

	/// <summary>
	/// Ad unit ids for the bottom banner and for the interstitial that the Next button shows.
	/// </summary>
	private const string banner = "BANNER_AD_UNIT_ID";
	private const string every100ad = "INTERSTITIAL_AD_UNIT_ID";

	private InterstitialAd ad;
	/// <summary>
	/// Count at which FixedUpdate last rebuilt the interstitial, so it rebuilds only once per
	/// value; it starts at zero each run and is not saved.
	/// </summary>
	private long adLoadedAt;

	void Awake()
	{
        if (!PlayerPrefs.HasKey("cv"))
        {
            PlayerPrefs.SetInt("cv", (int)count);
        }
        else 
        {
            count = PlayerPrefs.GetInt("cv");
        }

		// Loading the flags here, before the first FixedUpdate, keeps panels for thresholds
		// already passed from showing again.
		if(!PlayerPrefs.HasKey("sv")){
			PlayerPrefs.SetString("sv", JsonUtility.ToJson(stj));
		}else{
			stj = JsonUtility.FromJson<SaveToJson>(PlayerPrefs.GetString("sv"));
		}
	}           

	void Start()
	{
		// Activate makes Play Games the Social platform, so the later ReportProgress and
		// ReportScore calls go to it; the sign-in result is ignored.
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {});


		var bannerView = new BannerView(banner, AdSize.SmartBanner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());

		// Loads the interstitial in advance so OnClickNextBttn has one to show.
		ad = new InterstitialAd(every100ad);
		ad.LoadAd(new AdRequest.Builder().Build());
	}

	void OnMouseDown()
	{
		// Press lowers the object 0.06 units and release raises it the same amount, so each press
		// and release pair leaves it where it began.
		RedSound.GetComponent<AudioSource>().Play();
		gameObject.transform.Translate(Vector2.down * 0.06f);
	}

	void OnMouseUp()
	{
		GreenSound.GetComponent<AudioSource>().Play();
        gameObject.transform.Translate(Vector2.up * 0.06f);
	}


	/// <summary>
	/// Called by the Next button: hides the panel, stars and button that FixedUpdate showed, then
	/// shows the most recently loaded interstitial.
	/// </summary>
	public void OnClickNextBttn()
	{
		GreatPanel.SetActive(false);
		Stars.SetActive(false);
		NextBttn.SetActive(false);
		ad.Show();
	}

	void FixedUpdate()
	{
        score.text = count.ToString();
        // Checked every step, so the ads button is visible only while a rewarded video is ready.
        if (Advertisement.IsReady("rewardedVideo"))        
            AdsBttn.SetActive(true);        
        else
        AdsBttn.SetActive(false);
        // Each block opens the panel only while its flag is false, then sets the flag, but reports
        // 100 percent on every step while the count stays above the threshold. Several blocks can
        // fire in one step: a jump from 10 to 210 opens 50, 105 and 205 together, and the label
        // ends as "2000 XP!". Flags set here reach PlayerPrefs only when OnMouseUpAsButton next
        // calls Save.
        if (count >= 50)
		{
            if (!stj.Aciv[14])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "2000 XP!";
                Stars.SetActive(true);
                stj.Aciv[14] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement14, 100.0f, (bool success) => { });
		}
		if (count >= 105)
		{
            if (!stj.Aciv[1])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "1000 XP!";
                Stars.SetActive(true);
                stj.Aciv[1] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement1, 100.0f, (bool success) => { });
		}
		if (count >= 205)
			{
            if (!stj.Aciv[2])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "2000 XP!";
                Stars.SetActive(true);
                stj.Aciv[2] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement2, 100.0f, (bool success) => { });
		}
			
		if (count >= 305)
			{
            if (!stj.Aciv[3])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "3000 XP!";
                Stars.SetActive(true);
                stj.Aciv[3] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement3, 100.0f, (bool success) => { });
		}
			
		if (count >= 405)
			{
            if (!stj.Aciv[4])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "4000 XP!";
                Stars.SetActive(true);
                stj.Aciv[4] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement4, 100.0f, (bool success) => { });
		}
			
		if (count >= 505)
			{
            if (!stj.Aciv[5])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "5000 XP!";
                Stars.SetActive(true);
                stj.Aciv[5] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement5, 100.0f, (bool success) => { });
		}
			
		if (count >= 605)
			{
            if (!stj.Aciv[6])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "6000 XP!";
                Stars.SetActive(true);
                stj.Aciv[6] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement6, 100.0f, (bool success) => { });
		}
			
		if (count >= 705)
			{
            if (!stj.Aciv[7])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "7000 XP!";
                Stars.SetActive(true);
                stj.Aciv[7] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement7, 100.0f, (bool success) => { });
		}
			
		if (count >= 805)
			{
            if (!stj.Aciv[8])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "8000 XP!";
                Stars.SetActive(true);
                stj.Aciv[8] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement8, 100.0f, (bool success) => { });
		}
			
		if (count >= 905)
			{
            if (!stj.Aciv[9])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "9000 XP!";
                Stars.SetActive(true);
                stj.Aciv[9] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement9, 100.0f, (bool success) => { });
		}
			
		if (count >= 1005)
			{
            if (!stj.Aciv[10])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "10000 XP!";
                Stars.SetActive(true);
                stj.Aciv[10] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement10, 100.0f, (bool success) => { });
		}
			
		if (count >= 1105)
			{
            if (!stj.Aciv[11])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "11000 XP!";
                Stars.SetActive(true);
                stj.Aciv[11] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement11, 100.0f, (bool success) => { });
		}
			
		if (count >= 1205)
			{
            if (!stj.Aciv[12])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "12000 XP!";
                Stars.SetActive(true);
                stj.Aciv[12] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement12, 100.0f, (bool success) => { });
		}

		// The last threshold jumps from 1205 to 1505 and uses flag 13.
		if (count >= 1505)
		{
            if (!stj.Aciv[13])
            {
                GreatPanel.SetActive(true);
                XpSound.GetComponent<AudioSource>().Play();
                Stars.GetComponent<PanelHelper>().great.text = "20000 XP!";
                Stars.SetActive(true);
                stj.Aciv[13] = true;
                NextBttn.SetActive(true);
            }
			Social.ReportProgress(achievement13, 100.0f, (bool success) => { });
		}

		// Rebuilds the interstitial when the count ends in 30 past a hundred, such as 30, 130 or
		// 230. At 130, adLoadedAt becomes 130, so later steps skip the rebuild until the count
		// reaches 230.
		if (count > 0 && count % 100 == 30 && count != adLoadedAt)
		{
			adLoadedAt = count;
			ad.Destroy();
			ad = new InterstitialAd(every100ad);
			ad.LoadAd(new AdRequest.Builder().Build());
		}
	}

    /// <summary>
    /// Bound to the ads button. Only a video watched to the end adds 200 and stores "cv"; a skipped
    /// or failed one changes nothing, and stj is not saved here.
    /// </summary>
    public void OnClickAdsBttn()
    {
        ClickSound.GetComponent<AudioSource>().Play();
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        count += 200;
                        PlayerPrefs.SetInt("cv", (int) count);
                    }
                }
            });
        }
    }

	/// <summary>
	/// A completed click adds one, stores the count and the flags, and reports the new total to the
	/// leaderboard, ignoring the result.
	/// </summary>
	void OnMouseUpAsButton()
	{
		count += 1;

		PlayerPrefs.SetInt("cv", (int)count);

		Save();

        // A count of exactly 50 is also the first threshold, so a fresh interstitial is requested
        // as that panel opens; a reward that jumps past 50 skips this.
        if (count == 50)
        {
			ad.Destroy();
			ad = new InterstitialAd(every100ad);
			ad.LoadAd(new AdRequest.Builder().Build());
        }
		Social.ReportScore(count, leaderboard, (bool success) => { });
	}

	/// <summary>
	/// Writes stj as JSON under "sv", the key Awake reads.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetString("sv", JsonUtility.ToJson(stj));
	}
}
