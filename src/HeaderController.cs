/*
 * Shows the coin total on a label and, on each add or subtract call, updates GameConfig at once
 * while FixedUpdate counts the label from the old total toward the new one. The three public
 * methods reset the shared fields amount, tempCoin and count and set doCalulateCoin to start the
 * count.
 */
using UnityEngine;

public class HeaderController : MonoBehaviour {
	
	public UILabel coin;
	public AudioClip coinStackSound;
	
	private int amount;
	/// <summary>
	/// tempCoin is the value shown mid-count; every add or subtract call overwrites it with the
	/// current total before counting starts.
	/// </summary>
	private int tempCoin = 500000;
	private bool doCalulateCoin;
	private bool isSubtract;
	private int count;
	
	// Use this for initialization
	void Start () {
		coin.text = GameConfig.currentCoin.ToString();
		amount = 0;
		count = 2500;
		doCalulateCoin = false;
		isSubtract = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void FixedUpdate () {
		
		if(doCalulateCoin) {
			
			if(isSubtract) {
				amount -= count;
				tempCoin -= count;
				coin.text = tempCoin.ToString();
			} else {
				
				amount -= count;
				tempCoin += count;
				coin.text = tempCoin.ToString();
			}
			
			// Snapping to the stored total absorbs the integer-division remainder: 1010 coins
			// gives count 50, so after 21 steps tempCoin has moved 1050 and is corrected here.
			if(amount <= 0) {
				coin.text = GameConfig.currentCoin.ToString();
				tempCoin = GameConfig.currentCoin;
				doCalulateCoin = false;
				amount = 0;
			}
		}
					
	}
	
	void OnGUI() {
	}
	
	public void SubtractCoin(int deltaAmount) {
		amount = 0;
		tempCoin = GameConfig.currentCoin;
		GameConfig.currentCoin -= deltaAmount;
		ES2.Save(GameConfig.currentCoin, "currentCoin");
		amount += deltaAmount;
		if(deltaAmount < 20) {
			count = 1;
		} else {
			// Spreads the change over about 20 fixed steps; below 20 the step is 1, so each coin
			// takes its own step.
			count = deltaAmount/20;
		}
		doCalulateCoin = true;
		isSubtract = true;
		coin.text = tempCoin.ToString();
		
		if(!GameConfig.isSoundMuted) {
			NGUITools.PlaySound(coinStackSound);
		}
	}
	
	public void AddCoin(int deltaAmount) {
		
		amount = 0;
		tempCoin = GameConfig.currentCoin;
		GameConfig.currentCoin += deltaAmount;
		
		// Update Total Coin.
		GameConfig.totalCoin += deltaAmount;
		ES2.Save(GameConfig.currentCoin, "currentCoin");
		ES2.Save(GameConfig.totalCoin, "totalCoin");

		amount += deltaAmount;
		
		if(deltaAmount < 20) {
			count = 1;
		} else {
			count = deltaAmount/20;
		}
		doCalulateCoin = true;
		isSubtract = false;
		coin.text = tempCoin.ToString();
		
		if(!GameConfig.isSoundMuted) {
			NGUITools.PlaySound(coinStackSound);
		}
	}
	
	public void AddCoinAnim(int deltaAmount) {
		
		amount = 0;
		tempCoin = GameConfig.currentCoin;
		// Unlike AddCoin, this changes both totals without any ES2.Save call.
		GameConfig.currentCoin += deltaAmount;
		
		// Update Total Coin.
		GameConfig.totalCoin += deltaAmount;
		
		amount += deltaAmount;
		
		if(deltaAmount < 20) {
			count = 1;
		} else {
			count = deltaAmount/20;
		}
		doCalulateCoin = true;
		isSubtract = false;
		coin.text = tempCoin.ToString();
		
		if(!GameConfig.isSoundMuted) {
			NGUITools.PlaySound(coinStackSound);
		}
	}
}
