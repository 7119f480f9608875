/*
 * Shows a frame count in fpsText about once per second of scaled game time, and reloads the active
 * scene on request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[AddComponentMenu("RVP/C#/Demo Scripts/Performance Stats", 1)]
public class PerformanceStats : MonoBehaviour {
	public Text fpsText;
	private float fpsUpdateTime;
	private int frames;

	void Update (){
		// Counts down one second; the frame that writes the count starts the next window at zero
		// instead of counting itself.
		fpsUpdateTime = Mathf.Max (0, fpsUpdateTime - Time.deltaTime);
		if (fpsUpdateTime == 0) {
			fpsText.text = "FPS: " + frames.ToString ();
			fpsUpdateTime = 1;
			frames = 0;
		} else {
			frames++;
		}
	}
    public void Restart()
    {
        // Reload currently active scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        // Reset timescale to ensure a normal playing speed.
        Time.timeScale = 1.0f;
    }
}
