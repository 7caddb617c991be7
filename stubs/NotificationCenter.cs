// Stand-in for the NotificationCenter messaging script: observers sign up for a notification by name, and
// PostNotification sends that message to each live observer.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour {
	static NotificationCenter defaultCenter;
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public static NotificationCenter DefaultCenter {
		get {
			if (!defaultCenter) {
				var go = new GameObject ("Default Notification Center");
				DontDestroyOnLoad (go);
				defaultCenter = go.AddComponent<NotificationCenter> ();
			}
			return defaultCenter;
		}
	}

	List<Component> Observers (string name) {
		if (!observers.ContainsKey (name)) {
			observers [name] = new List<Component> ();
		}
		return observers [name];
	}

	public void AddObserver (Component observer, string name) {
		Observers (name).Add (observer);
	}

	public void RemoveObserver (Component observer, string name) {
		Observers (name).Remove (observer);
	}

	public void PostNotification (Component sender, string name) {
		foreach (Component observer in Observers (name).ToArray ()) {
			if (observer) {
				observer.SendMessage (name);
			}
		}
	}
}
