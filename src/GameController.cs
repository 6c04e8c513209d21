using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Multiplayer;



public class GameController : MonoBehaviour
{
    public bool GooglePlaySign;
	public bool GameOverB;
	public float playerSpeed = 25;
	public GameObject GameOverScreen;
	public GameObject IngameUI;
	public bool MusicsOn = true;
	public bool SoundsOn = true;
	public bool MainMenu;
	public Text FinalScore;
	public Text PlayerBestScore;
	public int BestScore;
	private int EndShown;

	public GameObject ErrorPanel;
	public Text errorText;
	public GameObject soundsOnImage;
	public GameObject musicsOnImage;
	public AudioSource MenuSounds;

	GameObject player;
	// Use this for initialization
	void Start ()
	{
        PlayGamesPlatform.Activate();

        int Score = PlayerPrefs.GetInt ("Player Score");
		if (PlayerPrefs.GetInt ("Sounds") == 0) {
			SoundsOn = true;
			MenuSounds.GetComponent<AudioSource> ().mute = false;
		} else {
			SoundsOn = false;
			MenuSounds.GetComponent<AudioSource> ().mute = true;
		}
		if (PlayerPrefs.GetInt ("Musics") == 0) {
			MusicsOn = true;
			GameObject.Find("Game").GetComponent<AudioSource>().Play ();
		} else {
			MusicsOn = false;
		}
		PlayerPrefs.Save ();
		BestScore = Score;

		GameOverB = true;
		player = GameObject.Find ("Player");
		player.GetComponent<PlayerController> ().PlayerSpeed = playerSpeed;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void setupOptions() {
		//music setup
		if (MusicsOn) {
			//set icon for on
			musicsOnImage.SetActive (false);
		} else {
			//set icon for off
			musicsOnImage.SetActive (true);
		}
		//sound setup
		if (SoundsOn) {
			//set icon for on
			soundsOnImage.SetActive (false);
		} else {
			//set icon for off
			soundsOnImage.SetActive (true);
		}
	}

	public void SetupMusic() {
		if(MusicsOn){
			//turn off
			MusicsOn=false;
			PlayerPrefs.SetInt("Musics",1);
			GameObject.Find("Game").GetComponent<AudioSource>().Stop ();
		} else {
			MusicsOn=true;
			GameObject.Find("Game").GetComponent<AudioSource>().Play ();
			PlayerPrefs.SetInt("Musics",0);
		}
		setupOptions ();
		PlayerPrefs.Save ();
	}

	public void SetupSound() {
		if(SoundsOn){
			SoundsOn=false;
			PlayerPrefs.SetInt("Sounds",1);
			MenuSounds.GetComponent<AudioSource>().mute=true;
		} else {
			SoundsOn=true;
			PlayerPrefs.SetInt("Sounds",0);
			MenuSounds.GetComponent<AudioSource>().mute=false;
		}
		setupOptions ();
		PlayerPrefs.Save ();
	}

	public void openStore() {
		//Links
		#if UNITY_ANDROID
		Application.OpenURL ("");
		#endif
		#if UNITY_IPHONE
		Application.OpenURL ("");
		#endif
	}

	public void openFacebook() {
		Application.OpenURL ("");
	}

	public void openHighscores() {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

	public void GameOver() {
		EndShown+=1;
		BestScore = PlayerPrefs.GetInt ("Player Score");
		int Playerscore = player.GetComponent<PlayerController> ().CoinsCollected;
		if (Playerscore > BestScore) {
			BestScore = player.GetComponent<PlayerController>().CoinsCollected;
			PlayerPrefs.SetInt ("Player Score", BestScore);
			PlayerPrefs.Save ();
			if (Playerscore>=10) {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_10", 100.0, (bool success) =>
                    {
                        // handle success or failure
                    });             
            }
                if (Playerscore >= 50)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_50", 100.0, (bool success) =>
                    {
                        // handle success or failure
                    });
                }
                if (Playerscore >= 100)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_100", 100.0, (bool success) =>
                    {
                        // handle success or failure
                    });
                }
                if (Playerscore >= 500)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_500", 100.0, (bool success) =>
                    {
                        // handle success or failure
                    });
                }
                if (Playerscore >= 1000)
                {
                    Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1000", 100.0, (bool success) =>
                    {
                        // handle success or failure
                    });
                }
            }
            

            Social.ReportScore(Playerscore, "YOUR_LEADERBOARD_ID", success => { });

            Analytics.CustomEvent("gameOver", new Dictionary<string, object>
		{
				{ "Score", Playerscore },
		});

		player.GetComponent<PlayerController> ().PlayerSpeed = 0;

		StartCoroutine (showGameOver (1f));

	}

	IEnumerator showGameOver (float waitTime) {

		if (EndShown > 5) {
			//Check Ad
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("Game").GetComponent<Admob>().SendMessage("ShowInterstitial");			
			EndShown = 0;
			yield return new WaitForSeconds(0.1f);
			GameOverB = true;
			GameOverScreen.SetActive (true);
			IngameUI.SetActive(false);
			FinalScore.text = "" + player.GetComponent<PlayerController> ().CoinsCollected;
			PlayerBestScore.text = "" + BestScore;
			ErrorPanel.GetComponent<Animator> ().Play ("ErrorIdle");

		} else {

			yield return new WaitForSeconds(waitTime);
			GameOverB = true;
			GameOverScreen.SetActive (true);
			IngameUI.SetActive(false);
			FinalScore.text = "" + player.GetComponent<PlayerController> ().CoinsCollected;
			PlayerBestScore.text = "" + BestScore;
			ErrorPanel.GetComponent<Animator> ().Play ("ErrorIdle");
		}
		}

	IEnumerator waitEnd (float waitTime) {

		yield return new WaitForSeconds(waitTime);
		GameOver ();
	}
	public void MissedPiece() {
		errorText.text = "继续努力";
		ErrorPanel.GetComponent<Animator> ().Play ("ErrorAppear");
		StartCoroutine (waitEnd (0f));
		MainMenu = true;
	}
	public void WrongPiece() {
		errorText.text = "游戏失败";
		ErrorPanel.GetComponent<Animator> ().Play ("ErrorAppear");
		StartCoroutine (waitEnd (0f));
		MainMenu = true;
	}

	public void MainMenuReset() {
		MainMenu = true;
		GameOverB = true;
		player.GetComponent<PlayerController> ().PlayerSpeed = playerSpeed;
		player.GetComponent<PlayerController> ().CoinsCollected = 0;
		GameOverScreen.SetActive (false);
		IngameUI.SetActive(true);
	}

    private void ProcessAuthentication(bool success)
    {
        if (success)
        {
            // Successfully authenticated
            // Continue with Play Games Services  

            GooglePlaySign = true;
        }
        if (!success)
        {
            GooglePlaySign = false;


        }
    }

    public void RestartGame() {
            GameOverB = false;
			MainMenu = false;
			player.GetComponent<PlayerController> ().PlayerSpeed = playerSpeed;
			player.GetComponent<PlayerController> ().CoinsCollected = 0;
			GameOverScreen.SetActive (false);
			IngameUI.SetActive(true);
			if (EndShown == 0) {
				GameObject.Find ("Game").GetComponent<Admob> ().SendMessage ("LoadInterstitial");
			}
        
	}

	public void StartGame () {
            GameOverB = false;
            MainMenu = false;
			player.GetComponent<PlayerController> ().CoinsCollected = 0;
			player.GetComponent<PlayerController> ().Distance = 0f;
			if (EndShown == 0) {
				GameObject.Find ("Game").GetComponent<Admob> ().SendMessage ("LoadInterstitial");
			}
      
	}

	public void EndGame () {
		MainMenu = true;
		player.GetComponent<PlayerController>().CoinsCollected = 0;
		player.GetComponent<PlayerController>().Distance = 0f;

	}

}
