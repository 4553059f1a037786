/*
 * Controls the menu scene. Awake loads player data, fixes the UI root height and sets the sleep
 * timeout. Start either shows the start panel or sends "ChangePanel" with the current
 * GameConfig.menuState to the panel group, and then initializes ads. The menu and high-score
 * buttons store the new state in GameConfig before forwarding it, which is how Start can reopen
 * the same panel later. PlayButtonClick loads a scene chosen by GameConfig.selectedMap.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {
	private static string currentPanel;

	public UIRoot menuGUI;
	public GameObject menuPanelGroup;
	public GameObject startPanel;
	public FBController fbController;

	public UISprite background;

	private void Awake () {
		GameConfig.LoadPlayerData();
		CheckScreenResolution();
		// Unity reads a positive sleepTimeout as seconds.
		Screen.sleepTimeout = 20;
	}

	private void Start () {
		if(GameConfig.menuState == Defines.MenuState.START) {
			startPanel.SetActive(true);
		} else {
			startPanel.SetActive(false);
			menuPanelGroup.SendMessage("ChangePanel", GameConfig.menuState);
		}
		AdsController.Instance.Init();
	}

	private void ActiveStartPanel () {
		GameConfig.menuState = Defines.MenuState.START;
		startPanel.SetActive(true);
	}

	private void CheckScreenResolution () {
		float screenRatio = (float)Screen.width/(float)Screen.height;
		Debug.Log(screenRatio/Defines.targetAspectRatio);
		Debug.Log(Screen.width+"----"+Screen.height);
		// The aspect ratio is only logged. The manual height is always 1024.
		menuGUI.manualHeight = 1024;
	}

	public void MenuButtonClick () {
		GameConfig.menuState = Defines.MenuState.MAP;
		startPanel.SetActive(false);
		menuPanelGroup.SendMessage("ChangePanel", GameConfig.menuState);

		AdsController.Instance.CreateBottomBanner();
	}

	public void HighScoreButtonClick () {
		GameConfig.menuState = Defines.MenuState.HIGHSCORE;
		startPanel.SetActive(false);
		menuPanelGroup.SendMessage("ChangePanel", GameConfig.menuState);

		AdsController.Instance.CreateBottomBanner();
	}

	public void PlayButtonClick () {
		if(GameConfig.selectedMap == Defines.Map.BRICK) {
			Application.LoadLevel("Brick Theme Game");
		} else if(GameConfig.selectedMap == Defines.Map.CLOUD) {
			Application.LoadLevel("Cloud Theme Game");
		} else if(GameConfig.selectedMap == Defines.Map.IRON) {
			Application.LoadLevel("Iron Theme Game");
		} else if(GameConfig.selectedMap == Defines.Map.WOODEN) {
			Application.LoadLevel("Wooden Theme Game");
		} else {
			Application.LoadLevel("Classic Theme Game");
		}
	}

	public void FbButtonClick () {
		// Does nothing when offline. When logged in it opens the invite selector; otherwise it
		// starts Facebook initialization.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (Facebook.Unity.FB.IsLoggedIn) {
				fbController.CallInviteFriendSelector();
			} else {
				fbController.CallFBInit();
			}
		}
	}

	public void SoundButtonClick () {
		GameConfig.isSoundMuted = !GameConfig.isSoundMuted;
		// The toggle is saved before the start panel redraws its sound button.
		ES2.Save(GameConfig.isSoundMuted, "isSoundMuted");
		startPanel.GetComponent<StartPanelController>().ChangeSoundButtonSprite();
	}
}
