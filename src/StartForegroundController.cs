/*
 * Moves the starting foreground down by the player's upward speed and destroys it once its top is
 * more than 1 unit below bottomBorder.
 */
using UnityEngine;

public class StartForegroundController : MonoBehaviour {
	private float yBoundOffset;
	public Transform bottomBorder;

	private void Awake() {
		yBoundOffset = GetComponent<SpriteRenderer>().bounds.size.y/2f;
	}

	private void Start() {
	}
	
	private void Update () {
		if(GameBaseController.player.transform.position.y >= 0) {
			float moveDis = GameBaseController.player.velocity.y*Time.deltaTime;
			transform.Translate(0, -moveDis, 0);

			if(transform.position.y+yBoundOffset+1f < bottomBorder.position.y) {
				Destroy(gameObject);
			}
		}
	}
}
