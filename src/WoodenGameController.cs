using UnityEngine;

public class WoodenGameController : GameBaseController {
	public GameObject woodenEnviPrefab;

	public void GenarateWoodenEnvi () {
		GenerateEnvi(woodenEnviPrefab);
	}
}
