/*
 * Persists a key/value table named userDefaults in the DB; DropDB replaces it with an empty
 * dictionary and saves it.
 */
using System.Collections.Generic;

internal sealed class UserDefaultsDataHandler : DataHandler<UserDefaultsDataHandler>
{
	public override void DropDB()
	{
		_userData = new Dictionary<string, object> {};
		SaveUserData();
	}

    protected override void OnInit()
    {
        _dataSaveType = DataSaveType.DB;
        _configRelativeURL = null;
        _tableName = "userDefaults";
        ReloadUserData();
    }
}
