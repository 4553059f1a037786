using UnityEngine;

public class IronGameController : GameBaseController {
	public GameObject ironEnviPrefab;

	public void GenarateIronEnvi () {
		GenerateEnvi(ironEnviPrefab);
	}
}
