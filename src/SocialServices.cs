/*
 * Signs the local user into the platform social service three seconds after Start and keeps
 * isEnabled equal to the last authentication result. Score reports are skipped while signed out,
 * and a leaderboard request then retries login instead of showing it. achieveScore and
 * showAchievements do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SocialServices : MonoBehaviour {
    [HideInInspector]
    public bool isEnabled = false;

    float _timeout = 5;

    void Start()
    {
        StartCoroutine(waitThenLogin());
    }

    IEnumerator waitThenLogin(){
    	yield return new WaitForSeconds(3);
    	login();
    }

    void login()
    {
        Debug.Log("LOGIN\n\n\n");
        Social.localUser.Authenticate(onAuthResult);
    }

    void onAuthResult(bool success)
    {
        if (success)
        {
            isEnabled = true;
            Debug.Log("!!!!!Authentication successful\n\n\n");
        }
        else
        {
            isEnabled = false;
            Debug.Log("!!!!!Authentication failed\n\n\n");
        }
    }
    public void achieveScore(int score)
    {
        
    }
    /// <summary>
    /// Reports to the leaderboard id from GPGSIds; the outcome is only logged.
    /// </summary>
    public void reportScore(int score)
    {
        if (!isEnabled)
        {
            return;
        }
        Social.ReportScore(score, GPGSIds.leaderboard_high_score, onScoreReported);
    }

    void onScoreReported(bool success)
    {
        Debug.Log(success ? "!!!!!Score reported\n\n\n" : "!!!!!Score report failed\n\n\n");
    }
    public void showAchievements()
    {
       
        
    }
    /// <summary>
    /// A click while signed out only starts login, so the leaderboard appears only on a later click
    /// after sign-in succeeds.
    /// </summary>
    public void showLeaderboard()
    {

        Debug.Log("SHOW LEADERBOARD CLICK\n\n\n");
        if (!isEnabled) {
            login();
            return;
        }
        Social.ShowLeaderboardUI();
    }
}
