/*
 * Holds one player's scores, counters and settings and persists them to PlayerPrefs as one
 * "#_#"-separated string under the key "GameData". SetData writes the string built by DataString,
 * and GetData splits and parses it back, so both must keep the same field order.
 */
using System;
using UnityEngine;

public class GameData {
    public int currentScore = 0;
    public int highScore = 0;
    public int carpma = 0;
    public int can = 0;
    public float timePlayed = 0;
    public int totalGoal = 0;
    public int gamesPlayed = 0;
    public int totalMisses = 0;
    public int currentMisses = 0;
    public float currentTime = 0;
    public int currentGoal = 0;
    public int howToPlay = 0;
    public int soundOn = 1;
    
    //=============================
    #region game data
    //=============================
    public void SetStartValues() {
        currentScore = 0;
        carpma = 0;
        can = 3;
        currentMisses = 0;
        currentTime = 0;
        currentGoal = 0;
    }

    /// <summary>
    /// Returns every field to its starting value, except that can becomes 3 instead of the
    /// initializer's 0.
    /// </summary>
    public void ResetGameData() {
        currentScore = 0;
        highScore = 0;
        carpma = 0;
        can = 3;
        timePlayed = 0;
        totalGoal = 0;
        gamesPlayed = 0;
        totalMisses = 0;
        currentMisses = 0;
        currentTime = 0;
        currentGoal = 0;
        howToPlay = 0;
        soundOn = 1;
    }
    
	/// <summary>
	/// The field order here, with soundOn third, is the index order GetData reads; after
	/// ResetGameData this yields 0#_#0#_#1#_#0#_#3 followed by eight more 0 fields.
	/// </summary>
	public string DataString() {
        return currentScore + "#_#" +
               highScore + "#_#" +
               soundOn + "#_#" +
               carpma + "#_#" +
               can + "#_#" +
               timePlayed + "#_#" +
               totalGoal + "#_#" +
               gamesPlayed + "#_#" +
               totalMisses + "#_#" +
               currentMisses + "#_#" +
               currentTime + "#_#" +
               currentGoal + "#_#" +
               howToPlay;
	}

    public void HowToPlay() {
        howToPlay = 0;
    }

    public void GetData() {
        try {
            string initData = PlayerPrefs.GetString("GameData", "null");
            // A missing key returns the "null" default, and then, as with too few pieces, all
            // fields keep their current values.
            if(!initData.Equals("null")) {
                string[] myData = initData.Split(new string[] { "#_#" }, StringSplitOptions.None);
                if(myData.Length > 11) {
                    currentScore = int.Parse(myData[0]);
                    highScore = int.Parse(myData[1]);
                    soundOn = int.Parse(myData[2]);
                    carpma = int.Parse(myData[3]);
                    can = int.Parse(myData[4]);
                    timePlayed = float.Parse(myData[5]);
                    totalGoal = int.Parse(myData[6]);
                    gamesPlayed = int.Parse(myData[7]);
                    totalMisses = int.Parse(myData[8]);
                    currentMisses = int.Parse(myData[9]);
                    currentTime = float.Parse(myData[10]);
                    currentGoal = int.Parse(myData[11]);
                    howToPlay = int.Parse(myData[12]);
                }
            }
        } catch(Exception e) {
            ResetGameData();
            SetData();
            Debug.Log(e.ToString());
        }
    }
    public void SetData() {
        PlayerPrefs.SetString("GameData", DataString());
    }
	#endregion
}
