/*
 * Sets up and plays a line-call challenge replay, using the match controller found by the
 * "matchController" tag. Start places the before- and after-bounce marker objects, activates one
 * trigger for the challenge zone, and places and stretches the skid mark. renderSkidMark then
 * shows the skid, hides the markers and fills the localized result and challenges-left labels. The
 * other public methods pass calls on to the controller.
 */
using UnityEngine; 
using System.Collections;

[System.Serializable]
public class challengeControl : MonoBehaviour{
	
	public GameObject[] beforeBounceObjects;
	public GameObject[] afterBounceObjects;
	private matchControlScript matchController;
	private float skidPlacementFactor;
	public GameObject skidMark;
	public GameObject[] triggerObjects;
	public UILocalize playerWinsOrLoseLabel;
	public UILocalize challengesRemainLabel;
	
	
	public challengeControl (){
		skidPlacementFactor = 0.52f;
	}
	
	public virtual void  Start (){
		matchController = (matchControlScript)((GameObject)(GameObject.FindWithTag("matchController") as GameObject)).GetComponent(typeof(matchControlScript));
		
		// The loop count comes from beforeBouncePosArray, but positions are read from
		// arrangedBeforePosArray into beforeBounceObjects, so both of those need at least that
		// many entries.
		for(int i=0; i<matchController.beforeBouncePosArray.Length; i++)
		{
			beforeBounceObjects[i].transform.position = matchController.arrangedBeforePosArray[i];
		}
		
		
		for(int i=0; i<matchController.afterBouncePosArray.Length; i++)
		{
			afterBounceObjects[i].transform.position = matchController.afterBouncePosArray[i];
		}
		
		// Zones 1 to 6 activate triggerObjects[zone - 1]; any other value activates none.
		if(matchController.challengeZoneIndex == 1)
		{
			triggerObjects[0].SetActive(true);
		}
		else if(matchController.challengeZoneIndex == 2)
		{
			triggerObjects[1].SetActive(true);
		}
		else if(matchController.challengeZoneIndex == 3)
		{
			triggerObjects[2].SetActive(true);
		}
		else if(matchController.challengeZoneIndex == 4)
		{
			triggerObjects[3].SetActive(true);
		}
		else if(matchController.challengeZoneIndex == 5)
		{
			triggerObjects[4].SetActive(true);
		}
		else if(matchController.challengeZoneIndex == 6)
		{
			triggerObjects[5].SetActive(true);
		}
		
		// Places the skid 52% of the way from arranged before-bounce position 29 (so that array
		// needs 30 entries) to after-bounce position 0. For example, z 10 to z 0 gives z 4.8. The
		// height is then fixed at -0.015.
		UnityEngine.Vector3 tempPos = matchController.arrangedBeforePosArray[29] + skidPlacementFactor*(matchController.afterBouncePosArray[0] - matchController.arrangedBeforePosArray[29]);
		skidMark.transform.position = new UnityEngine.Vector3(tempPos.x, -0.015f, tempPos.z);
		// Multiplies the skid mark's current z scale by the controller's stretch factor.
		float tempStretchFactor = skidMark.transform.localScale.z * matchController.challengeSkidStretchFactor;
		UnityEngine.Vector3 tempVector3 = skidMark.transform.localScale;
		tempVector3.z = tempStretchFactor;
		skidMark.transform.localScale = tempVector3;
	}
	
	public virtual IEnumerator  renderSkidMark (){
		yield return new WaitForSeconds(0.1f);
		skidMark.GetComponent<UnityEngine.Renderer>().enabled = true;
		
		for(int i=0; i<beforeBounceObjects.Length; i++)
		{
			// afterBounceObjects is indexed by the before-bounce count, so it needs at least as
			// many entries.
			beforeBounceObjects[i].GetComponent<UnityEngine.Renderer>().enabled = false;
			afterBounceObjects[i].GetComponent<UnityEngine.Renderer>().enabled = false; 
		}
		
		yield return new WaitForSeconds(1.0f);
		
		if(matchController.playerWonChallenge)
		{
			playerWinsOrLoseLabel.key = "challengeWon";
			// newScore runs only when the challenge is won, about 1.1 seconds after the coroutine
			// starts.
			matchController.newScore();
		}
		else
		{
			playerWinsOrLoseLabel.key = "challengeLost";
		}
		
		playerWinsOrLoseLabel.Localize();
		
		int challengesRemaining = PlayerPrefs.GetInt("challengesRemaining");
		// Counts 0 to 3 each get their own key; any other count keeps the label's previous key
		// when Localize runs.
		if(challengesRemaining == 0)
		{
			challengesRemainLabel.key = "challengeRemain0";
		}
		else if(challengesRemaining == 1)
		{
			challengesRemainLabel.key = "challengeRemain1";
		}
		else if(challengesRemaining == 2)
		{
			challengesRemainLabel.key = "challengeRemain2";
		}
		else if(challengesRemaining == 3)
		{
			challengesRemainLabel.key = "challengeRemain3";
		}
		challengesRemainLabel.Localize();
		
		yield return new WaitForSeconds(0.5f);
		
		if(matchController.playerWonChallenge)
			matchController.challengeApplause();
		
			
	}
	
	public virtual void  ballIsIn (){
		matchController.ballIsIn = true;
	}
	
	public virtual void  determineChallengeOutcome (){
		matchController.determineChallengeOutcome();
	}
	
	public virtual void  beginMatchAgain (){
		matchController.beginMatchAgain();
	}
	
	public virtual void  showControls (){
		matchController.showControlsAfterChallenge();
	}
}
