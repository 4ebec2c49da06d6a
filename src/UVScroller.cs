/*
 * Scrolls one material's main texture by adding speed times frame time to a running offset each
 * frame, separately for X and Y.
 */
using UnityEngine;

public class UVScroller : MonoBehaviour 
{
	public float mf_SpeedX = 0.0f;
	public float mf_SpeedY = 0.0f;
	public int mi_TargetMaterialSlot = 0;
	
	private float timeWentX = 0.0f;
	private float timeWentY = 0.0f;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
        timeWentY += Time.deltaTime * mf_SpeedY;
        timeWentX += Time.deltaTime * mf_SpeedX;
		// mi_TargetMaterialSlot must be a valid index into the renderer's materials.
		renderer.materials[mi_TargetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
	}
}
