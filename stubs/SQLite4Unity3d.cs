// Stand-in for the SQLite4Unity3d plug-in: it is sqlite-net, which the package sqlite-net-pcl
// serves under the namespace SQLite. This file only makes that namespace seen where the scripts
// ask for SQLite4Unity3d.
global using SQLite;

namespace SQLite4Unity3d { }
