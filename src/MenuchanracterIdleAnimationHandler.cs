/*
 * Cycles the menu wolf between idle and howling while the component is enabled. OnEnable starts
 * the loop, each ChangeAniamtion schedules the next one through a timed coroutine, and OnDisable
 * stops it.
 */
using UnityEngine;
using System.Collections;

public class MenuchanracterIdleAnimationHandler : MonoBehaviour {

		#region Public Variables

		public AnimationClip IdleAniamtion;
		public AnimationClip HowlingAnimation;
		public AnimationClip WalkAniamtion;
		public Animation WolfAnim;
		#endregion
		

		void Start () {

		}
		
		// Update is called once per frame
		void Update () {

		}

		void OnDisable()
		{
			StopAllCoroutines();

		}


		void OnEnable()
		{
				if(WolfAnim)
				{
						
						WolfAnim.CrossFade(IdleAniamtion.name);
						ChangeAniamtion();
				}
		}

		public void ChangeAniamtion()
		{
				// Integer Random.Range excludes the upper bound, so _index is 0 or 1: 1 idles for
				// 5 s, and 0 howls with its sound for 1.4 s.
				int _index = Random.Range(0,2);
				float _waitTime = 5.0f;
				if(_index == 1)
				{
						WolfAnim.CrossFade(IdleAniamtion.name);
						
				}
				else
				{
						if(SoundManager.mInstance)
							SoundManager.mInstance.PlayPlayerEffects(eSounds.Wolf_Howling);	
						_waitTime = 1.40f;
						WolfAnim.CrossFade(HowlingAnimation.name);
						

				}

			
				StartCoroutine(ChangeAnimationCoroutine(_waitTime));
		}


		IEnumerator ChangeAnimationCoroutine(float waitTime)
		{
				yield return new WaitForSeconds(waitTime);
				ChangeAniamtion();
		}


}
