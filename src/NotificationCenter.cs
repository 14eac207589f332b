using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazy singleton that passes named notices to the components that asked for them. The notice
/// name is also the name of the method called on the observer's object.
/// </summary>
public class NotificationCenter {

	#region Fields
	private static NotificationCenter m_instance;
	private Dictionary<string, List<Component>> m_observers = new Dictionary<string, List<Component>>();
	#endregion

	private NotificationCenter() {
	}

	public static NotificationCenter Instance {
		get {
			if (m_instance == null) {
				m_instance = new NotificationCenter();
			}
			return m_instance;
		}
	}

	public void AddObserver(Component observer, string name) {
		if (!m_observers.ContainsKey(name)) {
			m_observers[name] = new List<Component>();
		}
		m_observers[name].Add(observer);
	}

	/// <summary>
	/// Observers destroyed since they were added, as by a scene reload, are dropped first. The
	/// sender is not told anything.
	/// </summary>
	public void PostNotification(Component sender, string name) {
		List<Component> observers;
		if (!m_observers.TryGetValue(name, out observers)) {
			return;
		}
		observers.RemoveAll(delegate(Component observer) {
			return observer == null;
		});
		foreach (Component observer in observers.ToArray()) {
			observer.gameObject.SendMessage(name);
		}
	}
}
