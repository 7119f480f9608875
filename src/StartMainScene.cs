using UnityEngine;

public class StartMainScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // Goes straight to the main menu without the loading overlay.
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, false);
	}
}
