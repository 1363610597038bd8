using UnityEngine;

public class GoBackToIdleScript : MonoBehaviour {	
	
	public string idleAnimationName;
	public string currentAnimationName;
	public bool idleOnReverse;
	
	void endAnim () {
		
		// With idleOnReverse, idle resumes only when the current clip ended playing backwards,
		// with negative speed.
		if(idleOnReverse){
			if(GetComponent<Animation>()[currentAnimationName].speed < 0){
				GetComponent<Animation>().Play(idleAnimationName); //vrati na idle kad se zavrsi data animacija !
			}
		}
		else {
			GetComponent<Animation>().Play(idleAnimationName); //vrati na idle kad se zavrsi data animacija !	
		}
	}
}
