/*
 * Turns on the start panel's four buttons and picks the sound icon from GameConfig.isSoundMuted.
 * ChangeSoundButtonSprite makes the same choice again whenever it is called after the flag
 * changes.
 */
using UnityEngine;

public class StartPanelController : PanelBaseController {
	public GameObject highScoreButton, menuButton, facebookButton, soundButton;
	
	private UISprite soundSprite;
	
	// Use this for initialization
	void Start () {
		highScoreButton.SetActive(true);
		menuButton.SetActive(true);
		facebookButton.SetActive(true);
		soundButton.SetActive(true);
		
		soundSprite = soundButton.GetComponent<UISprite>();
		
		if (GameConfig.isSoundMuted) {
			soundSprite.spriteName = "Sound-off-icon";
			// normalSprite is set as well, so the NGUI button returns to this icon rather than the
			// old one after hover or press states.
			soundButton.GetComponent<UIButton>().normalSprite = "Sound-off-icon";
		} else {
			soundSprite.spriteName = "Sound-on-icon";
			soundButton.GetComponent<UIButton>().normalSprite = "Sound-on-icon";
		}
	}
	
	public void ChangeSoundButtonSprite() {
		if (GameConfig.isSoundMuted) {
			soundSprite.spriteName = "Sound-off-icon";
			soundButton.GetComponent<UIButton>().normalSprite = "Sound-off-icon";
		} else {
			soundSprite.spriteName = "Sound-on-icon";
			soundButton.GetComponent<UIButton>().normalSprite = "Sound-on-icon";
		}
	}
}
