// Stand-in for the Facebook SDK's sign-in and requests: nothing is sent; each call is logged and
// the sign-in is taken as done.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity {
	public static class FB {
		public static bool IsLoggedIn { get; private set; }

		public static void Init(Action onInitComplete) {
			Debug.Log("Facebook: initialised");
			onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions) {
			IsLoggedIn = true;
			Debug.Log("Facebook: signed in (" + string.Join(", ", permissions) + ")");
		}

		public static void AppRequest(string message) {
			Debug.Log("Facebook: invite sent: " + message);
		}
	}
}
