using UnityEngine;

public class ButtonScalingAnimation : MonoBehaviour {
	
	//Setting the vector to scale our button during on click
	private Vector3 scaleValue;
	private Vector3 newScaleValue;
	/// <summary>
	/// ParentObject is overwritten on each tap, so the callback goes to the object of the latest
	/// tap. The shrink starts 0.05s into the 0.1s grow, and the callback comes about 0.15s after
	/// the tap.
	/// </summary>
	private GameObject ParentObject;
	
	// Use this for initialization
	void Awake () {
		//Assigning the existing scale value to the vector variable
		scaleValue = transform.localScale;
		// Sprite-rendered buttons grow by 0.03 on x and y; other buttons grow by 0.01.
		if(!GetComponent<SpriteRenderer>())
		 {
			 newScaleValue = scaleValue + new Vector3(0.01f, 0.01f,transform.localScale.z);
		 }
		 else
		 {
			 newScaleValue = scaleValue + new Vector3(0.03f, 0.03f,transform.localScale.z);
		 }
		
	}
	
	/// <summary>
	/// This function does scaling when button is being tapped and Need to be where all the buttons have to be scaled during on click
	/// </summary>
	/// <param name = "ParentObj">This is to get the parent Game object to sent back a function after the button scaling</param>
	public void OnButtonClick(GameObject ParentObj)	{
		//Assigning the Parent Game Object
		ParentObject = ParentObj;
		//Scaling the button to increase the scale
		iTween.ScaleTo(gameObject ,iTween.Hash("scale",newScaleValue,"time",0.1f,"easetype",iTween.EaseType.easeOutBack));
		
		//Retweening back move the button to the normal scale value

		
		iTween.ScaleTo(gameObject, iTween.Hash("scale", scaleValue,"time",0.1f,"delay",0.05f,"easetype",iTween.EaseType.linear
,"oncomplete","OnAnimationCompleteCallBack", "oncompletetarget", gameObject));
		
		}
		
		/// <summary>
		/// Sending the function call back to parent object to perform the button Click action.
		/// </summary>
		public void OnAnimationCompleteCallBack()
		{
			// The parent must handle ButtonClickAnimationComplete, because SendMessage reports an
			// error when no receiver exists.
			ParentObject.SendMessage("ButtonClickAnimationComplete");
		}
		
	
}
