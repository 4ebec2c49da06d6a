/*
 * Moves the menu camera between page anchor objects. ChangeCameraTarget records the chosen page
 * and anchor and starts an iTween move to that anchor. Once mb_StartCameraAnimation is set, Update
 * eases the rotation toward the anchor, except on wolf selection, where iTween turns the camera
 * instead. Other scripts reach the camera through the static Instance set in Awake.
 */
using UnityEngine;

//Menu Page camera movement
public class MenuPageCameraScript : MonoBehaviour
{
	public static MenuPageCameraScript Instance;
	/// <summary>
	/// Gates the rotation easing in Update; this class never sets it.
	/// </summary>
	public bool mb_StartCameraAnimation;
	
	[SerializeField]
	private GameObject mg_TitlePage;
	[SerializeField]
	private GameObject mg_WolfSelection;
	[SerializeField]
	private GameObject mg_SettingsPage;
	[SerializeField]
	private GameObject mg_StorePage;
	[SerializeField]
	private GameObject mg_ThemeSelection;
	[SerializeField]
	private GameObject mg_ModeSelection;
	[SerializeField]
	private GameObject mg_LevelSelection;

	GameObject g_TargetPosObj;
	ePAGE mTargetpage;

	
	Vector3 _NewAngle;
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start()
	{
		// Requests the menu popup ad and the regular ad as soon as the menu starts.
		IntegerAdsManager.Instance.ShowPopupAd(GameState.MENU);
		IntegerAdsManager.Instance.ShowAd(GameState.MENU);
	}

	void Update()
	{
		if (!mb_StartCameraAnimation || g_TargetPosObj == null)
			return;

		// Slerp with t = Time.deltaTime closes a fraction of the remaining angle each frame, about
		// 1/60 at 60 fps, so the turn slows as it nears the anchor. Wolf selection is skipped
		// because RotateTo drives the rotation there.
		if (mTargetpage != ePAGE.WolfSelection) {
			transform.rotation = Quaternion.Slerp (transform.rotation, g_TargetPosObj.transform.rotation, Time.deltaTime);
		}
	}

	public void ChangeCameraTarget(ePAGE mPage)
	{
		mTargetpage = mPage;

		switch (mTargetpage) {
		case ePAGE.Menu:
				// Sets the global menu-touch flag before the camera moves back to the title.
				GlobalVariables.g_bMenuTouch=true;
			g_TargetPosObj = mg_TitlePage;
		
			iTween.MoveTo(gameObject,iTween.Hash("position",g_TargetPosObj.transform.position,"time",2.5f,"easetype",iTween.EaseType.easeOutQuart));
				break;

		case ePAGE.WolfSelection:
				g_TargetPosObj = mg_WolfSelection;
				// Position and rotation both tween over 2.5 s, so they arrive together.
				iTween.MoveTo(gameObject,iTween.Hash("position",g_TargetPosObj.transform.position,"time",(2.5f),"easetype",iTween.EaseType.easeOutQuart)); 	
				iTween.RotateTo(gameObject, iTween.Hash("rotation", g_TargetPosObj.transform.eulerAngles,"time",(2.5f),"easetype",iTween.EaseType.linear));
				break;

		case ePAGE.Settings:
			iTween.MoveTo(gameObject,iTween.Hash("position",mg_SettingsPage.transform.position,"time",(2.5f),"easetype",iTween.EaseType.easeOutQuart)); 	
				g_TargetPosObj = mg_SettingsPage;
				break;

		case ePAGE.Store:

			iTween.MoveTo(gameObject,iTween.Hash("position",mg_StorePage.transform.position,"time",(2.5f),"easetype",iTween.EaseType.easeOutQuart)); 	
				g_TargetPosObj = mg_StorePage;
				break;

	
	case ePAGE.ModeSelection:
			iTween.MoveTo(gameObject,iTween.Hash("position",mg_ModeSelection.transform.position,"time",(2.5f),"easetype",iTween.EaseType.easeOutQuart)); 	
			g_TargetPosObj = mg_ModeSelection;
		break;
			
	case ePAGE.ThemeSelection:
			iTween.MoveTo(gameObject,iTween.Hash("position",mg_ThemeSelection.transform.position,"time",(2.5f),"easetype",iTween.EaseType.easeOutQuart)); 	
			g_TargetPosObj = mg_ThemeSelection;
		break;
			
			
	case ePAGE.LevelSelection:
			iTween.MoveTo(gameObject,iTween.Hash("position",mg_LevelSelection.transform.position,"time",(2.5f),"easetype",iTween.EaseType.easeOutQuart)); 	
			g_TargetPosObj = mg_LevelSelection;
			
		break;
		}
    }
	
	public void InitialCameraCallBack()
	{
		GlobalVariables.g_bMenuTouch=true;
			g_TargetPosObj = mg_TitlePage;
		// Uses linear easing, unlike easeOutQuart in ChangeCameraTarget, for a constant-speed 2.5
		// s glide to the title anchor.
		iTween.MoveTo(gameObject, iTween.Hash("position",g_TargetPosObj.transform.position, "time", 2.5f, "easetype", iTween.EaseType.linear));
	}
	
	public void SetCameraPosOnCancelled()
	{
		// Snaps straight to the title anchor with no tween, matching both position and rotation.
		transform.position = mg_TitlePage.transform.position;
			transform.rotation = mg_TitlePage.transform.rotation;
	}
}
