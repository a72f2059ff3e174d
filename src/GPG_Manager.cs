/*
 * Signs the player into Google Play Games at scene start and posts the stored high score to a
 * leaderboard. Start's Activate call must come first, because Login and the cast to
 * PlayGamesPlatform in GC_ReportHighScore rely on it.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

public class GPG_Manager : MonoBehaviour {
    public Button BtnGPG;
    static Action<bool> og;

    public string leaderboardID = "?";
    public string myId = "YOUR_APP_ID";

    // Start is called before the first frame update
    private void Start() {
        PlayGamesPlatform.Activate();
        Login();
    }

    public void Login() {
        if (Social.localUser.authenticated) {
            return;
        }

        Social.localUser.Authenticate((bool sucess) => {
            if (sucess) {
                // Both outcomes enable the button, so it works even after a failed sign-in.
                BtnGPG.GetComponent<Button>().interactable = true;
                print("Login GPG Berhasil");

            } else {
                BtnGPG.GetComponent<Button>().interactable = true;
                print("Gagal GPG Login");
            }
        });
    }

    public void GC_ReportHighScore() {
        long score = PlayerPrefs.GetInt("Hiscore");

        // The leaderboard opens right after this call, without waiting for the callback's result.
        Social.ReportScore(score, leaderboardID, (bool success) => {
            if (success) {
                print("Skore berhasil di imput");
            } else {
                print("Skore gagal di imput");
            }
        });

        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
    }
}
