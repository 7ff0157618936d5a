/*
 * Storage of strings, ints and bools by key. Each read takes the value to return when the key is
 * absent, and DeleteAll clears every key.
 */
namespace BrataRen.Framework.Services.Database
{
	// throwEvent raises PersistencyService.VALUE_CHANGED_EVENT after the value is saved.
	public interface IPersistencyService : IService, IDataStore
	{
		string GetString(string key, string defaultValue);
		int GetInt(string key, int defaultValue);
		bool GetBool(string key, bool defaultValue);
		void SetString(string key, string value, bool throwEvent = false);
		void SetInt(string key, int value, bool throwEvent = false);
		void SetBool(string key, bool value, bool throwEvent = false);
		void DeleteAll();
	}
}
