/*
 * Shows the DynamicItem rows stored through EasySQLiteManager in Unity's immediate-mode GUI, and
 * lets the user edit them. Start first makes sure the table exists. It then loads the rows and
 * sizes the per-row edit buffers. OnGUI re-reads every row on each GUI call, lets a row's count be
 * updated or the row deleted, and inserts a new row from three text fields. The text typed into
 * those fields is kept between calls in instance fields.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class DemoEasySQLiteDynamicController : MonoBehaviour
{
    public EasySQLiteManager dynamicDB = null;
    /// <summary>
    /// Holds the count text typed next to each row, indexed by row position; UpdateList sizes it to
    /// the row count at that moment.
    /// </summary>
    string[] countList = null;

    /// <summary>
    /// Contents of the insert form's Id, ItemName and Stock fields; Clear resets all three to
    /// empty.
    /// </summary>
    string itemName = string.Empty,
             count = string.Empty,
             id = string.Empty;

    /// <summary>
    /// Row mapped onto the DynamicItem table, with id carrying the PrimaryKey attribute; its
    /// property names match the columns created in CreateTable.
    /// </summary>
    private class DynamicItem
    {
        [EasySQLiteManager.PrimaryKey]
        public int id { get; set; }
        public string name { get; set; }
        public int count { get; set; }
    }

    List<DynamicItem> list;

    // Use this for initialization
    void Start ()
    {
        // Create DynamicItem table if not exist
        if (!dynamicDB.ExistTable<DynamicItem>())
        {
            CreateTable();
        }
        UpdateList();
	}

    void CreateTable()
    {
        string sql = "CREATE TABLE \"DynamicItem\" (\"id\" INTEGER PRIMARY KEY NOT NULL, \"name\" Text,\"count\" INTEGER)";
        dynamicDB.ExecuteNonQuery(sql);
    }

    void InsertRecord()
    {
        int newId, newCount;
        // Both fields must parse as whole numbers or nothing is inserted; the fields keep digits
        // and dots, so "1.5" or an empty field fails TryParse and the insert is skipped.
        if (!int.TryParse(id, out newId) || !int.TryParse(count, out newCount))
        {
            return;
        }
        DynamicItem item = new DynamicItem();
        item.id = newId;
        item.name = itemName;
        item.count = newCount;
        dynamicDB.Insert(item);
    }

    void DeleteRecord(DynamicItem item)
    {
        dynamicDB.Delete(item);
    }

    void UpdateRecord(DynamicItem item)
    {
        dynamicDB.UpdateRecord<DynamicItem>(item);
    }

    List<DynamicItem> QueryRecord()
    {
        return dynamicDB.Select<DynamicItem>("Select * from DynamicItem");
    }

    void OnGUI()
    {
        // Re-reads every row on each GUI call, so deletes and updates show on the next call
        // without an explicit refresh.
        list = QueryRecord();
        for (int i = 0; i < list.Count; i++)
        {
            // Each row sits 20 pixels below the previous one, e.g. row 3 is drawn at y = 60.
            GUI.Label(new Rect(10, i * 20, 100, 20), list[i].id.ToString());
            GUI.Label(new Rect(40, i * 20, 100, 20), list[i].name);
            GUI.Label(new Rect(130, i * 20, 150, 20), list[i].count.ToString());

            // UpdateList leaves the new array's entries null, so each is set to empty before it is
            // used as the text area's content.
            if (countList[i] == null)
            {
                countList[i] = string.Empty;
            }
            // Strips every character except digits and dots, so "a1b2" becomes "12".
            countList[i] = Regex.Replace(GUI.TextArea(new Rect(290, i * 20, 60, 20), countList[i]), "[^.0-9]", "");

            if (GUI.Button(new Rect(220, i * 20, 60, 20), "Update"))
            {
                int newCount;
                // Only text that parses as a whole number changes the count and writes the row
                // back.
                if (int.TryParse(countList[i], out newCount))
                {
                    list[i].count = newCount;
                    UpdateRecord(list[i]);
                }

                // Clears the insert form after any Update press, whether or not the update went
                // through.
                Clear();
            }
            else if (GUI.Button(new Rect(150, i * 20, 60, 20), "Delete"))
            {
                DeleteRecord(list[i]);
            }
        }

        GUI.Label(new Rect(20, 180, 100, 20), "Id: ");
        id = Regex.Replace(GUI.TextArea(new Rect(100, 180, 100, 20), id), "[^.0-9]", "");

        GUI.Label(new Rect(20, 200, 100, 100), "ItemName: ");
        // Item name is free text, capped at 20 characters.
        itemName = GUI.TextArea(new Rect(100, 200, 100, 20), itemName, 20);

        GUI.Label(new Rect(20, 220, 100, 100), "Stock");
        count = Regex.Replace(GUI.TextArea(new Rect(100, 220, 100, 20), count), "[^.0-9]", "");

        if (GUI.Button(new Rect(100, 250, 100, 40), "Insert"))
        {
            // The list is re-read and the form cleared after every Insert press, even when parsing
            // failed and no row was written.
            InsertRecord();
            UpdateList();
            Clear();
        }

        // Warnings are drawn inside the row loop, so with no rows neither appears; the
        // duplicate-id check wins and compares the typed text with each row's id as text.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].id.ToString() == id)
            {
                GUI.Box(new Rect(250, 180, 150, 30), "Id already exist");
            }
            else if (id == string.Empty
                      || itemName == string.Empty
                      || count == string.Empty)
            {
                GUI.Box(new Rect(20, 150, 180, 30), "Please input all fields");
            }

        }
    }

    void Clear()
    {
        id = string.Empty;
        itemName = string.Empty;
        count = string.Empty;
    }

    void UpdateList()
    {
        list = QueryRecord();
        // Resizes the count buffer to the fresh row count, dropping any text typed in the per-row
        // fields.
        countList = new string[list.Count];
    }
}
