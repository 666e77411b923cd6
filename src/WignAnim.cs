/*
 * Loops a named animation and scales its speed by player throttle.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class WignAnim : MonoBehaviour {

	public string animName="wing";
	public float maxSpeedAnim=1.2f;
	float animSpeed=0;
	float thro=0;

	private Animation anim;

	void Start(){
		anim=GetComponent <Animation>();
		anim.wrapMode=WrapMode.Loop;			
		if(!anim.isPlaying){
			anim.CrossFade(animName,0.2f);
		}
	}
	
	void OnEnable(){
		Start ();
	}

	void Update () {

		thro=PlayerInput.Instance.Throttle;
		
		if(thro>0.1f){
			// Above 0.1 throttle, speed eases toward twice the throttle; the clamp keeps it within
			// 0.5 to maxSpeedAnim, so full throttle caps at 1.2.
			animSpeed=Mathf.Lerp(animSpeed,thro*2f,Time.deltaTime*0.5f);
		}
		else{
			animSpeed=0.5f;
		}
		animSpeed=Mathf.Clamp(animSpeed,0.5f,maxSpeedAnim);
		
		anim[animName].speed=animSpeed;
	}
	
	
}
