/*
 * Animates a material's texture offset as a progress bar that fills one unit per second from 50 to
 * 100.
 */
using UnityEngine;

public class SpriteProgressBarTestScript : MonoBehaviour
{
    Material _mat;

    float mf_Val = 50.0f;
    float mf_Max = 100.0f;
    float mf_Percentage;

    float mf_MaxTimer = 1.0f;
    float mf_Timer;

	// Use this for initialization
	void Start () 
    {
        _mat = this.renderer.material;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(mf_Val < mf_Max)
        {
            mf_Timer += Time.deltaTime;

            if(mf_Timer >= mf_MaxTimer)
            {
                mf_Timer = 0.0f;
                mf_Val += 1;
                // The offset runs opposite to progress: at value 51 it is 0.49, and it reaches 0
                // at 100.
                mf_Percentage = 1.0f - (mf_Val / mf_Max);

                Debug.Log("mf_per " + mf_Percentage);

                _mat.SetTextureOffset("_MainTex", new Vector2(mf_Percentage,0));
            }
        }
	}
}
