/*
 * Clears the static Instance on wake; Start and Update do nothing.
 */
using UnityEngine;

public class MenuPageHandler : MonoBehaviour
{

    public static MenuPageHandler Instance;
    void Awake()
    {
        Instance = null;
    }
	void Start () {
	
	}
	
	void Update () {
	
	}
}
