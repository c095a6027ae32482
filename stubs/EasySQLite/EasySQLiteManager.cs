// Stand-in for EasySQLiteManager (EasySQLite plug-in): a component over one SQLite file under Application.persistentDataPath,
// through Microsoft.Data.Sqlite; a database shipped as Resources/<name>.bytes is copied there on first use. Rows map onto
// a class's properties by column name; a table is named after its class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class EasySQLiteManager : MonoBehaviour
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    public string databaseName = "easysqlite.db";

    SqliteCommand Command(SqliteConnection connection, string sql, IEnumerable<PropertyInfo> props = null, object item = null)
    {
        SqliteCommand cmd = connection.CreateCommand();
        cmd.CommandText = sql;
        if (props != null)
            foreach (PropertyInfo p in props)
                cmd.Parameters.AddWithValue("@" + p.Name, p.GetValue(item, null) ?? DBNull.Value);
        return cmd;
    }

    SqliteConnection Open()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        string file = Path.Combine(Application.persistentDataPath, databaseName);
        TextAsset shipped = File.Exists(file) ? null : Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(databaseName));
        if (shipped != null) File.WriteAllBytes(file, shipped.bytes);
        SqliteConnection connection = new SqliteConnection("Data Source=" + file);
        connection.Open();
        return connection;
    }

    int Execute(string sql, IEnumerable<PropertyInfo> props = null, object item = null)
    {
        using (SqliteConnection connection = Open())
        using (SqliteCommand cmd = Command(connection, sql, props, item))
            return cmd.ExecuteNonQuery();
    }

    static PropertyInfo[] Columns(Type type)
    {
        return type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
    }

    static PropertyInfo Key(Type type)
    {
        return Columns(type).First(p => p.IsDefined(typeof(PrimaryKeyAttribute), true));
    }

    public int ExecuteNonQuery(string sql)
    {
        return Execute(sql);
    }

    public bool ExistTable<T>()
    {
        using (SqliteConnection connection = Open())
        using (SqliteCommand cmd = Command(connection, "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @name"))
        {
            cmd.Parameters.AddWithValue("@name", typeof(T).Name);
            return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
        }
    }

    public List<T> Select<T>(string sql)
    {
        List<T> rows = new List<T>();
        using (SqliteConnection connection = Open())
        using (SqliteCommand cmd = Command(connection, sql))
        using (SqliteDataReader reader = cmd.ExecuteReader())
        {
            while (reader.Read())
            {
                T row = (T)Activator.CreateInstance(typeof(T), true);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    PropertyInfo p = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (p != null && !reader.IsDBNull(i))
                        p.SetValue(row, Convert.ChangeType(reader.GetValue(i), p.PropertyType), null);
                }
                rows.Add(row);
            }
        }
        return rows;
    }

    public int Insert(object item)
    {
        PropertyInfo[] cols = Columns(item.GetType());
        string sql = string.Format("INSERT INTO \"{0}\" ({1}) VALUES ({2})", item.GetType().Name,
            string.Join(", ", cols.Select(p => "\"" + p.Name + "\"")), string.Join(", ", cols.Select(p => "@" + p.Name)));
        return Execute(sql, cols, item);
    }

    public int UpdateRecord<T>(T item)
    {
        PropertyInfo key = Key(typeof(T));
        PropertyInfo[] cols = Columns(typeof(T));
        string sql = string.Format("UPDATE \"{0}\" SET {1} WHERE \"{2}\" = @{2}", typeof(T).Name,
            string.Join(", ", cols.Where(p => p != key).Select(p => "\"" + p.Name + "\" = @" + p.Name)), key.Name);
        return Execute(sql, cols, item);
    }

    public int Delete(object item)
    {
        PropertyInfo key = Key(item.GetType());
        return Execute(string.Format("DELETE FROM \"{0}\" WHERE \"{1}\" = @{1}", item.GetType().Name, key.Name), new PropertyInfo[] { key }, item);
    }
}
