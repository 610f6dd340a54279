/*
 * SQLite row that maps a named system setting to an integer value.
 */
using UnityEngine;
using SQLite4Unity3d;

public class SysInfo{
    [AutoIncrement,PrimaryKey]
    public int id { get; set; }
    public string sysName { get; set; }
    public int value { get; set; }
}
