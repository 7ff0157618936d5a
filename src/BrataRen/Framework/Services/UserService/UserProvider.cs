// Stand-in for the device's advertising id (GetIDFA): there is none here. The user id is made on first request and kept in the DB.
using System;
using BrataRen.Framework.Services.Database;

namespace BrataRen.Framework.Services.UserService
{
	public class UserProvider : IUserService, IService
	{
		private const string USER_ID_KEY = "userid";

		private readonly IPersistencyService _db;

		public UserProvider(IPersistencyService db)
		{
			_db = db;
		}

		public void Awake() { }
		public void Start() { }

		public string GetUserID()
		{
			string id = _db.GetString(USER_ID_KEY, string.Empty);
			if (id == string.Empty)
			{
				id = Guid.NewGuid().ToString();
				_db.SetString(USER_ID_KEY, id);
			}
			return id;
		}

		// No advertising id on this device.
		public string GetIDFA()
		{
			return string.Empty;
		}
	}
}
