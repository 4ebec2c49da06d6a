/*
 * Walks the menu wolf along the WolfEntry and WolfExit iTween paths, forward or reversed, for 3
 * seconds at constant speed while it faces along the path. Each move first switches to the walk
 * clip. The two moves that end at the centre call CameToCenter on completion, which hands control
 * to the idle animation handler.
 */
using UnityEngine;

public class MenuWalkAniamtion : MonoBehaviour {
	
	#region Public Variables
		
	public AnimationClip WalkAniamtion;
	public Animation WolfAnim;

	#endregion
	
	
	
	public void MoveToCentreFromLeft()
	{
		ChangeToWalkAnimation();
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("WolfEntry"), "time", 3.0f, "orienttopath", true,"easetype",iTween.EaseType.linear,"oncomplete","CameToCenter","oncompletetarget",gameObject));
	}	
	public void MoveToRightFromCenter()
	{
		ChangeToWalkAnimation();
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath("WolfExit"), "time", 3.0f, "orienttopath", true,"easetype",iTween.EaseType.linear));
	}
	
	public void MoveToCenterFromRight()
	{
		ChangeToWalkAnimation();
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPathReversed("WolfExit"), "time", 3.0f, "orienttopath", true,"easetype",iTween.EaseType.linear,"oncomplete","CameToCenter","oncompletetarget",gameObject));
	}	
	public void MoveToLeftFromCenter()
	{
		ChangeToWalkAnimation();
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPathReversed("WolfEntry"), "time", 3.0f, "orienttopath", true,"easetype",iTween.EaseType.linear));
	}
	
	
	void ChangeToWalkAnimation()
	{


		StopCoroutine("ChangeAnimationCoroutine");
		WolfAnim.Play(WalkAniamtion.name);

	}


	public void CameToCenter()
	{
		// Enabling the handler fires its OnEnable, which starts the idle and howl cycle.
		gameObject.GetComponent<MenuchanracterIdleAnimationHandler>().enabled = true;
	}
}
