/*
 * Confirmation dialog for unlocking a theme or character. CheckUnlockedItem sets the label from
 * the item's object name. UnlockTheme either opens the more-coin dialog or sends "UnlockItem" to
 * the parent panel, and destroys this dialog in both cases.
 */
using UnityEngine;

public class UnlockDialogController : DiaLogBaseController {
	public GameObject moreCoinPrefab;
	
	public UILabel label;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("AppearAnim");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Close() {
		Destroy(this.gameObject);
	}
	
	public void UnlockTheme() {
		// With currentCoin at 0 or above, the else branch runs and the parent's UnlockItem is
		// called.
		if(GameConfig.currentCoin < 0) {
			NGUITools.AddChild(this.transform.parent.gameObject, moreCoinPrefab);
			Destroy(this.gameObject);
		} else {
			this.transform.parent.SendMessage("UnlockItem");
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// Names not listed leave the label text unchanged.
	/// </summary>
	public void CheckUnlockedItem(string name){
		switch (name) {
		case "2 Brick":
			label.text = "Unlock Brick theme";
			break;
			
		case "3 Cloud":
			label.text = "Unlock Cloud theme";
			break;
			
		case "4 Iron":
			label.text = "Unlock Iron theme";
			break;
			
		case "5 Wooden":
			label.text = "Unlock Wood theme";
			break;
			
		case "2 Superman":
			label.text = "Unlock superman";
			break;
			
		case "3 Chicken":
			label.text = "Unlock chicken";
			break;
			
		case "4 Magneto":
			label.text = "Unlock magneto";
			break;
			
		case "5 Knight":
			label.text = "Unlock Knight";
			break;
			
		default:
			break;
		}
	}
}
