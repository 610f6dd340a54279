/// <summary>
/// Holds the database file name that DataLink hands to DataService.
/// </summary>
public class DataBasePathDefine{
	public const string DATA_BASE_NAME = "gamedataV01beta.dat";
}
