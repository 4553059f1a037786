/*
 * Directs navigation between the map, character, upgrade, shop and high-score panels, recording
 * the screen in GameConfig.menuState and the visible panel in currentPanel. Forward moves (map to
 * character to upgrade, or any panel to shop) send LeftOutAnim to the current panel and
 * RightInAnim to the next. BackButtonClick reverses them with RightOutAnim and LeftInAnim. These
 * messages are handled by PanelBaseController, whose static isAnim flag blocks new moves while a
 * slide-out runs. Going back from the map or high scores hides the header and background and asks
 * "GUIController" to show the start panel.
 */
using UnityEngine;

public class MenuPanelController : MonoBehaviour {
	
	public GameObject mapPanel, characterPanel, upgradePanel, shopPanel, highScorePanel;
	
	public GameObject header, background, shopButton, restoreButton;
	
	public AudioClip minimiseWindowSound, tapSound;
	
	private GameObject currentPanel;
	
	/// <summary>
	/// ShopButtonClick stores this, and the SHOP case of BackButtonClick restores it.
	/// </summary>
	private Defines.MenuState previousState;
	/// <summary>
	/// The navigation methods below read PanelBaseController.isAnim, not this field.
	/// </summary>
	public static bool isAnim = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Activates the header, background and the panel for the given state without any slide. It
	/// does not write GameConfig.menuState.
	/// </summary>
	void ChangePanel(Defines.MenuState state){
		if(!header.activeSelf){
			header.SetActive(true);
		}
		
		if(!background.activeSelf) {
			background.SetActive(true);
		}
		
		switch (state) {
		case Defines.MenuState.HIGHSCORE:
			shopButton.SetActive(false);
			highScorePanel.SetActive(true);
			currentPanel = highScorePanel;
			break;
			
		case Defines.MenuState.MAP:
			mapPanel.SetActive(true);
			currentPanel = mapPanel;
			break;
			
		case Defines.MenuState.CHARACTER:
			characterPanel.SetActive(true);
			currentPanel = characterPanel;

			if(!GameConfig.isSoundMuted)
				NGUITools.PlaySound(minimiseWindowSound);
			break;
			
		case Defines.MenuState.UPGRADE:
			upgradePanel.SetActive(true);
			currentPanel = upgradePanel;
			if(!GameConfig.isSoundMuted)
				NGUITools.PlaySound(minimiseWindowSound);
			break;
			
		// currentPanel is left pointing at the panel shown before the shop, and the SHOP case of
		// BackButtonClick slides that panel back in.
		case Defines.MenuState.SHOP:
			shopPanel.SetActive(true);

			shopButton.SetActive(false);
			if(!GameConfig.isSoundMuted)
				NGUITools.PlaySound(minimiseWindowSound);
			break;
			
		default:
			break;
		}
	}
	
