/*
 * Fills the high-score panel's labels from GameConfig statistics whenever the panel is enabled.
 */
using UnityEngine;

public class HighScorePanelController : PanelBaseController {
	
	public UILabel coins;
	public UILabel highestDistance;
	public UILabel totalCoins;
	public UILabel totalDistance;
	public UILabel mostCoin;
	public UILabel mostMonster;
	public UILabel totalMonster;
	
	
	/// <summary>
	/// OnEnable runs on every activation, not just the first, so the labels pick up changes made
	/// since the panel was last shown without a per-frame update.
	/// </summary>
	void OnEnable () {
		
		coins.text = GameConfig.currentCoin.ToString();
		highestDistance.text = GameConfig.highestDistance.ToString();
		mostCoin.text = GameConfig.mostCoin.ToString();
		mostMonster.text = GameConfig.mostMonsterKill.ToString();
		totalCoins.text = GameConfig.totalCoin.ToString();
		totalDistance.text = GameConfig.totalDistance.ToString();
		totalMonster.text = GameConfig.totalMonsterKill.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
