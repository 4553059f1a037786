/*
 * Iron-theme level segment. Awake runs Init and finds the IronGameController. Start picks one
 * generation mode from GameBaseController flags in this order: hidden obstacles, custom trap
 * layout, flying monsters, and otherwise distance tiers. It then adds one coin group sized by
 * distance. Update scrolls the segment and, once its top drops below the bottom border, requests
 * the next segment and destroys itself.
 */
using UnityEngine;

public class IronEnviController : EnviController {
	private IronGameController gameController;

	private void Awake () {
		Init();
		gameController = GameObject.Find("GameController").GetComponent<IronGameController>();
	}

	private void Start () {
		if(GameBaseController.isActivedHideObs) {
			GenerateObstacle(6, 18, true);
			GenerateTrap(1, 3);
		} else if(GameBaseController.isActiveCustomEnvi) {
			GenerateTrapEnvi();
		} else if(GameBaseController.isActiveFlyMonster) {
			GenerateFlyMonsterEnvi();
		} else {
			// Worked case: at a distance of 1200, this calls GenerateObstacle(14, 18, true) and
			// places exactly one trap, because Random.Range(1, 2) returns 1.
			if(GameBaseController.distance > 4000) {
				GenerateObstacle(5, 6, true);
				GenerateTrap(2, 5);
			} else if(GameBaseController.distance > 2000) {
				GenerateObstacle(6, 10, true);
				GenerateTrap(2, 4);
			} else if(GameBaseController.distance > 1500) {
				GenerateObstacle(10, 14, true);
				GenerateTrap(1, 3);
			} else if(GameBaseController.distance > 1000) {
				GenerateObstacle(14, 18, true);
				GenerateTrap(1, 2);
			} else if(GameBaseController.distance > 500) {
				GenerateObstacle(15, 20, true);
			} else {
				GenerateObstacle(18, 20, false);
			}
		}

		if(GameBaseController.distance > 4000) {
			GenerateTripleCoin();
		} else if(GameBaseController.distance > 2000) {
			GenerateDoubleCoin();
		} else {
			GenerateCoin();
		}
	}

	private void Update () {
		MoveEnvi();
		// Destroy takes effect later in the frame, so isDestroyed prevents a second request in the
		// meantime.
		if(top.position.y < bottomBorder.position.y && !isDestroyed) {
			gameController.GenarateIronEnvi();
			isDestroyed = true;
			Destroy(gameObject);
		}
	}
}
