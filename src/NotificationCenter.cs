/*
 * A lazily created shared center keeps a list of observer components for each notification name;
 * posting wraps sender, name and data in one Notification and delivers it by SendMessage under
 * that same name, so each receiver's method must carry the notification's name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Observers register for a notification name; posting it calls the method of that name on each
/// live observer's object.
/// </summary>
public class NotificationCenter
{
	public class Notification
	{
		public Component sender;
		public string name;
		public object data;

		public Notification(Component sender, string name, object data)
		{
			this.sender = sender;
			this.name = name;
			this.data = data;
		}
	}

	private static NotificationCenter defaultCenter;

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
				defaultCenter = new NotificationCenter();
			return defaultCenter;
		}
	}

	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public void AddObserver(Component observer, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
		{
			list = new List<Component>();
			observers[name] = list;
		}
		// An observer added twice for one name still gets each post once.
		if (!list.Contains(observer))
			list.Add(observer);
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(sender, name, null);
	}

	public void PostNotification(Component sender, string name, object data)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list))
			return;
		// Destroyed observers are dropped.
		list.RemoveAll(o => o == null);
		Notification note = new Notification(sender, name, data);
		// Calls run over a copy, so a receiver that adds observers during a post leaves this loop
		// unchanged; the new ones first hear the next post.
		Component[] current = list.ToArray();
		for (int i = 0; i < current.Length; i++)
		{
			if (current[i] != null)
				current[i].gameObject.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
		}
	}
}
