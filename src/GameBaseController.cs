using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the object "GameController" of a game scene. Tracks the player's climb as distance and
/// adds each next section directly above the highest one.
/// </summary>
public class GameBaseController : MonoBehaviour {
	public static Rigidbody2D player;
	public static float distance;

	public static bool isActivedHideObs;
	public static bool isActiveCustomEnvi;
	public static bool isActiveFlyMonster;

	private readonly List<GameObject> requests = new List<GameObject>();

	private void Awake () {
		player = GameObject.Find("Player").GetComponent<Rigidbody2D>();
		distance = 0;
	}

	/// <summary>
	/// Distance grows by the same climb that EnviController.MoveEnvi scrolls by.
	/// </summary>
	private void Update () {
		if(player.transform.position.y >= 0) {
			distance += player.velocity.y*Time.deltaTime;
		}
	}

	/// <summary>
	/// Sections ask while they move; the new ones are added in LateUpdate, once every section has
	/// moved this frame.
	/// </summary>
	protected void GenerateEnvi (GameObject enviPrefab) {
		requests.Add(enviPrefab);
	}

	/// <summary>
	/// A new section's height is its top minus its bottom edge, so sections tile without gaps.
	/// </summary>
	private void LateUpdate () {
		foreach(GameObject enviPrefab in requests) {
			EnviController highest = null;
			foreach(EnviController envi in FindObjectsOfType(typeof(EnviController))) {
				if(!envi.isDestroyed && (highest == null || envi.transform.position.y > highest.transform.position.y)) {
					highest = envi;
				}
			}
			float height = highest.top.position.y - highest.bottom.position.y;
			Instantiate(enviPrefab, highest.transform.position + new Vector3(0, height, 0), Quaternion.identity);
		}
		requests.Clear();
	}
}
