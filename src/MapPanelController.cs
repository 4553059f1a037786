/*
 * Keeps four lockable map themes (Brick, Cloud, Iron, Wooden) in step with saved unlock flags. The
 * classic map has no lock handling here. Awake reads each flag through ES2, copies it into
 * GameConfig, and either enables the theme's select button or shows its "Unlock Button".
 * FixedUpdate shows or hides the scroll arrows from the scroll view's x position. Unlocking takes
 * two steps: UnlockThemeOnClick remembers the clicked item and opens an UnlockDialogController as
 * a child of this panel, and the dialog then sends "UnlockItem" back to its parent, which saves
 * the flag and updates the UI.
 */
using UnityEngine;

public class MapPanelController : PanelBaseController {
	public UIScrollView scrollView;
	
	public GameObject leftArrow, righArrow;
	
	public GameObject classicMap, brickMap, cloudMap, ironMap, woodenMap;
	
	public GameObject unlockDialogPrefab;
	
	private GameObject unlockedItem;
	
	/// <summary>
	/// Each of the four blocks follows the same pattern. On a first run the key is missing, so
	/// false is saved, the button is disabled and the unlock button is shown. On later runs the
	/// saved value is loaded and applied.
	/// </summary>
	void Awake() {
		if(ES2.Exists("isBrickMapUnlocked")) {
			GameConfig.isBrickMapUnlocked = ES2.Load<bool>("isBrickMapUnlocked");
			if(GameConfig.isBrickMapUnlocked) {
				// The children are looked up by exact name ("Brick", "Unlock Button"), so renaming
				// them in the scene makes FindChild return null and this line throw.
				brickMap.transform.FindChild("Brick").GetComponent<UIButton>().isEnabled = true;
				brickMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				brickMap.transform.FindChild("Brick").GetComponent<UIButton>().isEnabled = false;
				brickMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			// Saving false means later launches take the Exists branch. This branch does not
			// assign GameConfig.isBrickMapUnlocked, so that flag keeps whatever value it already
			// had.
			ES2.Save<bool>(false, "isBrickMapUnlocked");
			brickMap.transform.FindChild("Brick").GetComponent<UIButton>().isEnabled = false;
			brickMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}
		
		if(ES2.Exists("isCloudMapUnlocked")) {
			GameConfig.isCloudMapUnlocked = ES2.Load<bool>("isCloudMapUnlocked");
			if(GameConfig.isCloudMapUnlocked) {
				cloudMap.transform.FindChild("Cloud").GetComponent<UIButton>().isEnabled = true;
				cloudMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				cloudMap.transform.FindChild("Cloud").GetComponent<UIButton>().isEnabled = false;
				cloudMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			ES2.Save<bool>(false, "isCloudMapUnlocked");
			cloudMap.transform.FindChild("Cloud").GetComponent<UIButton>().isEnabled = false;
			cloudMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}
		
		if(ES2.Exists("isIronMapUnlocked")) {
			GameConfig.isIronMapUnlocked = ES2.Load<bool>("isIronMapUnlocked");
			if(GameConfig.isIronMapUnlocked) {
				ironMap.transform.FindChild("Iron").GetComponent<UIButton>().isEnabled = true;
				ironMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				ironMap.transform.FindChild("Iron").GetComponent<UIButton>().isEnabled = false;
				ironMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			ES2.Save<bool>(false, "isIronMapUnlocked");
			ironMap.transform.FindChild("Iron").GetComponent<UIButton>().isEnabled = false;
			ironMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}
		
		if(ES2.Exists("isWoodenMapUnlocked")) {
			GameConfig.isWoodenMapUnlocked = ES2.Load<bool>("isWoodenMapUnlocked");
			if(GameConfig.isWoodenMapUnlocked) {
				woodenMap.transform.FindChild("Wooden").GetComponent<UIButton>().isEnabled = true;
				woodenMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				woodenMap.transform.FindChild("Wooden").GetComponent<UIButton>().isEnabled = false;
				woodenMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			ES2.Save<bool>(false, "isWoodenMapUnlocked");
			woodenMap.transform.FindChild("Wooden").GetComponent<UIButton>().isEnabled = false;
			woodenMap.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Worked positions: at x = -100 the left arrow is hidden and the right one shown; at x = -1000
	/// both are shown; at x = -2500 the left is shown and the right hidden. At exactly -320 or
	/// -2240 neither comparison holds, so that arrow keeps its current state.
	/// </summary>
	void FixedUpdate() {
		if(scrollView.transform.localPosition.x > -320f) {
			// The activeSelf checks mean SetActive is called only when the state actually changes,
			// not on every fixed step.
			if(leftArrow.activeSelf) {
				leftArrow.SetActive(false);
			}
		}
		if(scrollView.transform.localPosition.x < -320f) {
			if(!leftArrow.activeSelf) {
				leftArrow.SetActive(true);
			}
		}
		
		if(scrollView.transform.localPosition.x < -2240f) {
			if(righArrow.activeSelf) {
				righArrow.SetActive(false);
			}
		}
		
		if(scrollView.transform.localPosition.x > -2240f) {
			if(!righArrow.activeSelf) {
				righArrow.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// UIButton.current is the button that raised this click, so this must run as an NGUI click
	/// handler. Its parent's name (for example "2 Brick") identifies the theme, and UnlockItem
	/// reads that name later.
	/// </summary>
	public void UnlockThemeOnClick(){
		unlockedItem = UIButton.current.transform.parent.gameObject;
		
		// Making the dialog a child of this panel is what lets the dialog reach UnlockItem through
		// transform.parent.SendMessage.
		GameObject dialogObject = NGUITools.AddChild(this.gameObject, unlockDialogPrefab);
		dialogObject.GetComponent<UnlockDialogController>().CheckUnlockedItem(unlockedItem.name);
	}
	
	/// <summary>
	/// This method is reached by name through SendMessage from the dialog, so renaming it breaks
	/// the unlock silently. It depends on unlockedItem having been set by UnlockThemeOnClick.
	/// </summary>
	void UnlockItem(){
		switch (unlockedItem.name) {
		// These case strings must match the item object names and the names
		// UnlockDialogController.CheckUnlockedItem expects.
		case "2 Brick":
			ES2.Save<bool>(true,"isBrickMapUnlocked");
			GameConfig.isBrickMapUnlocked = true;
			brickMap.transform.FindChild("Brick").GetComponent<UIButton>().isEnabled = true;
			brickMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			break;
			
		case "3 Cloud":
			ES2.Save<bool>(true, "isCloudMapUnlocked");
			GameConfig.isCloudMapUnlocked = true;
			cloudMap.transform.FindChild("Cloud").GetComponent<UIButton>().isEnabled = true;
			cloudMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			break;
			
		case "4 Iron":
			ES2.Save<bool>(true, "isIronMapUnlocked");
			GameConfig.isIronMapUnlocked = true;
			ironMap.transform.FindChild("Iron").GetComponent<UIButton>().isEnabled = true;
			ironMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			break;
			
		case "5 Wooden":
			ES2.Save<bool>(true, "isWoodenMapUnlocked");
			GameConfig.isWoodenMapUnlocked = true;
			woodenMap.transform.FindChild("Wooden").GetComponent<UIButton>().isEnabled = true;
			woodenMap.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			break;
			
		// An unmatched name saves nothing, but the achievement and header calls below still run.
		default:
			break;
		}
		
		// This runs after every switch outcome, including the default case.
		UM_GameServiceManager.Instance.UnlockAchievement("unlock new theme");
		GameObject.Find ("Header").GetComponent<HeaderController>().SubtractCoin(0);
	}
}
