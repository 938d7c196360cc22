/*
 * Keeps one lazily created center whose dictionary maps each name to its observer components.
 * AddObserver ignores empty names and duplicates, and PostNotification wraps the sender, name and
 * data in a Notification and has each observer's GameObject receive it through SendMessage, with
 * the name as the method.
 */
using UnityEngine;
using System.Collections.Generic;

// Single global message hub: posts reach every observer registered under the name through SendMessage.
public class NotificationCenter
{
	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter()
	{
		if(defaultCenter == null)
			defaultCenter = new NotificationCenter();
		return defaultCenter;
	}

	public void AddObserver(Component observer, string name)
	{
		if(string.IsNullOrEmpty(name))
			return;
		List<Component> list;
		if(!notifications.TryGetValue(name, out list))
		{
			list = new List<Component>();
			notifications[name] = list;
		}
		if(!list.Contains(observer))
			list.Add(observer);
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification(sender, name, null);
	}

	public void PostNotification(Component sender, string name, object data)
	{
		List<Component> list;
		if(string.IsNullOrEmpty(name) || !notifications.TryGetValue(name, out list))
			return;
		Notification notification = new Notification(sender, name, data);
		List<Component> dead = new List<Component>();
		// The loop runs over a copy, so a handler that adds an observer under the same name does
		// not change the list mid-loop.
		foreach(Component observer in new List<Component>(list))
		{
			// Unity's == counts destroyed components as null; such entries are gathered and
			// removed after the loop.
			if(observer == null)
			{
				dead.Add(observer);
				continue;
			}
			observer.gameObject.SendMessage(name, notification);
		}
		foreach(Component observer in dead)
			list.Remove(observer);
	}
}

// What a post carries to its observers.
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
