/*
 * Holds game progress in an object that survives scene loads, so Title and Result reach the same
 * instance by finding "Score". It stores the stage level, the win flag, the enemy number list and
 * the joined members by name.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour {
	public int playerLevel = 0;
	public int SP= 0;
	public float limitTime;		//制限時間
	public bool isWin;			//プレイヤーが勝ったか
	public string zombieName;
	public ArrayList enemyList;
	public Hashtable memberList;
	public float playerX = -12;
	// Use this for initialization
	void Awake () {
		// Without this the object would be destroyed when "map" or another scene loads, losing the
		// level.
		DontDestroyOnLoad(this);
		enemyList = new ArrayList();
		memberList = new Hashtable();
		int[] tmp_enemyList = new int[]{0, 1, 2, 3, 4, 5, 7,10,11,12,13,14,19,24,25,26,28,30,40,44,45,47,49,50,51,52,53,55,56,57,59,
			61,63,65,67,68,69,70,71,73,75,77,78,79,81,84,88,90,94,99,100,101,105,106,107,108,109,110,111,114,119,124,125,126,128,
			130,133,135,136,137,140,144,145,147,150,151,152,155,156,157,159,163,165,167,168,170,171,173,175,177,178,179,181,184,
			188,190,191,191,192,192,193,193,194,195,196,198,199,200,201,205,206,208,209,210,214,219,224,225,226,228,230,233,235,
			236,237,240,244,245,247,249,250,252,255,256,257,259,263,265,267,268,270,271,272,273,275,277,278,279,281,284,285,288,
			290,291,292,293,294,299,300,301,305,306,308,309,310,311,310,310,312,318,319,320,322,323,324,326,329,330,333,333,334,
			335,336,337,340,345,346,347,350,351,352,353,354,356,359,360,360,365,366,368,369,370,373,377,378,380,381,382,383,388,
			389,392,393,394,395,399,400
		};
		// The array values are copied one by one into the ArrayList as boxed ints, in array order.
		int len = tmp_enemyList.Length;
		for(int i = 0; i < len; i++)
		{
			enemyList.Add(tmp_enemyList[i]);
		}
		
	}

	void Update () {
	
	}

	//参加メンバーが仲間になったときに呼ばれる
	public void setMemberInfo(string name, int number)
	{
		// Setting an existing name overwrites its number.
		memberList[name] = number;
	}

	public void deleteMemberInfo(string name)
	{
		// The key stays in the table with a null value instead of being removed.
		memberList[name] = null;
	}
}
