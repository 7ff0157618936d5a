/*
 * Implements the key-value store on Unity PlayerPrefs. Reads pass straight through with their
 * default. Every write goes through Saved, which flushes to disk and can then broadcast the key
 * and the new value through EventDispatcher.
 */
using System.Collections.Generic;
using BrataRen.Framework.Core.EventSystem;
using UnityEngine;

namespace BrataRen.Framework.Services.Database
{
	// The game's DB on PlayerPrefs, saved on every write; a bool is kept as the int 1 or 0.
	public class PersistencyService : IPersistencyService
	{
		/// <summary>
		/// Listeners receive a dictionary holding the key under PAYLOAD_KEY and the value under
		/// PAYLOAD_VALUE.
		/// </summary>
		public const string VALUE_CHANGED_EVENT = "db-value-changed";
		public const string PAYLOAD_KEY = "db-value-changed-payload-key";
		public const string PAYLOAD_VALUE = "db-value-changed-payload-value";

		public string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public bool GetBool(string key, bool defaultValue)
		{
			// Any stored int other than 1 reads as false, for example 2 or -1; a missing key
			// yields the default, stored as 1 or 0.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		public void SetString(string key, string value, bool throwEvent = false)
		{
			PlayerPrefs.SetString(key, value);
			Saved(key, value, throwEvent);
		}

		public void SetInt(string key, int value, bool throwEvent = false)
		{
			PlayerPrefs.SetInt(key, value);
			Saved(key, value, throwEvent);
		}

		public void SetBool(string key, bool value, bool throwEvent = false)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
			Saved(key, value, throwEvent);
		}

		public void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}

		private void Saved(string key, object value, bool throwEvent)
		{
			PlayerPrefs.Save();
			if (throwEvent)
			{
				EventDispatcher.DispatchEvent(VALUE_CHANGED_EVENT, new Dictionary<string, object> { { PAYLOAD_KEY, key }, { PAYLOAD_VALUE, value } });
			}
		}
	}
}
