/*
 * Shows a loading screen whose text cycles Loading, Loading., Loading.. and Loading... one step
 * per second of scaled time. After 2 s it loads the scene named in
 * GlobalVariables.g_sSceneToBeLoaded.
 */
using UnityEngine;

public class LoadingPageScript : MonoBehaviour
{
    float f_Timer = 0;
    float f_TargetTimer = 1;
    int _iDotCount;

    [SerializeField]
    private GameObject mg_Text;

    void Start()
    {
        // The sound singleton may not exist yet, so music starts only if it does.
        if (SoundManager.mInstance != null)
        {
            SoundManager.mInstance.PlayBG1Sound(eSoundState.On);
        }
        mg_Text.guiText.text = "Loading";
        // With one step per second and a 2 s delay, usually only Loading. and possibly Loading..
        // appear before the switch.
        Invoke("LoadNextScene", 2.0f);
    }

    void Update()
    {
        f_Timer += Time.deltaTime;
        if (f_Timer > f_TargetTimer)
        {
            f_Timer = 0;
            _iDotCount++;
            // Wraps the count so it cycles 0 to 3.
            if (_iDotCount > 3)
            {
                _iDotCount = 0;
            }
            switch (_iDotCount)
            {
                case 0:
                    mg_Text.guiText.text = "Loading";
                    break;
                case 1:
                    mg_Text.guiText.text = "Loading.";
                    break;
                case 2:
                    mg_Text.guiText.text = "Loading..";
                    break;
                case 3:
                    mg_Text.guiText.text = "Loading...";
                    break;
            }
        }
    }
    void LoadNextScene()
    {
        Application.LoadLevel(GlobalVariables.g_sSceneToBeLoaded);
    }
}
