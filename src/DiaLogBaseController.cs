/*
 * Dialog base holding a content panel and backdrop; AppearAnim punch-scales the content for 0.8
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class DiaLogBaseController : MonoBehaviour {
	public GameObject contentPanel;
	public GameObject transparentBg;

	private void Start () {
	
	}
	
	private void Update () {
	
	}

	private IEnumerator AppearAnim() {
		iTween.PunchScale(contentPanel, new Vector3(0.2f, 0.2f, 1), 0.8f);
		yield return new WaitForSeconds(0.8f);
	}

	private void DisappearAnim() {

	}
}
