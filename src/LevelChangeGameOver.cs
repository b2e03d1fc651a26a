/*
 * Static accessors read and write four integers in PlayerPrefs under fixed keys for score, right,
 * wrong and combo values. Each getter falls back to its own default when the key was never set: 2,
 * 1, 2 and 1 in that order. The class does not derive from MonoBehaviour, so Unity never calls its
 * Start and Update.
 */
using UnityEngine;

public class LevelChangeGameOver {
	
    private static string SCORE_KEY = "SCORE_KEY";
    private static string RIGHT_KEY = "RIGHT_KEY";
    private static string WRONG_KEY = "WRONG_KEY";
    private static string DOUBLE_HIT_KEY = "DOUBLE_HIT_KEY";
    
    public static int GetScore ()
    {
    	return PlayerPrefs.GetInt(SCORE_KEY, 2);
    }
    
    public static void SetScore (int index )
    {
    	PlayerPrefs.SetInt(SCORE_KEY, index);
    }
    
    public static int GetRight ()
    {
    	return PlayerPrefs.GetInt(RIGHT_KEY, 1);
    }
    
    public static void SetRight (int index )
    {
    	PlayerPrefs.SetInt(RIGHT_KEY, index);
    }
    
    public static int GetWrong ()
    {
    	return PlayerPrefs.GetInt(WRONG_KEY, 2);
    }
    
    public static void SetWrong (int index )
    {
    	PlayerPrefs.SetInt(WRONG_KEY, index);
    }
    
    public static int GetDoubleHit ()
    {
    	return PlayerPrefs.GetInt(DOUBLE_HIT_KEY, 1);
    }
    
    public static void SetDoubleHit (int index )
    {
    	PlayerPrefs.SetInt(DOUBLE_HIT_KEY, index);
    }
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
