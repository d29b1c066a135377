/*
 * Wraps Unity's Social API for sign-in, leaderboard display and score reporting, and puts a
 * rewarded video advert before a new round. Callers add a listener to AdvShown and then call
 * AttempShowAds. AdvShown fires after the ad closes, or straight away when none is shown, and its
 * listeners are then cleared, so each registration runs once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Advertisements;

/// <summary>
/// Platform social hooks through Unity's Social API, plus the pre-round advert.
/// </summary>
public class SocialManager : MonoBehaviour {

    bool isShowHighscore;
    bool isReportScore;

    /// <summary>
    /// Counts calls to AttempShowAds since the last ad shown.
    /// </summary>
    int count = 0;

    public UnityEvent AdvShown = new UnityEvent();

   public void init() {
        DontDestroyOnLoad(this.gameObject);
        authenticate();
    }


    void OnBannerClicked() {
        UnityEngine.Debug.Log("Ads Clicked!\n");
    }

    public void authenticate() {
        Social.localUser.Authenticate(success => Debug.Log("Authenticated: " + success));
    }

    public void showHighscore() {
        Social.ShowLeaderboardUI();
    }

    public void reportScore(int score) {
        Social.ReportScore(score, ValsaNorConfig.LEADER_BOARD_ID, success => Debug.Log("Score reported: " + success));
    }

    /// <summary>
    /// unity ad test
    /// </summary>
    public void AttempShowAds() {
        
        count++;
        // An ad plays only from the second attempt since the last one and only when the
        // rewardedVideo placement is ready. If it is ready, calls 1, 2 and 3 give skip, show,
        // skip.
        if (Advertisement.isSupported && Advertisement.IsReady("rewardedVideo") && count > 1)
        {
            count = 0;
            ShowAds();
        }
        else {
            AdvAlreadyShown();
        }
    }

    void ShowAds() {
        var options = new ShowOptions() {
            resultCallback = HandleShowResult,
        };

        Advertisement.Show("rewardedVideo", options);
    }

    /// <summary>
    /// Listeners run whatever the outcome, so a skipped or failed ad still lets the round start.
    /// </summary>
    void HandleShowResult(ShowResult result) {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

        AdvAlreadyShown();
    }

    void AdvAlreadyShown() {
        AdvShown.Invoke();
        AdvShown.RemoveAllListeners();
    }
}
