/*
 * Cycles a UILabel's text through the chars entries, one every time seconds, wrapping back to the
 * first; each enable restarts from index 0 after one full wait, and disable stops the loop.
 */
using UnityEngine;
using System.Collections;

public class GUILabelAnimator : MonoBehaviour
{	
	private UILabel lbl;
	public float time;
	public string[] chars;
	private int count;
	
	private void Awake() {
		this.lbl = base.GetComponent<UILabel>();
	}
	
	private void OnEnable() {
		this.count = 0;
		StartCoroutine(this.UpdateLabls());
	}
	
	private void OnDisable() {
		base.StopAllCoroutines();
	}
	
	private IEnumerator UpdateLabls() {
		while(true) {
			yield return new WaitForSeconds(this.time);
			this.lbl.text = this.chars[this.count];
			
			this.count++;
			if(this.count >= this.chars.Length)
				this.count = 0;
		}
	}
}
