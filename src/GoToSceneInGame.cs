/*
 * A trigger that, when the first collider enters, records a spawn point and the matching POI info
 * with the car loader and then loads the configured main scene.
 */
using UnityEngine;

public class GoToSceneInGame : MonoBehaviour 
{

	public MainScene mainScene;
	public Transform spawnPointReference;
	POIInfo poiInfo;
	bool alreadyTriggered = false;
	void OnTriggerEnter(Collider other)
	{
		// Later entries are ignored, so each instance requests the scene load only once.
		if (alreadyTriggered)
			return;
		alreadyTriggered=true;

		if (mainScene == MainScene.CAR_STORE)
		{
			poiInfo = GetComponent<POICarStore>().poiInfo;
		}
		if (mainScene == MainScene.MAIN_MENU) 
		{
			// Returning to the main menu also sets the tier-view flag.
			Singleton<ManagerScenes>.instance.goToTierView=true;
			poiInfo = GetComponent<POIGarage>().poiInfo;
		}

        if (mainScene == MainScene.WORKSHOP) {
            poiInfo = GetComponent<POIWorkshop>().poiInfo;
            // Only the two listed workshop ids select a workshop entry; any other id keeps the
            // previous selection.
            switch (poiInfo.id) {
                case "POI_WORKSHOP_1":
                    Singleton<ManagerPOIInfo>.instance.poisWorkshop = Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[0];
                    break;
                case "POI_WORKSHOP_2":
                    Singleton<ManagerPOIInfo>.instance.poisWorkshop = Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[1];
                    break;
            }
        }
		
		Singleton<ManagerCarLoader>.instance.SetSpawnPoint(spawnPointReference.position, poiInfo, spawnPointReference.rotation);
		Singleton<ManagerScenes>.instance.LoadMainScene(mainScene, true);
	}
}
