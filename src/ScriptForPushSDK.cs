/*
 * Thin wrapper over an Android notification plugin. Each call forwards to the plugin's static
 * method of the same name only when plugin is set, and does nothing while it is null. Since the
 * class is not a MonoBehaviour, its owner has to call Update. Each call counts down a timer for
 * the periodic sleep and calls removeAll when the strength values change.
 */
using UnityEngine;

public class ScriptForPushSDK {
	private AndroidJavaClass plugin;
	
	private static ScriptForPushSDK _instance;
	public static ScriptForPushSDK Instance {
		get {
			if (_instance == null) {
				_instance = new ScriptForPushSDK ();
				_instance.init ();
			}
			return _instance;
		}
	}
	
	private void init () {
		if (GameManager.TUISONG_ANDROID) {
		}
	}
	
	public void addTask (string tickerText, string title, string text, long start) {
		if (plugin != null) {
			plugin.CallStatic ("addTask", tickerText, title, text, start);
		}
	}
	
	public void removeAll () {
		if (plugin != null) {
			plugin.CallStatic ("removeAll");
		}
	}
	
	public void clearNotification () {
		if (plugin != null) {
			plugin.CallStatic ("clearNotification");
		}
	}
	
	public void sleep (long millis) {
		if (plugin != null) {
			plugin.CallStatic ("sleep", millis);
		}
	}
	
	public void wakeup () {
		if (plugin != null) {
			plugin.CallStatic ("wakeup");
		}
	}
	
	private float delay;
	/// <summary>
	/// A start value of -1 makes the first Update call removeAll unless GameManager's values are
	/// also -1.
	/// </summary>
	private int lastStrength = -1;
	private int lastStrengthMax = -1;
	public void Update () {
		delay -= Time.deltaTime;
		if (delay < 0) {
			delay = 60;
			// The sleep asks for 30 × 60 × 1000 ms, which is 30 minutes. delay starts at 0, so
			// this fires on the first Update and then every 60 seconds.
			sleep (30L * 60 * 1000);
		}
		
		if (lastStrength != GameManager.strength || lastStrengthMax != GameManager.strengthMax) {
			lastStrength = GameManager.strength;
			lastStrengthMax = GameManager.strengthMax;
			removeAll ();
		}
	}
}
