/*
 * Decides, on Android, what to do with a downloaded cloud save: ReadDataDaily routes to a user
 * conflict, a data conflict or a discard through the base helpers, and ShowConflictData opens the
 * data-conflict window.
 */
using UnityEngine;

public class CloudPrefsAndroidController : CloudPrefsController
{
	public CloudPrefsAndroidController()
	{
	}

	public override void ShowConflictData()
	{
		// Opens only with a UI root and matching local, Google and cloud ids; otherwise nothing
		// opens and cloudDataPrefs stays pending.
		if (this.currentUIRoot != null && this.isLocalAndGoogleSameAccount && this.cloudDataPrefs.idGooglePlay == this.prefsData.idGooglePlay)
		{
			NGUITools.AddChild(this.currentUIRoot, this.wdCloudConflict).GetComponentInChildren<GUIWdCloudConflict>().Init(base.GetPreferences(), this.cloudDataPrefs);
		}
	}

	public override void ReadDataDaily()
	{
		Logger.Log(this.TAG, "ReadDataDaily ids data -> local: " + this.prefsData.idGooglePlay + " cloud: " + this.cloudDataPrefs.idGooglePlay + " google: " + Singleton<ManagerSocial>.instance.PlayerId());
		Logger.Log(this.TAG, string.Concat(new object[]
		{
			"ReadDataDaily hot datas -> local [device:",
			this.prefsData.lastIdSaved,
			", timePlayed: ",
			this.prefsData.playerGlobalPlayTime,
			"] cloud [id:",
			this.cloudDataPrefs.id,
			", timePlayed: ",
			this.cloudDataPrefs.playerGlobalPlayTime,
			"] "
		}));
		// Blocks further cloud loads until this result is settled.
		this.canReadData = false;
		if (this.isLocalAndGoogleSameAccount)
		{
			if (this.cloudDataPrefs.idGooglePlay != this.prefsData.idGooglePlay)
			{
				base.LaunchConflictBetweentUser();
			}
			else if (this.prefsData.lastIdSaved != this.cloudDataPrefs.id || this.prefsData.playerGlobalPlayTime < this.cloudDataPrefs.playerGlobalPlayTime)
			{
				base.LaunchConflictBetweentData();
			}
			else
			{
				// Reached when ids match and local playtime is not lower, e.g. 500 s local against
				// 300 s in the cloud.
				base.DiscardCloudData();
			}
		}
		else if (this.isLocalUserLoged && !this.isLocalAndGoogleSameAccount)
		{
			base.LaunchConflictBetweentUser();
		}
		else
		{
			base.DiscardUnknowReason();
		}
	}
}
