/*
 * Keeps one shared, lazily created center holding a list of observer components per notification
 * name. An observer is added only once per name. Posting under an unknown name does nothing.
 * Otherwise it first prunes the dead observers from the list, then wraps sender, name and data in
 * one Notification passed to every receiver.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named notifications between scripts: a post reaches every live observer of that name through
/// SendMessage(name, notification). Observers that were destroyed are dropped.
/// </summary>
public class NotificationCenter {

	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public static NotificationCenter DefaultCenter () {
		if (defaultCenter == null) {
			defaultCenter = new NotificationCenter ();
		}
		return defaultCenter;
	}

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey (name)) {
			observers [name] = new List<Component> ();
		}
		if (!observers [name].Contains (observer)) {
			observers [name].Add (observer);
		}
	}

	public void PostNotification (Component aSender, string aName) {
		PostNotification (aSender, aName, null);
	}

	public void PostNotification (Component aSender, string aName, object aData) {
		List<Component> list;
		if (!observers.TryGetValue (aName, out list)) {
			return;
		}
		// Unity's equality makes a destroyed component compare equal to null, so this drops
		// destroyed observers as well as real nulls.
		list.RemoveAll (observer => observer == null);
		Notification notification = new Notification (aSender, aName, aData);
		// The loop runs over a copy, so a receiver that adds an observer during the post does not
		// break it.
		foreach (Component observer in list.ToArray ()) {
			if (observer != null) {
				observer.SendMessage (aName, notification);
			}
		}
	}
}

public class Notification {
	public Component sender;
	public string name;
	public object data;

	public Notification (Component aSender, string aName, object aData) {
		sender = aSender;
		name = aName;
		data = aData;
	}
}
