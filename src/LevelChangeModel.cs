/*
 * Reads and writes two integers in PlayerPrefs, with defaults of 2 and 1 when they are unset. As a
 * plain class, its Start and Update are never called by Unity.
 */
using UnityEngine;

public class LevelChangeModel {
	
    private static string MODEL1_KEY = "MODEL1_KEY";
    private static string MODEL2_KEY = "MODEL2_KEY";
    
    public static int GetModel1 ()
    {
    	return PlayerPrefs.GetInt(MODEL1_KEY, 2);
    }
    
    public static int GetModel2 ()
    {
    	return PlayerPrefs.GetInt(MODEL2_KEY, 1);
    }
    
    public static void SetModel1 (int index )
    {
    	PlayerPrefs.SetInt(MODEL1_KEY, index);
    }
    
    public static void SetModel2 ( int index )
    {
    	PlayerPrefs.SetInt(MODEL2_KEY, index);
    }
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
