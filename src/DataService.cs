/*
 * Keeps one SQLite connection to a database file in Unity's persistent data folder. On first run
 * the file is copied there from StreamingAssets, and typed queries are then served over it. Script
 * tables keyed by an integer cut id are read by exact id, or as the latest row at or before an id.
 * Save slots live in SaveInfo, with row 0 reserved for progress, and settings live in SysInfo,
 * looked up by name. Every method shares the connection opened by the constructor, so CreateSaveDB
 * and CreateSysDB must run before the save and settings calls.
 */
using UnityEngine;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using SQLite4Unity3d;
using System;

public class DataService
{
	/// <summary>
	/// The one connection opened in the constructor and used by every query and write below; only
	/// the constructor assigns it.
	/// </summary>
	private SQLiteConnection _connection;

    public DataService(string DatabaseName){
        // For a name like "game.db" this gives persistentDataPath + "/game.db". ResetDataBase
        // builds the same path so both methods act on the same file.
        string persistentPath = string.Format("{0}/{1}", Application.persistentDataPath, DatabaseName);
        // The copy only happens when the file is missing, so saves and settings written on earlier
        // launches are kept.
        if(!File.Exists(persistentPath)){ 
            Debug.Log("Database not in Persistent path");

            string streamingAssetPath = Application.dataPath +"/StreamingAssets/" + DatabaseName;
            // File.Copy throws if the StreamingAssets source does not exist, and the constructor
            // then ends without opening a connection.
            File.Copy(streamingAssetPath, persistentPath);
            Debug.Log("Database written");
        }

        // Opened with ReadWrite and Create. The file was already put in place by the copy above,
        // so Create only matters if that file disappears between the two steps.
        _connection = new SQLiteConnection(persistentPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
        Debug.Log("Final PATH: " + persistentPath);       
    }    
    public void ResetDataBase(string DatabaseName){
        var persistentPath = string.Format("{0}/{1}", Application.persistentDataPath, DatabaseName);
        if(File.Exists(persistentPath)){
            // The connection is closed before the file is deleted and is not reopened here, so
            // this instance holds a closed connection after a reset.
            _connection.Close();
            File.Delete(persistentPath);
        }
        string streamingAssetPath = Application.dataPath +"/StreamingAssets/" + DatabaseName;
        // Runs whether or not an old file existed, writing a fresh copy of the shipped database at
        // the persistent path.
        File.Copy(streamingAssetPath, persistentPath);
        Debug.Log("Database written");
    }
    
    
    //テストプログラム用の関数群
    public void CreateDB(){
        // Dropping then creating the table clears every Person row, so the four fixed rows with
        // ids 1 to 4 can be inserted again on each call without key clashes.
        _connection.DropTable<Person>();
        _connection.CreateTable<Person>();

        _connection.InsertAll(new[]{
            new Person{
                Id = 1,
                Name = "Tom",
                Surname = "Perez",
                Age = 56
            },
            new Person{
                Id = 2,
                Name = "Fred",
                Surname = "Arthurson",
                Age = 16
            },
            new Person{
                Id = 3,
                Name = "John",
                Surname = "Doe",
                Age = 25
            },
            new Person{
                Id = 4,
                Name = "Roberto",
                Surname = "Valdemar",
                Age = 37
            }
        });   
    }
    public IEnumerable<Person> GetPersons(){
        return _connection.Table<Person>();
    }
     public IEnumerable<Person> GetPersonsNamedRoberto(){    
        return _connection.Table<Person>().Where(x => x.Name == "Roberto");
    }
     public Person GetJohnny(){
        // Returns null until CreatePerson has inserted a row named "Johnny".
        return  _connection.Table<Person>().Where(x => x.Name == "Johnny").FirstOrDefault();
    } 
     public Person CreatePerson(){
        var p = new Person{
            Name = "Johnny",
            Surname = "Mnemonic",
            Age = 21
        };
        _connection.Insert(p);
        return p;
    }

   //個別の読み込み処理群
    public IEnumerable<directorText> GetdirectorText(){
        return _connection.Table<directorText>();
    }
     public directorText GetCutText(int idx){
        // FirstOrDefault gives null when no row has this id, so callers must handle a missing cut.
        return _connection.Table<directorText>().Where(x => x.id == idx).FirstOrDefault();
    }
    public IEnumerable<directorText> GetCutTextFromStartToEnd(int startIdx, int endIdx){
        // Both ends are inclusive: start 3 and end 5 yield ids 3, 4 and 5, and a start above the
        // end yields an empty sequence.
        return _connection.Table<directorText>().Where(x => x.id >= startIdx && x.id <= endIdx);
    }
    public int GetRowNum(){
        // This counts rows rather than reading the largest id, so it matches the last cut id only
        // when the ids run without gaps from 1.
        return _connection.Table<directorText>().Count();
    }
     public directorBackGround GetCutBackGround(int idx){
        // Exact-id lookup that gives null when this cut has no background row of its own.
        return _connection.Table<directorBackGround>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorBackGround GetLastCutBackGround(int idx){
        // Returns the last row with id at or below idx, which is the setting still in force at
        // that cut. With rows 1, 5 and 9 returned in that order, idx 7 gives row 5. Last throws if
        // no row has an id at or below idx.
        return _connection.Table<directorBackGround>().Where(x => x.id <= idx).Last();
    }
     /// <summary>
     /// Each table from here down to directorL2Dciny follows the same pair: an exact-id lookup that
     /// may return null, and a latest-at-or-before lookup that throws when nothing qualifies.
     /// </summary>
     public directorEffBGShade GetCutEffBGShade(int idx){
        return _connection.Table<directorEffBGShade>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorEffBGShade GetLastCutEffBGShade(int idx){
        return _connection.Table<directorEffBGShade>().Where(x => x.id <= idx).Last();
    }
     public directorEffFGShade GetCutEffFGShade(int idx){
        return _connection.Table<directorEffFGShade>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorEffFGShade GetLastCutEffFGShade(int idx){
        return _connection.Table<directorEffFGShade>().Where(x => x.id <= idx).Last();
    }
     public directorEffCG GetCutEffCG(int idx){
        return _connection.Table<directorEffCG>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorEffCG GetLastCutEffCG(int idx){
        return _connection.Table<directorEffCG>().Where(x => x.id <= idx).Last();
    }
     public directorEffMov GetCutEffMov(int idx){
        return _connection.Table<directorEffMov>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorEffMov GetLastCutEffMov(int idx){
        return _connection.Table<directorEffMov>().Where(x => x.id <= idx).Last();
    }
     public directorFullScreenMov GetCutFullScreenMov(int idx){
        return _connection.Table<directorFullScreenMov>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorFullScreenMov GetLastCutFullScreenMov(int idx){
        return _connection.Table<directorFullScreenMov>().Where(x => x.id <= idx).Last();
    }
     public directorEffParticle GetCutEffParticle(int idx){
        return _connection.Table<directorEffParticle>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorEffParticle GetLastCutEffParticle(int idx){
        return _connection.Table<directorEffParticle>().Where(x => x.id <= idx).Last();
    }
     public directorSEBGM GetCutSEBGM(int idx){
        return _connection.Table<directorSEBGM>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorSEBGM GetLastCutSEBGM(int idx){
        return _connection.Table<directorSEBGM>().Where(x => x.id <= idx).Last();
    }
     public directorSEEff GetCutSEEff(int idx){
        return _connection.Table<directorSEEff>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorSEEff GetLastCutSEEff(int idx){
        return _connection.Table<directorSEEff>().Where(x => x.id <= idx).Last();
    }
     public directorCamera GetCutCamera(int idx){
        return _connection.Table<directorCamera>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorCamera GetLastCutCamera(int idx){
        return _connection.Table<directorCamera>().Where(x => x.id <= idx).Last();
    }
     public directorShake GetCutShake(int idx){
        return _connection.Table<directorShake>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorShake GetLastCutShake(int idx){
        return _connection.Table<directorShake>().Where(x => x.id <= idx).Last();
    }
     /// <summary>
     /// The four L2D tables repeat the pair as well, each reading its own table by the shared cut
     /// id.
     /// </summary>
     public directorL2Dseni GetCutL2Dseni(int idx){
        return _connection.Table<directorL2Dseni>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorL2Dseni GetLastCutL2Dseni(int idx){
        return _connection.Table<directorL2Dseni>().Where(x => x.id <= idx).Last();
    }
     public directorL2Dmori GetCutL2Dmori(int idx){
        return _connection.Table<directorL2Dmori>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorL2Dmori GetLastCutL2Dmori(int idx){
        return _connection.Table<directorL2Dmori>().Where(x => x.id <= idx).Last();
    }
     public directorL2Dliya GetCutL2Dliya(int idx){
        return _connection.Table<directorL2Dliya>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorL2Dliya GetLastCutL2Dliya(int idx){
        return _connection.Table<directorL2Dliya>().Where(x => x.id <= idx).Last();
    }
     public directorL2Dciny GetCutL2Dciny(int idx){
        return _connection.Table<directorL2Dciny>().Where(x => x.id == idx).FirstOrDefault();
    }
    public directorL2Dciny GetLastCutL2Dciny(int idx){
        return _connection.Table<directorL2Dciny>().Where(x => x.id <= idx).Last();
    }

    //セーブデータ関連の読み写し観点群   
    public void CreateSaveDB(){        
        _connection.CreateTable<SaveInfo>(); // SaveInfoテーブルが存在していなければ作る
        // Seeding only when the table is empty keeps existing slots. The count includes the id 0
        // progress row, so one seeded row is enough to skip this.
        if(GetSaveNum () == 0){
            InitSaveDB ();
        }
    }
    public void ResetSaveDB(){
        // After the drop the table is empty, so CreateSaveDB always reseeds the id 0 row.
        _connection.DropTable<SaveInfo>();
        CreateSaveDB();
    }
    public void InitSaveDB(){
        var InitSave = new SaveInfo {
            id = 0,
            SaveCutNo = 0,
            AchievedNo = 0,// お気に入り、達成度管理用の値として入れておく
            TimeStamp = DateTime.MinValue, //セーブ時刻  0001/01/01 00:00:00 C#最小値で初期化
        };
        // SaveInfoテーブルにDBレコードを登録
        _connection.InsertOrReplace (InitSave);  
    }
    public SaveInfo CreateSaveInfo(int CutNo){
        // The id is left unset here, so the key this row gets depends on how SaveInfo declares it.
        // GetSaveInfo lists only rows with ids above 0.
        var CreateSaveInfo = new SaveInfo {
            SaveCutNo = CutNo,
            TimeStamp = DateTime.Now,        // セーブ時のタイムスタンプを保存
        };
        // SaveInfoテーブルにDBレコードを登録
        _connection.Insert (CreateSaveInfo);
        return CreateSaveInfo;
    }
    public SaveInfo LoadSaveInfo(int IdInput){
        return _connection.Table<SaveInfo>().Where(x => x.id == IdInput).FirstOrDefault();
    }
    public void DeleteSaveInfo(int IdInput){
        // Deletes by primary key; passing 0 would remove the progress row that GetAchievedInfo
        // reads.
        _connection.Delete<SaveInfo>(IdInput);
    }
    public void CreateAchievedInfo(int CutNo){
        // This replaces the whole id 0 row, so SaveCutNo is written back at its default rather
        // than kept from the previous row.
        var CreateFirstSaveInfo = new SaveInfo {
            id = 0,
            AchievedNo = CutNo,
            TimeStamp = DateTime.Now,
        };
        // DBレコードの書き込み（新規格納・上書き）
        _connection.InsertOrReplace (CreateFirstSaveInfo);
    }
    public SaveInfo GetAchievedInfo(){
        // Gives null if the id 0 row was never written, for example before CreateSaveDB has run.
        return _connection.Table<SaveInfo>().Where(x => x.id == 0).FirstOrDefault();
    }
    public IEnumerable<SaveInfo> GetSaveInfo(){
        // Filtering on id above 0 leaves out the reserved progress row.
        return _connection.Table<SaveInfo>().Where(x => x.id > 0);
    }
    public int GetSaveNum(){
         return _connection.Table<SaveInfo>().Count();         
    }

    //システムデータの読み書き機能観点
    public void CreateSysDB(){
        _connection.CreateTable<SysInfo>(); // SysInfoテーブルが存在していなければ作る
        // Defaults are written only into an empty table, so saved settings survive later calls.
        if(_connection.Table<SysInfo> ().Count() == 0){
            InitSysDB();// システムデータが未生成の場合は生成する
        }
    }     
    public void ResetSysDB(){
        _connection.DropTable<SysInfo>();
        CreateSysDB();       
    }   
    public void InitSysDB(){
        // Seven fixed rows with ids 0 to 6: three volumes at 5, two text speeds at 15, resolution
        // index 0 and full screen 0. Because each write is keyed by id, calling this again resets
        // all of them to these values.
        _connection.InsertOrReplace (new SysInfo {id =0, sysName="SliderBtnVol", value = 5});
        _connection.InsertOrReplace (new SysInfo {id =1, sysName="SliderBGMVol", value = 5});
        _connection.InsertOrReplace (new SysInfo {id =2, sysName="SliderEffVol", value = 5});
        _connection.InsertOrReplace (new SysInfo {id =3, sysName="SliderTextNormal", value = 15});
        _connection.InsertOrReplace (new SysInfo {id =4, sysName="SliderTextAuto", value = 15});
        _connection.InsertOrReplace (new SysInfo {id =5, sysName="ResolutionIdx", value = 0});
        _connection.InsertOrReplace (new SysInfo {id =6, sysName="FullScreenEn", value = 0});
    }
    public void UpdateSysInfo(string name, int setValue){//データベースの値をリードライトできる観点
        // The id is found by name first. An unknown name makes FirstOrDefault return null, and
        // reading .id from it throws NullReferenceException. The whole row is then replaced with
        // the same id and name and the new value.
        int id = _connection.Table<SysInfo>().Where(x => x.sysName == name).FirstOrDefault().id;
        _connection.InsertOrReplace (new SysInfo{id=id, sysName=name, value = setValue});
    }
    public int GetSysInfo(string name){//データベースの値をリードライトできる観点
        // An unknown name throws in the same way as in UpdateSysInfo, so only the seven names
        // seeded by InitSysDB can be read.
        return _connection.Table<SysInfo>().Where(x => x.sysName == name).FirstOrDefault().value;
    }
}
