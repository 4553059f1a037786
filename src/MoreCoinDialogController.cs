using UnityEngine;

public class MoreCoinDialogController : DiaLogBaseController {

	// Use this for initialization
	void Start () {
		StartCoroutine("AppearAnim");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Close(){
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Opens the shop through the menu panel found by name, only when online. The dialog closes
	/// either way.
	/// </summary>
	public void Yes() {
		if(Application.internetReachability != NetworkReachability.NotReachable){
			GameObject menuPanel = GameObject.Find ("Menu Panel Group");
			menuPanel.GetComponent<MenuPanelController>().ShopButtonClick();
		}
		Destroy(this.gameObject);
	}
}
