/*
 * Draws a read-only table of every row in the Item table, reloaded through EasySQLiteManager on
 * each OnGUI call. Column headers are placed relative to the screen centre, and the rows are drawn
 * inside a group offset from it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DemoEasySQLiteStaticController : MonoBehaviour
{
    public EasySQLiteManager staticDB = null;

    public class Item {
        [EasySQLiteManager.PrimaryKey]
        public int id { get; set; }
        public string name { get; set; }
        public int count { get; set; }
    };

    public void OnGUI() {

        List<Item> list = staticDB.Select<Item>("Select * from Item ");

        GUI.Label(new Rect(Screen.width / 2 - 195, Screen.height / 2 - 200, 50, 30), "ID");
        GUI.Label(new Rect(Screen.width / 2 - 160, Screen.height / 2 - 200, 50, 30), "Name");
        GUI.Label(new Rect(Screen.width / 2 - 70, Screen.height / 2 - 200, 50, 30), "Stock");

        // Coordinates inside the group are relative to its corner; on an 800x600 screen the group
        // starts at (200, 120), just below the headers at y = 100.
        GUI.BeginGroup (new Rect (Screen.width / 2 - 200, Screen.height / 2 - 180, 400, 400));
        GUI.Box (new Rect (0,0,200,400), "");
        for (int i = 0; i < list.Count; i++)
        {
            GUI.Label(new Rect(10, i * 20, 100, 20), list[i].id.ToString());
            GUI.Label(new Rect(40, i * 20, 100, 20), list[i].name);
            GUI.Label(new Rect(150, i * 20, 150, 20), list[i].count.ToString());
        }
        GUI.EndGroup();
    }
}
