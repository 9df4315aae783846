/*
 * Notification permission states with explicit values 0, 1 and 2.
 */
using UnityEngine;


public enum OSNotificationPermission {
	NotDetermined = 0,
	Denied = 1,
	Authorized = 2,
}
