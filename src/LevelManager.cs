using UnityEngine;
using Nortetec;
using System;

public class LevelManager: MonoBehaviour {
  private const String AdsKey = "ADS_COUNTER";
  private static string levelLoaded = string.Empty;
  private static string currentLevelData = string.Empty;
  public static string currentLevel = "level1";
  public static string currentScene = string.Empty;
  public static string lastScene = string.Empty;
  public static int currentScore = -1;
  public static string currentLevelName = "Undefined";
  public static float currentBpm = 60f;
  private static RythmUsers users;
  private static int sleepTimeout;

  /**
  * Gets the dictionary of users.
  */
  public static RythmUsers GetUsers() {

    if (users == null) {
      if (SaveManager.ExistSaveData(RhythmUsersConstants.SAVEFILE)) {
        SaveManager.Load<RythmUsers>(RhythmUsersConstants.SAVEFILE, out users);
      }
      if (users == null) {
        users = RythmUsers.CreateDefault();  
      }
    }
    return users;
  }

  public static void SaveUsers(RythmUsers users) {
    if (users != null) 
      SaveManager.Save<RythmUsers>(RhythmUsersConstants.SAVEFILE, users);
  }

  public static string GetLevelData () {
    if (levelLoaded.Equals(currentLevel)) {
      return currentLevelData;
    }
    levelLoaded = currentLevel;
    TextAsset levelToLoad = Resources.Load(currentLevel) as TextAsset;
    if (levelToLoad == null) {
      Debug.LogError("Level Not found:"+currentLevel);
    }
    currentLevelData = levelToLoad.text;
    return currentLevelData;
  }

  private static void NeverSleep() {
    sleepTimeout = Screen.sleepTimeout;
    Screen.sleepTimeout = SleepTimeout.NeverSleep;
  }
  private static void RestoreSleep() {
    Screen.sleepTimeout = sleepTimeout;
  }

  public static void LoadGame() {
    NeverSleep();
    LoadAd();
    LoadLevel("game");
  }

  public static void LoadChallengeMenu() {
    LoadLevel("onlineScores_menu");
  }

  public static void LoadRateMenu() {
    LoadLevel("rate_menu");
  }

  public static void LoadChallenge(ChallengeInfo challengeData) {
    NeverSleep();
    currentLevel = "Challenge" + challengeData.timestamp;
    levelLoaded = currentLevel;
    currentLevelData = challengeData.leveldata;
    currentBpm = challengeData.bpm;
    LoadLevel("game");
  }

  public static void LoadMainMenu() {
    DestroyAd();
    LoadLevel ("main_menu");
  }

  public static void LoadSettings() {
    LoadLevel("settings_menu");
  }
  public static void LoadGameScore() {
    LoadLevel ("game_score");
  }
  public static void LoadSelectLevel() {
    DestroyAd();
    LoadLevel ("select_levelngui");
  }
  public static void LoadSelectUser() {
    DestroyAd();
    LoadLevel ("select_user");
  }

  public static void ExitGame() {

    // before exiting, check if we need to dispose reference
    // to leaderboard
    if (RhythmLeaderBoard.Dispose()) {

#if (UNITY_ANDROID && !UNITY_EDITOR)
      ClosingScreen.AndroidQuit();
#endif //ANDROID

    } else {
      Application.Quit ();
    }
  }

  public static void EndLevel(int score) {
    RestoreSleep();
    currentScore = score;
    SaveHiscores(currentLevel, score);
    if (currentLevel.StartsWith("Challenge")) {
      LoadChallengeMenu();
      //submit score
      RhythmLeaderBoard.instance().PutScore(score);
    } else {
      RythmUsers users = GetUsers();
      users.currentUser.StoreScore(currentLevel, score);
      SaveManager.Save<RythmUsers>(RhythmUsersConstants.SAVEFILE, users);
      ShowAd();
      LoadLevel("game_score");
    }
  }

  private static void LoadLevel(string level){
    lastScene = currentScene;
    currentScene = level;
    Application.LoadLevel (level);
  }

  static void DestroyAd() {
    SingletonMonoBehaviour<AdsManager>.instance().DestroyInterstitial();
  }

  static void LoadAd() {
    if (IsAdToBeShown()) {
      SingletonMonoBehaviour<AdsManager>.instance().LoadInterstitial();
    }
  }

  static void ShowAd() {
    if (IsAdToBeShown()) {
      SingletonMonoBehaviour<AdsManager>.instance().ShowInterstitial();  
    }
    UpdateAdCounter();
  }

  private static bool IsAdToBeShown() {
    int currentCounter = GetCurrentAdCounter();
    if (AppConfig.useAds && currentCounter % 4 == (4 - 1)) {
      return true;
    }
    return false;
  }

  private static int GetCurrentAdCounter() {
    int currentCounter = 0;
    if (PlayerPrefs.HasKey(AdsKey)) {
      currentCounter = PlayerPrefs.GetInt(AdsKey);
    }
    return currentCounter;
  }
  private static void UpdateAdCounter() {
    int currentCounter = GetCurrentAdCounter();
    currentCounter ++;
    PlayerPrefs.SetInt(AdsKey, currentCounter);
    PlayerPrefs.Save();
  }

  private static void SaveHiscores(String levelName, int score)
  {
    String levelFilename = levelName+RythmHiscoresConstants.saveName;
    RythmHiscores hiscore ;
    if (SaveManager.ExistSaveData(levelFilename)) {
       SaveManager.Load<RythmHiscores>(levelFilename, out hiscore);
    } else {
      hiscore = new RythmHiscores(levelFilename);
    }

    RythmUsers users = GetUsers();
    hiscore.Add(new RythmScore(users.currentUser.name, score));
      
    SaveManager.Save<RythmHiscores>(levelFilename, hiscore);
  }

}
