/*
 * Raises OnSceneStartLoaded from Start if anything subscribed, and exposes an instance that is
 * found once with FindObjectOfType and then cached.
 */
using System;
using UnityEngine;

public class SceneMainLogic : MonoBehaviour
{
	public delegate void SceneStartLoadedCallBack ();

	public static SceneMainLogic.SceneStartLoadedCallBack OnSceneStartLoaded;

	public UIRoot uiRootGame;

	public static bool started;

	private static SceneMainLogic _instance;

	public static SceneMainLogic instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<SceneMainLogic>();
			}
			return _instance;
		}
	}

	private void Start ()
	{
		if (SceneMainLogic.OnSceneStartLoaded != null)
		{
			SceneMainLogic.OnSceneStartLoaded();
		}
	}

	private void OnEnable ()
	{
		// started is static, so the first enable hides uiRootGame and every later enable shows it.
		NGUITools.SetActive (this.uiRootGame.gameObject, SceneMainLogic.started);
		SceneMainLogic.started = true;
	}
}
