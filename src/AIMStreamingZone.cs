/*
 * Tracks whether a zone is loaded and starts a load or unload coroutine only when that state
 * actually changes, so repeated calls each frame do nothing.
 */
using UnityEngine;
using System.Collections;

public class AIMStreamingZone : MonoBehaviour {

	public string zoneName;

	private AsyncOperation async;
	private bool isZoneLoaded;

	public void UnloadZone()
	{
		if (this.isZoneLoaded)
		{
			this.isZoneLoaded = false;
			this.StartCoroutine("StartUnloadZone");
		}
	}

	private IEnumerator StartUnloadZone()
	{
		yield return new WaitForSeconds(0.1f);
	}

	public void LoadZone()
	{
		if (!this.isZoneLoaded)
		{
			this.isZoneLoaded = true;
			this.StartCoroutine("StartLoadZone");
		}
	}

	private IEnumerator StartLoadZone()
	{
		yield return new WaitForSeconds(0.1f);
	}
}
