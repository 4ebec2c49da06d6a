using UnityEngine;

public class LoadingPageMenu : MonoBehaviour
{


    void Start()
    {
        // Cleared each time this screen starts, so earlier cancels are forgotten.
        PlayerPrefs.SetInt("OnRateCancelClic", 0);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
