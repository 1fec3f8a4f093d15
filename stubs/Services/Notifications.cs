// Stand-in for ELAN local notifications (ELANManager, ELANNotification): notifications are kept as scheduled
// and printed; cancelling removes the repeating ones.
using System.Collections.Generic;
using UnityEngine;

public class ELANNotification
{
	public string message, title, soundName, fullClassName;
	public int repetition, delay;
	public bool useSound, useVibration;

	public void send()
	{
		// Nothing is delivered on the device; the notification is only kept in the list and
		// printed.
		ELANManager.scheduled.Add(this);
		Debug.Log("Notification: '" + title + "': '" + message + "' in " + delay + " s, every " + repetition + " s, sound " + (useSound ? soundName : "off") + ", vibration " + (useVibration ? "on" : "off") + ", opens " + fullClassName);
	}
}

public static class ELANManager
{
	internal static List<ELANNotification> scheduled = new List<ELANNotification>();
	public static IReadOnlyList<ELANNotification> Scheduled { get { return scheduled.AsReadOnly(); } }

	public static void CancelRepeatingNotification()
	{
		int n = scheduled.RemoveAll(x => x.repetition > 0);
		Debug.Log("Notification: " + n + " repeating notification(s) cancelled");
	}
}
