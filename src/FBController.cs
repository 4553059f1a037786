using System.Collections.Generic;
using UnityEngine;

public class FBController : MonoBehaviour {
	/// <summary>
	/// Initialises Facebook, then signs in.
	/// </summary>
	public void CallFBInit () {
		Facebook.Unity.FB.Init(OnInitComplete);
	}

	private void OnInitComplete () {
		Facebook.Unity.FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" });
	}

	public void CallInviteFriendSelector () {
		Facebook.Unity.FB.AppRequest("Come and play with me!");
	}
}
