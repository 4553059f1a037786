using UnityEngine;

public class AnchorToCamera : MonoBehaviour {

    public float xOffset;


	// Use this for initialization
	void Start () {
        Vector3 thisLocalPosition = transform.localPosition;
        // orthographicSize * aspect is half the visible width, so size 5 and aspect 0.5625 give
        // -2.8125 + xOffset.
        thisLocalPosition.x = Camera.main.orthographicSize * Camera.main.aspect * -1 + xOffset;
        //now set the local position (not the world position) to this value
        transform.localPosition = thisLocalPosition;

        //remember these values for when the game is in progress
        GameConfig.coinIconXPos = thisLocalPosition.x;
        GameConfig.coinIconYPos = thisLocalPosition.y;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
