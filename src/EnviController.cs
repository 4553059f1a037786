/*
 * Builds and scrolls one vertical segment of the level. A subclass calls Init, then the Generate
 * methods create obstacles, monsters, traps and coins as children placed inside the box marked by
 * top, bottom, left and right. Physics2D.OverlapArea is used to skip occupied spots. MoveEnvi
 * moves the whole segment down by the player's upward speed, so children move with it and are
 * destroyed with it. Subclasses compare top against bottomBorder and use isDestroyed to replace a
 * segment that has scrolled off.
 */
using UnityEngine;

public class EnviController : MonoBehaviour {
	public GameObject obstaclePrefab;
	public GameObject[] monsterPrefabs;
	public GameObject[] trapPrefabList;

	public GameObject singleCoinPrefab;
	public GameObject doubleCoinPrefab;
	public GameObject tripleCoinPrefab;

	public Transform top;
	public Transform bottom;
	public Transform left;
	public Transform right;

	/// <summary>
	/// Guard that subclasses set so that the replacement for a segment is requested once.
	/// </summary>
	[HideInInspector] public bool isDestroyed;
	/// <summary>
	/// Found by name in Init, so the scene must contain "Bottom Border".
	/// </summary>
	[HideInInspector] public Transform bottomBorder;

	public void Init () {
		bottomBorder = GameObject.Find("Bottom Border").transform;
		isDestroyed = false;
	}

	/// <summary>
	/// The world scrolls only while the player is at or above y = 0. For example, a velocity.y of
	/// 10 with a deltaTime of 0.02 moves the segment down 0.2 units. A negative velocity moves it
	/// up.
	/// </summary>
	public void MoveEnvi () {
		if(GameBaseController.player.transform.position.y >= 0) {
			float moveDis = GameBaseController.player.velocity.y*Time.deltaTime;
			transform.Translate(0, -moveDis, 0);
		}
	}

