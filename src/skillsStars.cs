/*
 * Colours star sprites to show the player's skill levels, read from PlayerPrefs after a wait of
 * five frames. On the main screen, keyWord names a category whose skill values are summed, and
 * that many stars from the front of myStars are coloured. Elsewhere, keyWord names one skill as
 * category.item; if its stored level passes the threshold, all stars are coloured, otherwise none
 * change. An unrecognised keyWord only logs a warning.
 */
using UnityEngine;
using System.Collections;

public class skillsStars : MonoBehaviour
{


	public string keyWord;
	public bool isMainScreen;
	public GameObject[] myStars;
	/// <summary>
	/// Cached before the frame waits and used only by the focus branch.
	/// </summary>
	private int myStarsLength;	
	
	public IEnumerator Start()
{ 
	myStarsLength = myStars.Length;

		// Five null yields put the PlayerPrefs reads five frames after Start begins.
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		yield return null;

		if(isMainScreen == true)
{

			int score = 0;
			// For example, powerSkill_fh 2 plus accuracySkill_fh 1 gives a score of 3, so stars 0
			// to 2 are coloured. myStars needs at least score entries for the loop below.
			if(keyWord=="backhand") score =  PlayerPrefs.GetInt("player1powerSkill_bh") + PlayerPrefs.GetInt("player1accuracySkill_bh");
			else if(keyWord=="forehand") score =  PlayerPrefs.GetInt("player1powerSkill_fh") + PlayerPrefs.GetInt("player1accuracySkill_fh");
			else if(keyWord=="serve") score = PlayerPrefs.GetInt("player1servePowerSkill");
			else if(keyWord=="volley") score = PlayerPrefs.GetInt("player1powerSkill_volley") + PlayerPrefs.GetInt("player1accuracySkill_volley");
			else if(keyWord=="speed") score = PlayerPrefs.GetInt("player1speedSkill");
			else if(keyWord=="defense") score = PlayerPrefs.GetInt("player1lobSkill") + PlayerPrefs.GetInt("player1passingShotSkill") + PlayerPrefs.GetInt("player1accuracySkill_lunge");
			else if(keyWord=="special") score = PlayerPrefs.GetInt("player1dropshotSkill") + PlayerPrefs.GetInt("player1returnSkill") + PlayerPrefs.GetInt("player1overheadPowerSkill") + PlayerPrefs.GetInt("player1accuracySkill_overhead");
			else Debug.LogWarning("I've got a skill star issue in the main training on "+name+".");
			
			int i = 0;
			UISprite newStar = null;

			for(i = 0; i < score; i++)
			{	

					newStar = myStars[i].GetComponent(typeof(UISprite)) as UISprite;            
					
			        // Stars are only ever set to this colour; a star the loop does not reach keeps
			        // whatever colour it already had.
			        newStar.color = new Color(0.745f,0.745f,0.129f); 					
			}	
			
		}

		else
{	
			
			
			bool gotSkill = false;	
			
			if(keyWord=="forehand.power1")
			{
			if(PlayerPrefs.GetInt("player1powerSkill_fh")>0)gotSkill=true;
			}
			else if(keyWord=="forehand.accuracy")
			{
			if(PlayerPrefs.GetInt("player1accuracySkill_fh")>0)gotSkill=true;
			}
			else if(keyWord=="forehand.power2")
			{
			// The power2 and speed2 entries need a stored level above 1, so a level of 1 lights
			// power1 but not power2.
			if(PlayerPrefs.GetInt("player1powerSkill_fh")>1)gotSkill=true;
			}
			else if(keyWord=="backhand.power1")
			{
			if(PlayerPrefs.GetInt("player1powerSkill_bh")>0)gotSkill=true;
			}
			else if(keyWord=="backhand.accuracy")
			{
			if(PlayerPrefs.GetInt("player1accuracySkill_bh")>0)gotSkill=true;
			}
			else if(keyWord=="backhand.power2")
			{
			if(PlayerPrefs.GetInt("player1powerSkill_bh")>1)gotSkill=true;
			}
			else if(keyWord=="serve.power1")
			{
			if(PlayerPrefs.GetInt("player1servePowerSkill")>0)gotSkill=true;
			}
			else if(keyWord=="serve.power2")
			{
			if(PlayerPrefs.GetInt("player1servePowerSkill")>1)gotSkill=true;
			}
			else if(keyWord=="speed.speed1")
			{
			if(PlayerPrefs.GetInt("player1speedSkill")>0)gotSkill=true;
			}
			else if(keyWord=="speed.speed2")
			{
			if(PlayerPrefs.GetInt("player1speedSkill")>1)gotSkill=true;
			}
			else if(keyWord=="volley.power1")
			{
			if(PlayerPrefs.GetInt("player1powerSkill_volley")>0)gotSkill=true;
			}
			else if(keyWord=="volley.accuracy")
			{
			if(PlayerPrefs.GetInt("player1accuracySkill_volley")>0)gotSkill=true;
			}
			else if(keyWord=="volley.power2")
			{
			if(PlayerPrefs.GetInt("player1powerSkill_volley")>1)gotSkill=true;
			}
			else if(keyWord=="defense.serveReturn")
			{
			if(PlayerPrefs.GetInt("player1returnSkill")>0)gotSkill=true;
			}
			else if(keyWord=="defense.passingShot")
			{
			if(PlayerPrefs.GetInt("player1passingShotSkill")>0)gotSkill=true;
			}
			else if(keyWord=="defense.recoverDropshot")
			{
			if(PlayerPrefs.GetInt("player1accuracySkill_lunge")>0)gotSkill=true;
			}
			else if(keyWord=="special.overheadPower1")
			{
			if(PlayerPrefs.GetInt("player1overheadPowerSkill")>0)gotSkill=true;
			}
			else if(keyWord=="special.lob")
			{
			if(PlayerPrefs.GetInt("player1lobSkill")>0)gotSkill=true;
			}
			else if(keyWord=="special.dropshot")
			{
			if(PlayerPrefs.GetInt("player1dropshotSkill")>0)gotSkill=true;
			}
			else if(keyWord=="special.overheadPower2")
			{
			if(PlayerPrefs.GetInt("player1accuracySkill_overhead")>0)gotSkill=true;
			}
			else Debug.LogWarning("I've got a skill star issue in the focus training on "+name+ " of "+transform.parent.parent.name+".");
			

				// Lights every star together, unlike the main screen, which lights a counted
				// number of stars.
				if(gotSkill)
{	

					
					UISprite newStar = null;
						for(int i = 0; i < myStarsLength; i++)
{	

							newStar = myStars[i].GetComponent(typeof(UISprite)) as UISprite;            
							
					        newStar.color = new Color(0.745f,0.745f,0.129f); 					
					}	
				}
		}

	
	

	}
}
