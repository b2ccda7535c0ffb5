/*
 * Stores the client's local login history, department list, ungrouped users and per-user custom
 * groups as XML files in the startup folder. Each nested class has only static members and owns
 * one file and one table of the typed DataSetOrganization. Read methods load the file into a fresh
 * dataset and copy its rows into a collection. On any exception they delete the file and recreate
 * it with an empty table through ini(true), so a read also sets up a first-time store. Save
 * methods read the file first, so a read must have created it. customGroupTable's static user ID
 * redirects its file path.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using SOLTAVEL.ServicerTalk.Class;
using MSTLibrary;
using MSTLibrary.Security;

namespace SOLTAVEL.ServicerTalk.db
{
    /// <summary>
    /// 数据库对象(微型)
    /// </summary>
    public sealed class xmlDB
    {
        /// <summary>
        /// Remembers accounts that have logged in on this machine: user ID and password
        /// DES-encrypted, an MD5 of the password, the last login time and the auto-login flag.
        /// </summary>
        public class loginTable
        {
            private static string File = Application.StartupPath + @"\login.data";
            /// <summary>
            /// With isResetDB true, deletes the file first and ignores any delete error. Then, if
            /// no file exists, writes the empty LoginLog table, so a later ReadXml finds the schema
            /// and no rows. With false it only creates a missing file.
            /// </summary>
            private static void ini(bool isResetDB)
            {
                if (isResetDB)
                {
                    try { if (System.IO.File.Exists(File))System.IO.File.Delete(File);}
                    catch { }

                   
                }
                if (!System.IO.File.Exists(File))
                {
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.LoginLog.WriteXml(File);
                    ds.Dispose();

                }
            }
            /// <summary>
            /// Returns remembered users, newest LastLoginDate first, with ID and password
            /// decrypted.
            /// </summary>
            public static loginedUserCollention getLoginedUsers()
            {
                loginedUserCollention ret = new loginedUserCollention();
                try
                {
                    DataRow[] rows;
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);
                    if (ds.Tables.Count > 0)
                    {
                        rows = ds.LoginLog.Select("", "LastLoginDate DESC");
                        foreach (DataRow r in rows)
                        {

                            loginedUser user = new loginedUser();
                            // The table holds only ciphertext, so each value is decrypted here; a
                            // decryption or conversion failure jumps to the catch.
                            user.userID = DES.Decrypt(r["userID"].ToString());
                            user.autoLogin = System.Convert.ToBoolean(r["autoLogin"]);
                            user.password = DES.Decrypt(r["password"].ToString());
                            user.md5 = r["md5"].ToString();
                            user.lastLoginDate = r["lastLoginDate"].ToString();
                            ret.add(user);
                        }
                    }
                    ds.Dispose();
                }
                catch
                {
                    // Any failure, including a missing or malformed file, resets the store to an
                    // empty table. Users added before the failure are still returned, so the
                    // result can be partial.
                    ini(true);

                }
                return ret;
            }
           
            /// <summary>
            /// Inserts or updates the entry for userID, refreshes its password, hash, login time
            /// and auto-login flag, then rewrites the file. Nothing here catches errors, so a
            /// missing or unreadable file throws to the caller.
            /// </summary>
            public static void addLoginedUser(string userID, string password,bool autoLogin)
            {
                bool isExist = true;

                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);


                    // The lookup decrypts each stored ID and compares it with the plain userID.
                    DataRow newRow = findUser(ds.LoginLog, userID);
                        
                    if (newRow == null)
                    {
                        newRow = ds.LoginLog.NewRow();
                        isExist = false;
                    }

                    newRow["userID"] = DES.Encrypt(userID);
                    newRow["password"] = DES.Encrypt(password);
                    // The hash is taken from the plain password, not from the encrypted value
                    // stored above.
                    newRow["md5"] = Hasher.GetMD5Hash(TextEncoder.textToBytes(password));
                    // Stored as date text in the current culture's format.
                    newRow["lastLoginDate"] = DateTime.Now.ToString();
                    newRow["autoLogin"] =autoLogin ;
                    // Only a newly created row is added; an existing row was edited in place.
                    if (!isExist) ds.LoginLog.Rows.Add(newRow);

                    ds.LoginLog.AcceptChanges();

                    ds.WriteXml(File);
                    ds.Dispose();
            }

             
         
            /// <summary>
            /// Linear scan that returns the first row whose decrypted userID equals the argument,
            /// or null. An exception during the scan is shown in a message box and yields null,
            /// which addLoginedUser then treats as a new user.
            /// </summary>
            private static System.Data.DataRow findUser(DataTable table, string userID)
            {
                System.Data.DataRow ret = null;
                try
                {
                    foreach (System.Data.DataRow r in table.Rows)
                    {
                        if (DES.Decrypt(r["userID"].ToString()) == userID)
                        {
                            ret = r;
                            break;
                        }
                    }
                }
                catch (System.Exception ex) { MessageBox.Show(ex.Message + ex.Source); }
                return ret;
            }


            public static void CancelUserAutoLogion(string userID)
            {
                try
                {
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);


                    System.Data.DataRow newRow = findUser(ds.LoginLog, userID);

                   
                    // An unknown userID changes no data, though the file is still rewritten below.
                    if (newRow != null) newRow["autoLogin"]=false;

                    ds.AcceptChanges();

                    ds.WriteXml(File);
                    ds.Dispose();

                }
                catch (System.Exception e) { MessageBox.Show(e.Message + e.Source); }
            }

        }

        /// <summary>
        /// 部门操作
        /// </summary>     
        public class DepartmentTable
        {
            private static string File = Application.StartupPath + @"\departments.data";
            /// <summary>
            /// Same reset-and-create routine as in loginTable, for the Departments table.
            /// </summary>
            private static void ini(bool isResetDB)
            {
                if (isResetDB)
                {
                    try { if (System.IO.File.Exists(File))System.IO.File.Delete(File);}
                    catch { }
                }
                if (!System.IO.File.Exists(File))
                {
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.Departments.WriteXml(File);
                    ds.Dispose();

                }
            }
            /// <summary>
            /// Reads departments ordered by OrderID, then depId. Integer columns go through
            /// Convert.ToInt32, so a null or non-numeric value throws and triggers the reset in the
            /// catch.
            /// </summary>
            public static exDepartmentCollections getDeps()
            {
                exDepartmentCollections ret = new exDepartmentCollections();
                try
                {
                    DataRow[] rows;
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);
                    if (ds.Tables.Count > 0)
                    {
                        rows = ds.Departments.Select("", "OrderID asc,depId asc");
                        foreach (DataRow r in rows)
                        {
                            exDepartment dep = new exDepartment();
                            dep.depId = System.Convert.ToInt32(r["depId"]);
                            dep.depName = System.Convert.ToString(r["depName"]);
                            dep.superiorId = System.Convert.ToInt32(r["superiorId"]);

                            dep.OrderID  = System.Convert.ToInt32(r["OrderID"]);

                            // For a repeated depId only the first row met is kept, which after the
                            // sort is the one with the smallest OrderID. Example: rows (depId 5,
                            // OrderID 2) and (depId 5, OrderID 1) keep the OrderID 1 row.
                            if (ret.findDep(dep.depId) == null) ret.add(dep);
                        }
                    }
                    ds.Dispose();
                }
                catch
                {
                    ini(true);
                  
                }

               
                return ret;
            }
            /// <summary>
            /// Replaces every department in the file with the given collection; an empty collection
            /// leaves an empty table. There is no catch, so a missing file throws to the caller.
            /// </summary>
            public static void depsSaveToXmlDB(exDepartmentCollections deps)
            {

                DataRow newRow;
                DataSetOrganization ds = new DataSetOrganization();

                // Reading first carries any other tables in the file through, since WriteXml below
                // writes the whole dataset.
                ds.ReadXml(File);
                //delet old table;
                ds.Departments.Rows.Clear();

                foreach (exDepartment r in deps)
                {
                    newRow = ds.Departments.NewRow();
                    newRow["depId"] = r.depId;
                    newRow["depName"] = r.depName;
                    newRow["superiorId"] = r.superiorId;


                    newRow["OrderID"] = r.OrderID;

                    ds.Departments.Rows.Add(newRow);
                }
                ds.AcceptChanges();
                ds.WriteXml(File);
                ds.Dispose();
            }
        }

        /// <summary>
        /// 无部门组用户
        /// </summary>      
        public class userTable
        {
            private static string File = Application.StartupPath + @"\users.data";
            private static void ini(bool isResetDB)
            {
                if (isResetDB)
                {
                    try { if (System.IO.File.Exists(File)) System.IO.File.Delete(File);}
                    catch { }


                }
                if (!System.IO.File.Exists(File))
                {
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.users.WriteXml(File);
                    ds.Dispose();                    

                }



            }
            /// <summary>
            /// Reads users ordered by orderID, then userID, and drops later rows whose UserID was
            /// already seen. Any failure resets the file, as in getDeps.
            /// </summary>
            public static exUserCollention getUsers()
            {
                exUserCollention ret = new exUserCollention();
                try
                {
                    DataRow[] rows;
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);
                    if (ds.Tables.Count > 0)
                    {
                        rows = ds.users.Select("", "orderID asc,userID asc");
                        foreach (DataRow r in rows)
                        {
                            exUser user = new exUser();
                            user.UserID = r["UserID"].ToString();
                            user.userName = r["userName"].ToString();
                            user.depId = System.Convert.ToInt32(r["depId"]);
                            user.orderID = System.Convert.ToInt32(r["orderID"]);
                            if (ret.find(user.UserID) == null) ret.add(user);
                        }
                    }
                    ds.Dispose();
                }
                catch{
                    ini(true);
                    }

                return ret;
            }
            /// <summary>
            /// Overwrites the users table with the collection. Unlike depsSaveToXmlDB, errors,
            /// including a missing file, are shown in a message box instead of thrown.
            /// </summary>
            public static void usersSaveToXmlDB(exUserCollention users)
            {
                try
                {
                    DataRow newRow;
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);
                    ds.users.Rows.Clear();

                    foreach (exUser r in users)
                    {
                        newRow = ds.users.NewRow();
                        newRow["UserID"] = r.UserID;
                        newRow["userName"] = r.userName;
                        newRow["depId"] = r.depId;
                        newRow["orderID"] = r.orderID;
                        ds.users.Rows.Add(newRow);
                    }

                    ds.AcceptChanges();
                    ds.WriteXml(File);
                    ds.Dispose();
                   
                }catch(System.Exception ex   ){ MessageBox.Show(ex.Source + ex.Message);}
            }
        }

        public class customGroupTable
        {

         
            /// <summary>
            /// Setting it also repoints File to a per-user name. For example, UserID "42" gives
            /// customGroup42.data, while an empty or null ID gives customGroup.data, the initial
            /// value.
            /// </summary>
            private static string userID
            {
                get
                {
                    return _userID;
                }
                set
                {
                    _userID = value;
                    File = Application.StartupPath + @"\customGroup" + value + ".data";
                }
            } 

           private static  string _userID = "";
           /// <summary>
           /// Used until userID is first set; after that, ini and both public methods act on
           /// whichever path the last assignment left.
           /// </summary>
           private static string File = Application.StartupPath + @"\customGroup.data";
  
            private static void ini(bool isResetDB)
            {
                if (isResetDB)
                {
                    try { if (System.IO.File.Exists(File)) System.IO.File.Delete(File); }
                    catch { }
                }
                if (!System.IO.File.Exists(File)) 
                {
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.customGroup.WriteXml(File);
                    ds.Dispose();
                }
            }
            /// <summary>
            /// Switches the shared path to UserID's file, then loads its groups in stored order,
            /// keeping the first row for each groupID. Any failure, such as the file not existing
            /// yet, creates an empty file for that user.
            /// </summary>
            public static exCustomGroupCollections getCustomGroups(string UserID)
            {
                userID = UserID;
                exCustomGroupCollections ret = new exCustomGroupCollections();
                try
                {
                    DataRow[] rows;
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);
                    if (ds.Tables.Count > 0)
                    {
                        rows = ds.customGroup.Select("");
                        foreach (DataRow r in rows)
                        {
                            exCustomGroup customGroup = new exCustomGroup();
                            customGroup.groupID = r["groupID"].ToString();
                            customGroup.groupName = r["groupName"].ToString();
                            customGroup.notice = r["notice"].ToString();
                            customGroup.users = r["users"].ToString();
                            customGroup.createUserID = r["createUserID"].ToString();
                            customGroup.createDateTime = r["createDateTime"].ToString();
                            if (ret.findGroup(customGroup.groupID) == null) ret.add(customGroup);
                        }
                    }
                    ds.Dispose();
                }
                catch (System.Exception)
                {
                    ini(true);
                   

                }
                return ret;
            }
            /// <summary>
            /// Points the shared path at UserID's file and replaces its groups with the collection.
            /// The file must already exist, which a prior getCustomGroups for the same user
            /// ensures; otherwise the read error is shown in a message box.
            /// </summary>
            public static void customGroupsSaveToXmlDB(exCustomGroupCollections customGroups,string UserID)
            {
                userID = UserID;
                try
                {
                    DataRow newRow;
                    DataSetOrganization ds = new DataSetOrganization();
                    ds.ReadXml(File);
                    ds.customGroup.Rows.Clear();

                    foreach (exCustomGroup r in customGroups)
                    {
                        newRow = ds.customGroup.NewRow();
                        newRow["groupID"] = r.groupID;
                        newRow["groupName"] = r.groupName;
                        newRow["notice"] = r.notice;
                        newRow["users"] = r.users;
                        newRow["createUserID"] = r.createUserID;
                        newRow["createDateTime"] = r.createDateTime;
                        ds.customGroup.Rows.Add(newRow);
                    }

                    ds.AcceptChanges();
                    ds.WriteXml(File);
                    ds.Dispose();
                    
                }
                catch (System.Exception ex) { MessageBox.Show("私有群更新失败\n\n" + ex.Source + ex.Message); }
            }

        }
    }
}  
