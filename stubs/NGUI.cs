// Replacement for the NGUI plug-in: the widgets the menu uses, with no drawing. The host clicks a
// button by sending it "OnClick".
using System;
using System.Linq;
using UnityEngine;

public class UIRoot : MonoBehaviour {
	public int manualHeight;
}

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public string spriteName;
}

public class UIPanel : MonoBehaviour {
	public Vector4 baseClipRegion;
}

public class UIScrollView : MonoBehaviour {
}

/// <summary>
/// target and method stand for the onClick list set in the editor.
/// </summary>
public class UIButton : MonoBehaviour {
	public static UIButton current;
	public bool isEnabled = true;
	public string normalSprite;
	public MonoBehaviour target;
	public string method;

	private void OnClick() {
		if(!isEnabled) return;
		current = this;
		try {
			target.SendMessage(method);
		} finally {
			current = null;
		}
	}
}

/// <summary>
/// Centres a child by moving this object, then reports the centred object.
/// </summary>
public class UICenterOnChild : MonoBehaviour {
	public Action onFinished;
	public GameObject centeredObject;

	public void CenterOn(Transform target) {
		transform.localPosition = new Vector3(-target.localPosition.x, transform.localPosition.y, transform.localPosition.z);
		centeredObject = target.gameObject;
		if(onFinished != null) onFinished();
	}
}

/// <summary>
/// Lays the active children out in a column; hidden ones leave no gap.
/// </summary>
public class UIGrid : MonoBehaviour {
	public float cellHeight = 100;

	public void Reposition() {
		int row = 0;
		foreach(Transform child in transform.children.Where(c => c.gameObject.activeSelf)) {
			child.localPosition = new Vector3(0, -cellHeight * row++, 0);
		}
	}
}

public static class NGUITools {
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject child = (GameObject)UnityEngine.Object.Instantiate(prefab);
		child.transform.SetParent(parent.transform);
		child.transform.localPosition = new Vector3(0, 0, 0);
		return child;
	}

	/// <summary>
	/// Stands in for the audio device: the clip's name is logged.
	/// </summary>
	public static void PlaySound(AudioClip clip) {
		Debug.Log("Sound " + clip.name);
	}
}
