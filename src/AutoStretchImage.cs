/*
 * Scales the sprite once at start so its bounds fill the main orthographic camera's view,
 * stretching width and height independently.
 */
using UnityEngine;
 
public class AutoStretchImage : MonoBehaviour {
    // Use this for initialization
    void Start () {      
        ResizeSpriteToScreen();
    }
     
    // Update is called once per frame
    void Update () {     
    }
     
    void ResizeSpriteToScreen() {
         
        var sr = GetComponent<SpriteRenderer>();
         
        if (sr == null) 
            return;         
         
        transform.localScale = new Vector3 (1, 1, 1);     
         
        var width = sr.sprite.bounds.size.x;
        var height = sr.sprite.bounds.size.y;
         
        var worldScreenHeight = (float) (Camera.main.orthographicSize * 2.0);
        // Example: orthographicSize 5 gives height 10. A 1920x1080 screen gives width about 17.78,
        // so a 5x5 sprite scales to about 3.56 by 2.
        var worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
         
         
        Vector3 xWidth = transform.localScale;
        xWidth.x = worldScreenWidth / width;
        xWidth.y = worldScreenHeight / height;     
        transform.localScale = xWidth;
    }
 
}