	/// <summary>
	/// Random.Range with ints excludes max, and min is raised to 5. For example, (5, 6) gives
	/// exactly 5 obstacles, all of them in the fixed bands, while (18, 20) gives 18 or 19.
	/// </summary>
	public void GenerateObstacle (int min, int max, bool isGenerateMonster) {
		if(min < 5) {
			min = 5;
		}
		int rand = Random.Range(min, max);
		// Half the obstacle sprite's size. X is inset by this amount so the sprite stays between
		// left and right.
		float xOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.x/2;
		float yOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.y/2;

		for(int i=0; i<rand; i++) {
			float randomX, randomY;
			// Indices 0 to 4 fill fixed bands: 0.6 above the bottom edge, 2 to 2.5 below the
			// segment centre, the centre, 2 to 2.5 above the centre, and 0.6 below the top edge.
			// Later indices take any height.
			if(i == 0){
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = bottom.position.y + yOffsetBox + 0.6f;
			} else if(i == 1) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = Random.Range(transform.position.y-2.5f, transform.position.y-2);
			} else if(i == 2) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = transform.position.y;
			} else if(i == 3) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = Random.Range(transform.position.y+2, transform.position.y+2.5f);
			} else if(i == 4) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = top.position.y - yOffsetBox - 0.6f;
			} else {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = Random.Range(bottom.position.y+yOffsetBox, top.position.y-yOffsetBox);
			}

			// The five band obstacles are placed without an overlap check. Only the extra ones are
			// tested.
			if(i < 5) {
				GameObject obstacle = Instantiate(obstaclePrefab) as GameObject;
				obstacle.transform.parent = this.gameObject.transform;
				obstacle.transform.position = new Vector3(randomX, randomY, -1);
			} else {
				// The test box reaches 0.5 past the obstacle's half-width on each side. Its
				// half-height grows with distance: 0.3, then 0.4 beyond 1000, 0.5 beyond 1500, and
				// 0.65 beyond 2000. A taller box rejects more candidate spots.
				Collider2D collider;
				if(GameBaseController.distance > 4000) {
					collider = Physics2D.OverlapArea(new Vector2(randomX-xOffsetBox-0.5f, randomY+0.65f),
						new Vector2(randomX+xOffsetBox+0.5f, randomY-0.65f));
				} else if(GameBaseController.distance > 2000) {
					collider = Physics2D.OverlapArea(new Vector2(randomX-xOffsetBox-0.5f, randomY+0.65f),
						new Vector2(randomX+xOffsetBox+0.5f, randomY-0.65f));
				} else if(GameBaseController.distance > 1500) {
					collider = Physics2D.OverlapArea(new Vector2(randomX-xOffsetBox-0.5f, randomY+0.5f),
						new Vector2(randomX+xOffsetBox+0.5f, randomY-0.5f));
				} else if(GameBaseController.distance > 1000) {
					collider = Physics2D.OverlapArea(new Vector2(randomX-xOffsetBox-0.5f, randomY+0.4f),
						new Vector2(randomX+xOffsetBox+0.5f, randomY-0.4f));
				} else {
					collider = Physics2D.OverlapArea(new Vector2(randomX-xOffsetBox-0.5f, randomY+0.3f),
						new Vector2(randomX+xOffsetBox+0.5f, randomY-0.3f));
				}
				// A spot is used only when nothing overlaps. Any hit drops the candidate without a
				// retry; the tag only changes whether a message is logged.
				if(collider == null) {
					Debug.Log("Added Obstacle!!!");
					GameObject obstacle = Instantiate(obstaclePrefab) as GameObject;
					obstacle.transform.parent = this.gameObject.transform;
					obstacle.transform.position = new Vector3(randomX, randomY, -1);
				} else if(collider.tag == "Obstacles") {
					Debug.Log("Ignore Obstacle!!!");
				}
			}
		}
		if(isGenerateMonster) {
			GenerateMonster();
		}
	}

	/// <summary>
	/// Prefab indices 0 to 6 spawn at the segment's local origin and keep the prefab's z. Index 7
	/// and above try to stand on a new obstacle at a free random spot.
	/// </summary>
	public void GenerateMonster () {
		int rand = Random.Range(0, monsterPrefabs.Length);
		if(rand < 7) {
			GameObject monster = Instantiate(monsterPrefabs[rand]) as GameObject;
			monster.transform.parent = this.gameObject.transform;
			monster.transform.localPosition = new Vector3(0, 0, monster.transform.localPosition.z);
		} else {
			float xOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.x/2;
			float yOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.y/2;

			float randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
			// The upper limit is 2 lower than for obstacles, which leaves room above the platform
			// for the monster.
			float randomY = Random.Range(bottom.position.y+yOffsetBox, top.position.y-yOffsetBox-2);
			Collider2D collider = Physics2D.OverlapArea(new Vector2(randomX-xOffsetBox-0.5f, randomY+1.5f),
				new Vector2(randomX+xOffsetBox+0.5f, randomY-1.5f));
			if(collider == null) {
				Debug.Log("Added Monster!!!");
				GameObject obstacle = Instantiate(obstaclePrefab) as GameObject;
				obstacle.transform.parent = this.gameObject.transform;
				obstacle.transform.position = new Vector3(randomX, randomY, -1);
				GameObject monster = Instantiate(monsterPrefabs[rand]) as GameObject;
				float monsterYOffset = monster.GetComponentInChildren<SpriteRenderer>().bounds.size.y/2;
				monster.transform.parent = this.gameObject.transform;
				// Monster y is the obstacle y plus both half-heights, so the monster's base sits
				// on the obstacle's top. For example, with an obstacle at 1, a half-height of 0.25
				// and a monster half-height of 0.5, the monster is at 1.75. A z of -2 draws it in
				// front of the obstacle at -1.
				monster.transform.localPosition = new Vector3(obstacle.transform.localPosition.x, obstacle.transform.localPosition.y+yOffsetBox+monsterYOffset, -2);
				Debug.Log(obstacle.transform.localPosition);
			} else if(collider.tag == "Obstacles") {
				Debug.Log("Ignore Monster!!!");
			}
		}
	}

	/// <summary>
	/// One trap prefab, taken from the first three entries, is used for every trap in the call, so
	/// trapPrefabList needs at least three. The extra 0.21 widens the vertical margin.
	/// </summary>
	public void GenerateTrap(int min, int max) {
		int TrapAmount = Random.Range(min, max);
		int trapRand = Random.Range(0, 3);
		GameObject trapPrefab = trapPrefabList[trapRand];
		float xOffsetBox = trapPrefab.GetComponent<SpriteRenderer>().bounds.size.x/2;
		float yOffsetBox = trapPrefab.GetComponent<SpriteRenderer>().bounds.size.y/2 + 0.21f;

		// errorCount is not reset after a success, so failures add up across the whole call. Once
		// it passes 5, the loop ends and any traps still unplaced are dropped.
		int errorCount = 0;
		for(int i=0; i<TrapAmount; i++) {
			float randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
			float randomY = Random.Range(bottom.position.y+yOffsetBox, top.position.y-yOffsetBox);
			Collider2D collider = Physics2D.OverlapArea(new Vector2(randomX-xOffsetBox-0.5f, randomY+1.7f),
				new Vector2(randomX+xOffsetBox+0.5f, randomY-1.7f));
			if(collider == null) {
				Debug.Log("Added Trap!!!");
				GameObject traps = Instantiate(trapPrefab) as GameObject;
				traps.transform.parent = this.gameObject.transform;
				traps.transform.position = new Vector3(randomX, randomY, -1);
			} else if(collider.tag == "Obstacles" || collider.tag == "Trap") {
				errorCount += 1;
				if(errorCount > 5) {
					errorCount = 0;
					Debug.Log("Ignore Trap!!!");
					break;
				}
				i -= 1;
				Debug.Log("Recreate Trap!!!");
			}
		}
	}

	/// <summary>
	/// The single, double and triple coin methods differ only in the prefab. X is inset 0.5 from
	/// the left and 0.7 from the right, y is 1 below the top, and z is -2.
	/// </summary>
	public void GenerateCoin() {
		float randomX = Random.Range(left.position.x+0.5f, right.position.x-0.7f);
		float randomY = top.position.y-1;
		GameObject coin = Instantiate(singleCoinPrefab, new Vector3(randomX, randomY, -2), Quaternion.identity) as GameObject;
		coin.transform.parent = this.gameObject.transform;
	}

	public void GenerateDoubleCoin() {
		float randomX = Random.Range(left.position.x+0.5f, right.position.x-0.7f);
		float randomY = top.position.y-1;
		GameObject doubleCoin = Instantiate(doubleCoinPrefab, new Vector3(randomX, randomY, -2), Quaternion.identity) as GameObject;
		doubleCoin.transform.parent = this.gameObject.transform;
	}

	public void GenerateTripleCoin() {
		float randomX = Random.Range(left.position.x+0.5f, right.position.x-0.7f);
		float randomY = top.position.y-1;
		GameObject tripleCoin = Instantiate(tripleCoinPrefab, new Vector3(randomX, randomY, -2), Quaternion.identity) as GameObject;
		tripleCoin.transform.parent = this.gameObject.transform;
	}

	/// <summary>
	/// Only slot 0 makes an obstacle, near the bottom. Slots 1 to 4 spawn monsters at world x = 0
	/// in the same bands GenerateObstacle uses. Prefab indices run 0 to 6, so monsterPrefabs needs
	/// at least seven entries.
	/// </summary>
	public void GenerateFlyMonsterEnvi () {
		float xOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.x/2;
		float yOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.y/2;

		for(int i=0; i<5; i++) {
			int randMonster = Random.Range(0, 7);
			float randomX, randomY;
			if(i == 0){
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = bottom.position.y + yOffsetBox + 0.6f;

				GameObject obstacle = Instantiate(obstaclePrefab) as GameObject;
				obstacle.transform.parent = this.gameObject.transform;
				obstacle.transform.position = new Vector3(randomX, randomY, -1);
			} else if(i == 1) {
				randomX = 0;
				randomY = Random.Range(transform.position.y-2.5f, transform.position.y-2);
			} else if(i == 2) {
				randomX = 0;
				randomY = transform.position.y;
			} else if(i == 3) {
				randomX = 0;
				randomY = Random.Range(transform.position.y+2, transform.position.y+2.5f);
			} else if(i == 4) {
				randomX = 0;
				randomY = top.position.y - yOffsetBox - 0.6f;
			} else {
				randomX = 0;
				randomY = Random.Range(bottom.position.y+yOffsetBox, top.position.y-yOffsetBox);
			}
			if(i != 0) {
				GameObject monster = Instantiate(monsterPrefabs[randMonster]) as GameObject;
				monster.transform.parent = this.gameObject.transform;
				monster.transform.position = new Vector3(randomX, randomY, -1);

				// The animation is slowed to 0.7. Slots 1 and 3 are mirrored with an x scale of
				// -1, and slots 2 and 4 face normally.
				monster.GetComponentInChildren<Animator>().speed = 0.7f;
				if(i%2 == 0) {
					monster.transform.localScale = new Vector3(1, 1, 1);
				} else {
					monster.transform.localScale = new Vector3(-1, 1, 1);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same band layout as GenerateFlyMonsterEnvi. A new trap type is drawn for each of
	/// slots 1 to 4, and no overlap test is made.
	/// </summary>
	public void GenerateTrapEnvi() {
		float xOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.x/2;
		float yOffsetBox = obstaclePrefab.GetComponent<SpriteRenderer>().bounds.size.y/2;

		for(int i=0; i<5; i++) {
			int trapRand = Random.Range(0, 3);
			float randomX, randomY;
			if(i == 0){
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = bottom.position.y + yOffsetBox + 0.6f;

				GameObject obstacle = Instantiate(obstaclePrefab) as GameObject;
				obstacle.transform.parent = this.gameObject.transform;
				obstacle.transform.position = new Vector3(randomX, randomY, -1);
			} else if(i == 1) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = Random.Range(transform.position.y-2.5f, transform.position.y-2);
			} else if(i == 2) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = transform.position.y;
			} else if(i == 3) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = Random.Range(transform.position.y+2, transform.position.y+2.5f);
			} else if(i == 4) {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = top.position.y - yOffsetBox - 0.6f;
			} else {
				randomX = Random.Range(left.position.x+xOffsetBox, right.position.x-xOffsetBox);
				randomY = Random.Range(bottom.position.y+yOffsetBox, top.position.y-yOffsetBox);
			}
			if(i != 0) {
				GameObject trap = Instantiate(trapPrefabList[trapRand]) as GameObject;
				trap.transform.parent = this.gameObject.transform;
				trap.transform.position = new Vector3(randomX, randomY, -1);
			}
		}
	}
}
