/*
 * Slides panels horizontally over one second with iTween. The "in" methods jump the panel to -640
 * or 640 and move it to x = 0. The "out" methods move it to -640 or 640, then deactivate it in
 * OnAnimFinished. The static isAnim is shared by every panel: only the out methods set it, and
 * OnAnimFinished clears it.
 */
using UnityEngine;

public class PanelBaseController : MonoBehaviour {
	public static bool isAnim = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void LeftInAnim() {
		transform.localPosition = new Vector3(-640, transform.localPosition.y, transform.localPosition.z);
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "time", 1f, "islocal", true));
	}
	
	void LeftOutAnim() {
		isAnim = true;
		iTween.MoveTo(this.gameObject, iTween.Hash("x", -640f, "time", 1f, "islocal", true, "oncomplete", "OnAnimFinished"));
	}
	
	void RightInAnim() {
		transform.localPosition = new Vector3(640, transform.localPosition.y, transform.localPosition.z);
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "time", 1f, "islocal", true));
	}
	
	void RightOutAnim() {
		isAnim = true;
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 640f, "time", 1f, "islocal", true, "oncomplete", "OnAnimFinished"));
	}
	
	void OnAnimFinished(){
		isAnim = false;
		this.gameObject.SetActive(false);
	}
}
