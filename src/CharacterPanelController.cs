/*
 * Runs the character-selection carousel. On Awake it reads each lockable character's unlock flag
 * from ES2 storage, writing false when the key is missing, copies the flag into GameConfig and
 * shows or hides that item's "Unlock Button". When the scroll view finishes recentering,
 * OnRecenterFinished enables play and sets GameConfig.selectedCharacter only for the ball or an
 * unlocked item. UnlockCharacter remembers which item's button was pressed and opens an unlock
 * dialog; UnlockItem later saves that item's flag, hides its button and selects it. FixedUpdate
 * shows or hides the two arrows from the scroll position.
 */
using UnityEngine;

public class CharacterPanelController : PanelBaseController {
	public UIScrollView scrollView;
	public UICenterOnChild centerOnChild;

	public GameObject leftArrow;
	public GameObject righArrow;

	/// <summary>
	/// Each lockable item needs a child named "Unlock Button", because Awake and UnlockItem look it
	/// up by that name and dereference the result.
	/// </summary>
	public GameObject ballItem;
	public GameObject supermanItem;
	public GameObject chickenItem;
	public GameObject magnetoItem;
	public GameObject knightItem;

	public UIButton playButton;

	public GameObject unlockDialogPrefab;
	/// <summary>
	/// Set by UnlockCharacter and read by UnlockItem, so it must be assigned before UnlockItem
	/// runs.
	/// </summary>
	private GameObject unlockedItem;

