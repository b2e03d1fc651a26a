/*
 * Holds one finished game's combo groups, wrong answers, right answers and score, and keeps a
 * top-ten list for each mode string in PlayerPrefs. Each entry is stored as comma-separated text
 * under the key prefix plus "local", the mode and a slot index from 0 to 9. Add reads the list
 * with Get, inserts the new entry in score order, and writes all ten slots back.
 */
using UnityEngine;

public class GameOverData {
	
	private static string GAME_OVER_DATA_KEY = "GAME_OVER_DATA_KEY";
	
	private int iDoubleHit;   //	 连对组数
	private int iError;  		// 	 错题数量
	private int iRight;			//	 正确数量
	private int iScore;			//	 得分数
	
	public GameOverData(int iDoubleHit , int iError , int iRight , int iScore)
	{
		this.iDoubleHit = iDoubleHit;
		this.iError = iError;
		this.iRight = iRight;
		this.iScore = iScore;
	}
	
	/// <summary>
	/// Expects four comma-separated integers in the order toString writes them. A null or empty
	/// string leaves all four fields at zero.
	/// </summary>
	public GameOverData(string str)
	{
		if(str != null && ! str.Equals(string.Empty))
		{
			string [] strs = str.Split(new char[]{','});
			this.iDoubleHit = int.Parse(strs[0]);
			this.iError = int.Parse(strs[1]);
			this.iRight = int.Parse(strs[2]);
			this.iScore = int.Parse(strs[3]);
		}
	}
	
	
	public static void Add(GameOverData data , string model )
	{
		GameOverData [] dats = Get(model);
		// Keeping 10 means the score beat no entry, so the list is written back unchanged. A new
		// score must be strictly higher to pass an entry, so ties go after older ones: with stored
		// scores 50, 30, 30, 0… a new 30 gets index 3.
		int index = 10 ;
		for(int i = 0 ; i < 10 ; i ++)
		{
			if(data.GetiScore() > dats[i].GetiScore())
			{
				index = i;
				break;
			}
		}
		
		// Moves the entries from the chosen slot downward by one, which drops the old tenth entry.
		for(int i = 9 ; i > index ; i --)
		{
			dats[i] = dats[i-1];
		}
		
		if(index < 10)
			dats[index] = data;
		
		
		for(int i = 0 ; i < 10 ; i ++)
		{
			PlayerPrefs.SetString(GAME_OVER_DATA_KEY + "local" + model + i , dats[i].toString());
		}
		
	}
	
	public static GameOverData [] Get( string model )
	{
		GameOverData [] gds = new GameOverData[10];
		
		for(int i = 0 ; i < 10 ; i ++)
			gds[i] = new GameOverData(PlayerPrefs.GetString(GAME_OVER_DATA_KEY + "local" + model + i , "0,0,0,0"));
		
		return gds;
	}
	
	public string toString()
	{
		return iDoubleHit + "," + iError + "," + iRight + "," + iScore;
	}
	
	


	public int GetiDoubleHit ()
	{
		return this.iDoubleHit;
	}
	
	/**
     * @param iDoubleHit the iDoubleHit to set
     */
    public void SetiDoubleHit (int iDoubleHit )
    {
            this.iDoubleHit = iDoubleHit;
    }
    /**
     * @return the iError
     */
    public int GetiError ()
    {
            return this.iError;
    }

    /**
     * @param iError the iError to set
     */
    public void SetiError (int iError )
    {
            this.iError = iError;
    }

    /**
     * @return the iRight
     */
    public int GetiRight ()
    {
            return this.iRight;
    }

    /**
     * @param iRight the iRight to set
     */
    public void SetiRight (int iRight )
    {
            this.iRight = iRight;
    }

    /**
     * @return the iScore
     */
    public int GetiScore ()
    {
            return this.iScore;
    }

    /**
     * @param iScore the iScore to set
     */
    public void SetiScore (int iScore )
    {
            this.iScore = iScore;
    }
}
