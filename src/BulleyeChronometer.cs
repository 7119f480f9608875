/*
 * Runs a timer that refreshes bulleye targets. Load rebuilds the chronometer controller under a
 * fixed PlayerPrefs key, using the interval from the economy data. AddTime forwards elapsed time
 * to the controller. A completed interval reloads every target; otherwise the timer reloads itself
 * only when its data reports availability.
 */
using UnityEngine;

public class BulleyeChronometer : MonoBehaviour, ITimeable
{
	[SerializeField] ChronometerItemsController chronoController;

	#region PlayerPrefs Data
	string KEY_PLAYER_PREFS {
		get {  return Application.bundleIdentifier + "_" + "BulleyeChronometer"; }
	}
	#endregion

	void OnEnable ()
	{
		AutoLoad.OnAutoLoadSignal += Load;

		ManagerPlayerPrefs.OnStopSave += OnStopSave;
	}

	void OnDisable ()
	{
		AutoLoad.OnAutoLoadSignal -= Load;

		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
	}

	void Start()
	{
		Load ();
	}
	void OnStopSave(bool mustStopToSave)
	{
		chronoController.StopSave (mustStopToSave);
	}
	void Load()
	{
		// A new controller replaces the old one on every load signal, so state comes back only
		// from the saved key.
		chronoController = new ChronometerItemsController (KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.bulleyesDAO.GetTimeBetweentItems (), 0f);
		chronoController.Load (false);
		chronoController.checkTimeFrozen = true;
	}

	/// <param name="timeAmount">Time amount.</param>
	public void AddTime(double timeAmount)
	{
		// A true result means the interval finished, so every cluster is refilled before the timer
		// restarts.
		if (chronoController.AddTime (timeAmount)) 
		{	
			// Reload all bullyes becuase
			// new clusters are available
			Singleton<ManagerBulleye>.instance.ReloadBulleye ();

			chronoController.Reload ();

		} 
		else if (chronoController.data.isAvailable) 
		{
			// Reload this cluster because
			// new bullyes are available
			chronoController.Reload ();
		}
	}
}
