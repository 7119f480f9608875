/*
 * Holds references to a level progress widget's level labels, experience label and experience bar
 * sprites. It calls the public UpdateGUI each time it is enabled.
 */
using UnityEngine;

	public class GUIWdPlayerLevelProgress : MonoBehaviour {
		//-------------------------------------------------------
		//		Variables
		//-------------------------------------------------------
		[Header ("GUI References")]
		public UILabel lbCurrentLevel;
		public UILabel lbCurrentLevelCircle;
		public UILabel lbNextLevel;
		public UILabel lbExperience;
		public UISprite spExperienceProgressBar;
		public UISprite spExperienceProgressBarFill;

		//-------------------------------------------------------
		//		Eventos
		//-------------------------------------------------------
		void OnEnable () {
			UpdateGUI ();
		}

		public void UpdateGUI () {
		}
	}
