/*
 * Holds game-wide static state and loads it from PlayerPrefs, so ReadUserInfo must run before
 * anything reads these fields. It writes defaults for missing keys, builds levelStatus from a
 * digit string and loads an interstitial ad while the rad key is missing or 0. SaveLevelStatus and
 * UnlockAllPurchased write levelStatus back as one digit per level. IncreaseRetry and
 * GetRetryCount track consecutive retries of a single level.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using GoogleMobileAds.Api;

public static class GameManager {
	public const float ROPELENGTH = 2.5f;
	public const int levelCount = 96;

	public enum CIRCLE{
		BLACK, RED, BLUE, YELLOW, GREEN, BOMB, YELLOW_BOMB, MYSTERY
	}

	public static int retryLevel = -1;
	public static bool musicOn;
	public static bool showAd;
	public static bool askTutorial;
	public static bool gplayLogged;
	public static InterstitialAd interstitial;
	public static int adCount;

	public static bool rated;

	public static int sessionGameCount;
	/// <summary>
	/// One status digit per level: 0 is raised to 1 under unlockAll, and a stored 2 both sets
	/// bestLevel and opens the level after it when the saved string ends there.
	/// </summary>
	public static int [] levelStatus;
	public static int levelPlayCount;

	public static bool unlockAll;

	/// <summary>
	/// Index of the last level stored as 2; it is not reset when no level has a 2.
	/// </summary>
	public static int bestLevel;

	public static void ReadUserInfo(){
		if (!PlayerPrefs.HasKey ("HoppyRun")) {			
			PlayerPrefs.SetInt ("HoppyRun", 0);
		}

		if (!PlayerPrefs.HasKey ("HoppyRunCount")) {			
			PlayerPrefs.SetInt ("HoppyRunCount", 0);
		}

		if (!PlayerPrefs.HasKey ("UnlockAll")) {
			PlayerPrefs.SetInt ("UnlockAll", 0);
			unlockAll = false;
		} else {
			unlockAll = PlayerPrefs.GetInt ("UnlockAll") == 1;
		}

		levelStatus = new int [levelCount];
		if (!PlayerPrefs.HasKey ("LevelStatus")) {
			// On a first run level 0 is always open and the rest depend only on unlockAll.
			levelStatus [0] = 1;
			if (!unlockAll) {
				for (int i = 1; i < levelCount; i++) {
					levelStatus [i] = 0;
				}
			} else {
				for (int i = 1; i < levelCount; i++) {
					levelStatus [i] = 1;
				}
			}
		} else {
			string str = PlayerPrefs.GetString ("LevelStatus");
			int len = str.Length;
			// A stored string shorter than levelCount is padded: e.g. "212" gives 2,1,2 for levels
			// 0-2 and bestLevel 2, level 3 becomes 1 because level 2 is 2, and levels 4 on become
			// 0, or 1 under unlockAll.
			for (int i = 0; i < levelCount; i++) {
				if (i < len) {
					levelStatus [i] = str [i] - '0';
					if (levelStatus [i] == 2) {
						bestLevel = i;
					}else if (unlockAll && levelStatus [i] == 0){
						levelStatus [i] = 1;
					}
				} else {
					if (!unlockAll) {
						if (i == len) {
							if (levelStatus [i - 1] == 2) {
								levelStatus [i] = 1;
							} else
								levelStatus [i] = 0;
						} else
							levelStatus [i] = 0;
					} else
						levelStatus [i] = 1;
				}
			}
		}

		if (!PlayerPrefs.HasKey ("LevelPlayCount")) {
			PlayerPrefs.SetInt ("LevelPlayCount", 0);
			levelPlayCount = 0;
		} else {
			levelPlayCount = PlayerPrefs.GetInt ("LevelPlayCount");
		}

		if (!PlayerPrefs.HasKey ("playCount1.2")) {
			adCount = 0;
			PlayerPrefs.SetInt ("playCount1.2", adCount);
		} else {
			adCount = PlayerPrefs.GetInt ("playCount1.2");
		}

		if (!PlayerPrefs.HasKey ("askTutorial")) {
			PlayerPrefs.SetInt ("askTutorial", 1);
			askTutorial = true;
		} else {
			askTutorial = PlayerPrefs.GetInt ("askTutorial") == 0 ? false : true;
		}

		if (!PlayerPrefs.HasKey ("rated1.2")) {
			PlayerPrefs.SetInt ("rated1.2", 0);
			rated = false;
		} else {
			rated = PlayerPrefs.GetInt ("rated1.2") == 0 ? false : true;
		}

		if (!PlayerPrefs.HasKey ("best")) {
			PlayerPrefs.SetInt ("best", 0);
		}

		if (!PlayerPrefs.HasKey ("MusicOn")) {
			PlayerPrefs.SetInt ("MusicOn", 1);
			musicOn = true;
		} else {
			musicOn = PlayerPrefs.GetInt ("MusicOn") == 1 ? true : false;
		}

		if (!PlayerPrefs.HasKey ("rad")) {
			// showAd is true exactly when an interstitial is created and requested here, so
			// callers can test showAd before using interstitial.
			interstitial = new InterstitialAd ("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd(request);
            
			PlayerPrefs.SetInt ("rad", 0);
			showAd = true;
		} else {
			if (PlayerPrefs.GetInt ("rad") == 0) {
				interstitial = new InterstitialAd ("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
				AdRequest request = new AdRequest.Builder().Build();
				interstitial.LoadAd(request);
				showAd = true;
			} else
				showAd = false;
		}
	}

	public static void SaveLevelStatus () {
		// Joins one character per level, which relies on each status being a single digit so
		// ReadUserInfo can read it back by position.
		string str = string.Empty;
		for (int i = 0; i < levelCount; i++) {
			str+=levelStatus[i].ToString();
		}
		PlayerPrefs.SetString ("LevelStatus", str);
	}

	/// <summary>
	/// Raises every 0 to 1, keeps existing 1s and 2s, and saves the same digit string that
	/// SaveLevelStatus writes.
	/// </summary>
	public static void UnlockAllPurchased(){
		string str = string.Empty;
		for (int i = 0; i < levelCount; i++) {
			if (levelStatus [i] == 0) {
				levelStatus [i] = 1;
			}
			str+=levelStatus[i].ToString();
		}
		PlayerPrefs.SetString ("LevelStatus", str);
	}

	public static bool hoppyShowed;
	static int retryCount;

	/// <summary>
	/// Counts consecutive calls for the same level, and a different level restarts at 1: e.g.
	/// levels 5, 5, 7 give counts 1, 2, 1. Because retryLevel starts at -1, the first call with any
	/// level from 0 up gives 1.
	/// </summary>
	public static void IncreaseRetry(int level){
		if (level == retryLevel) {
			retryCount++;
		} else{
			retryLevel = level;
			retryCount=1;
		}
	}

	public static int GetRetryCount(){
		return retryCount;
	}
}
