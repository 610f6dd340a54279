using SQLite4Unity3d;

/// <summary>
/// Sample table of DataService's test functions.
/// </summary>
public class Person{

	[PrimaryKey, AutoIncrement]
	public int Id{ get; set; }
	public string Name{ get; set; }
	public string Surname{ get; set; }
	public int Age{ get; set; }
}
