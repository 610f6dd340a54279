/*
 * SQLite row for one save slot: an auto-incremented id, the saved cut number, an achieved number
 * and a timestamp.
 */
using System;
using SQLite4Unity3d;

public class SaveInfo {

	[PrimaryKey, AutoIncrement]
	public int id{ get; set; }
	public int SaveCutNo { get; set; }
	public int AchievedNo { get; set; }
	public DateTime TimeStamp { get; set; }

	public override string ToString ()
	{
		return string.Format ("[SaveInfo: id={0}, SaveCutNo={1}, AchievedNo={2}, TimeStamp={3}]", id, SaveCutNo, AchievedNo, TimeStamp);
	}
}