	/// <summary>
	/// When a key exists, GameConfig takes the stored value. When it is missing, only storage is
	/// written, so the GameConfig flag keeps whatever value it already had.
	/// </summary>
	private void Awake() {
		if(ES2.Exists("isSupermanUnlocked")) {
			GameConfig.isSupermanUnlocked = ES2.Load<bool>("isSupermanUnlocked");
			if(GameConfig.isSupermanUnlocked) {
				supermanItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				supermanItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			ES2.Save(false, "isSupermanUnlocked");
			supermanItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}

		if(ES2.Exists("isChickenUnlocked")) {
			GameConfig.isChickenUnlocked = ES2.Load<bool>("isChickenUnlocked");
			if(GameConfig.isChickenUnlocked) {
				chickenItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				chickenItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			ES2.Save(false, "isChickenUnlocked");
			chickenItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}

		if(ES2.Exists("isMagnetoUnlocked")) {
			GameConfig.isMagnetoUnlocked = ES2.Load<bool>("isMagnetoUnlocked");
			if(GameConfig.isMagnetoUnlocked) {
				magnetoItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				magnetoItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			ES2.Save(false, "isMagnetoUnlocked");
			magnetoItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}

		if(ES2.Exists("isKnightUnlocked")) {
			GameConfig.isKnightUnlocked = ES2.Load<bool>("isKnightUnlocked");
			if(GameConfig.isKnightUnlocked) {
				knightItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			} else {
				knightItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
			}
		} else {
			ES2.Save(false, "isKnightUnlocked");
			knightItem.transform.FindChild("Unlock Button").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Requests an interstitial ad every time the panel becomes active, not only the first time.
	/// </summary>
	private void OnEnable() {
		AdsController.Instance.ShowInterstitialAds();
	}

	private void Start () {
		// Selection changes only after a recenter completes, so until the first recenter the play
		// button keeps its scene state.
		centerOnChild.onFinished = OnRecenterFinished;
	}
	
	private void Update () {
	
	}

	/// <summary>
	/// The thresholds are in the scroll view's local x. Above -320 the left arrow is hidden, and
	/// below -2240 the right arrow is hidden. For example, at x = -1000 both arrows show. At
	/// exactly -320 or -2240 neither test matches, so that arrow stays as it was.
	/// </summary>
	private void FixedUpdate() {
		if((scrollView.transform.localPosition.x > -320) && leftArrow.activeSelf) {
			leftArrow.SetActive(false);
		} 
		if((scrollView.transform.localPosition.x < -320) && !leftArrow.activeSelf) {
			leftArrow.SetActive(true);
		} 
		if((scrollView.transform.localPosition.x < -2240) && righArrow.activeSelf) {
			righArrow.SetActive(false);
		} 
		if((scrollView.transform.localPosition.x > -2240) && !righArrow.activeSelf) {
			righArrow.SetActive(true);
		}
	}

	public void UnlockCharacter () {
		// UIButton.current is the button that fired. Its parent is the character item, whose name,
		// such as "3 Chicken", drives both the dialog and UnlockItem.
		unlockedItem = UIButton.current.transform.parent.gameObject;

		// NGUITools.AddChild parents the dialog under this panel.
		GameObject dialog = NGUITools.AddChild(gameObject, unlockDialogPrefab);

		UnlockDialogController dialogController = dialog.GetComponent<UnlockDialogController>();
		dialogController.CheckUnlockedItem(unlockedItem.name);
	}

	private void UnlockItem () {
		// Cases must match the item GameObject names exactly. A name that matches no case saves
		// nothing but still reaches the header call below.
		switch(unlockedItem.name)
		{
		case "2 Superman":
			ES2.Save(true, "isSupermanUnlocked");
			GameConfig.isSupermanUnlocked = true;
			supermanItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			playButton.isEnabled = true;
			GameConfig.selectedCharacter = Defines.Character.SUPERMAN;

			SA_Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("unlock superman");
			break;
		case "3 Chicken":
			ES2.Save(true, "isChickenUnlocked");
			GameConfig.isChickenUnlocked = true;
			chickenItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			playButton.isEnabled = true;
			GameConfig.selectedCharacter = Defines.Character.CHICKEN;

			SA_Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("unlock chicken");
			break;
		case "4 Magneto":
			ES2.Save(true, "isMagnetoUnlocked");
			GameConfig.isMagnetoUnlocked = true;
			magnetoItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			playButton.isEnabled = true;
			GameConfig.selectedCharacter = Defines.Character.MAGNETO;

			SA_Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("unlock magneto");
			break;
		case "5 Knight":
			ES2.Save(true, "isKnightUnlocked");
			GameConfig.isKnightUnlocked = true;
			knightItem.transform.FindChild("Unlock Button").gameObject.SetActive(false);
			playButton.isEnabled = true;
			GameConfig.selectedCharacter = Defines.Character.KNIGHT;

			SA_Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("unlock knight");
			break;
		}

		// The scene must contain an object named "Header" with a HeaderController, since the
		// lookup is dereferenced directly.
		GameObject.Find("Header").GetComponent<HeaderController>().SubtractCoin(0);
	}

	void OnRecenterFinished()
	{
		Debug.Log(centerOnChild.centeredObject.name);
		// "1 Ball" has no lock check. For a locked item, play is disabled and selectedCharacter
		// keeps its previous value. A name that matches no case leaves the button as it is.
		switch(centerOnChild.centeredObject.name) {
		case "1 Ball":
			playButton.isEnabled = true;
			GameConfig.selectedCharacter = Defines.Character.BALL;
			break;
		case "2 Superman":
			if(GameConfig.isSupermanUnlocked) {
				playButton.isEnabled = true;
				GameConfig.selectedCharacter = Defines.Character.SUPERMAN;
			} else {
				playButton.isEnabled = false;
			}
			break;
		case "3 Chicken":
			if(GameConfig.isChickenUnlocked) {
				playButton.isEnabled = true;
				GameConfig.selectedCharacter = Defines.Character.CHICKEN;
			} else {
				playButton.isEnabled = false;
			}
			break;
		case "4 Magneto":
			if(GameConfig.isMagnetoUnlocked) {
				playButton.isEnabled = true;
				GameConfig.selectedCharacter = Defines.Character.MAGNETO;
			} else {
				playButton.isEnabled = false;
			}
			break;
		case "5 Knight":
			if(GameConfig.isKnightUnlocked) {
				playButton.isEnabled = true;
				GameConfig.selectedCharacter = Defines.Character.KNIGHT;
			} else {
				playButton.isEnabled = false;
			}
			break;
		}
	}
}
