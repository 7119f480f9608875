/*
 * Spawns popup panel prefabs as children of the current NGUI root.
 */
using UnityEngine;

public class ManagerPopUps : Singleton<ManagerPopUps> {

	public GameObject pnTicketTimer;
	public GameObject pnCarDeny;

	public void LaunchTicketTimer() {
		
		NGUITools.AddChild(UIRootController.currentUIRoot, this.pnTicketTimer);
	}

	public void LaunchCarDeny(int carId) {
		GameObject panel = NGUITools.AddChild(UIRootController.currentUIRoot, this.pnCarDeny);
		// The prefab must carry GUIWdCarDeny, or GetComponent returns null and this call throws.
		panel.GetComponent<GUIWdCarDeny>().UpdateInfo(carId);
	}
}