	/// <summary>
	/// The action depends on GameConfig.menuState. For example, CHARACTER slides the character
	/// panel out to the right, slides the map panel in from the left, and sets the state to MAP.
	/// </summary>
	public void BackButtonClick(){
		switch (GameConfig.menuState) {
		case Defines.MenuState.MAP:
			mapPanel.SetActive(false);
			header.SetActive(false);
			background.SetActive(false);
			GameObject.Find("GUIController").SendMessage("ActiveStartPanel");
			break;
		case Defines.MenuState.HIGHSCORE:
			shopButton.SetActive(true);
			highScorePanel.SetActive(false);
			header.SetActive(false);
			background.SetActive(false);
			GameObject.Find("GUIController").SendMessage("ActiveStartPanel");
			break;
		case Defines.MenuState.CHARACTER:
			// RightOutAnim sets isAnim and OnAnimFinished clears it, so a back press during a
			// one-second slide is ignored.
			if(!PanelBaseController.isAnim){
				// OnAnimFinished deactivates any panel that slid out, so the panel coming back
				// must be reactivated before it can slide in.
				if(!mapPanel.activeSelf)
					mapPanel.SetActive(true);
				
				characterPanel.SendMessage("RightOutAnim");
				mapPanel.SendMessage("LeftInAnim");
				currentPanel = mapPanel;
				GameConfig.menuState = Defines.MenuState.MAP;
				if(!GameConfig.isSoundMuted)
					NGUITools.PlaySound(minimiseWindowSound);
			}
			break;
		case Defines.MenuState.UPGRADE:
			if(!PanelBaseController.isAnim){
				if(!characterPanel.activeSelf)
					characterPanel.SetActive(true);
				
				upgradePanel.SendMessage("RightOutAnim");
				characterPanel.SendMessage("LeftInAnim");
				currentPanel = characterPanel;
				GameConfig.menuState = Defines.MenuState.CHARACTER;
				if(!GameConfig.isSoundMuted)
					NGUITools.PlaySound(minimiseWindowSound);
			}
			break;
		case Defines.MenuState.SHOP:
			if(!PanelBaseController.isAnim){
				if(!currentPanel.activeSelf)
					currentPanel.SetActive(true);
				
				shopPanel.SendMessage("RightOutAnim");
				currentPanel.SendMessage("LeftInAnim");
				shopButton.SetActive(true);
				// This returns to whichever state was current when the shop opened, for example
				// UPGRADE.
				GameConfig.menuState = previousState;
				if(!GameConfig.isSoundMuted)
					NGUITools.PlaySound(minimiseWindowSound);
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// The clicked button's name picks the map, so "Iron" gives IRON. Any name not listed,
	/// including the classic map's button, gives CLASSIC.
	/// </summary>
	public void MapItemClick() {
		if(!PanelBaseController.isAnim){
			if(!characterPanel.activeSelf)
				characterPanel.SetActive(true);
			
			switch(UIButton.current.name){
			case "Brick":
				GameConfig.selectedMap = Defines.Map.BRICK;
				break;
				
			case "Cloud":
				GameConfig.selectedMap = Defines.Map.CLOUD;
				break;
				
			case "Iron":
				GameConfig.selectedMap = Defines.Map.IRON;
				break;

			case "Wooden":
				GameConfig.selectedMap = Defines.Map.WOODEN;
				break;
				
			default:
				GameConfig.selectedMap = Defines.Map.CLASSIC;
				break;
			}
			
			mapPanel.SendMessage("LeftOutAnim");
			characterPanel.SendMessage("RightInAnim");
			currentPanel = characterPanel;
			GameConfig.menuState = Defines.MenuState.CHARACTER;
			if(!GameConfig.isSoundMuted)
				NGUITools.PlaySound(minimiseWindowSound);
			// A bottom banner is requested each time the character panel is entered from the map.
			AdsController.Instance.CreateBottomBanner();
		}
	}
	
	public void UpgradeButtonClick() {
		if(!PanelBaseController.isAnim){
			if(!upgradePanel.activeSelf)
				upgradePanel.SetActive(true);
			
			characterPanel.SendMessage("LeftOutAnim");
			upgradePanel.SendMessage("RightInAnim");
			currentPanel = upgradePanel;
			GameConfig.menuState = Defines.MenuState.UPGRADE;
			if(!GameConfig.isSoundMuted){
				NGUITools.PlaySound(tapSound);
				NGUITools.PlaySound(minimiseWindowSound);
			}
		}
	}
	
	public void ShopButtonClick() {
		// When the device reports no network, nothing happens at all, with no sound and no state
		// change.
		if(!PanelBaseController.isAnim && Application.internetReachability != NetworkReachability.NotReachable){
			shopButton.SetActive(false);
			if(!shopPanel.activeSelf)
				shopPanel.SetActive(true);
			currentPanel.SendMessage("LeftOutAnim");
			shopPanel.SendMessage("RightInAnim");
			// The old state must be saved before it is overwritten, or the back button could not
			// return to it.
			previousState = GameConfig.menuState;
			GameConfig.menuState = Defines.MenuState.SHOP;
			if(!GameConfig.isSoundMuted){
				NGUITools.PlaySound(minimiseWindowSound);
			}
		}
	}
}
