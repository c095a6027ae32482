/*
 * Plain data classes that mirror the JSON tables deserialised by XJsonHelper. Each *Original root
 * holds a rows object, which holds either a single row or an array of rows, depending on the
 * table. Every value is a string, so callers convert numbers themselves, as GameVersionController
 * does when it reads rows.row.androidGameVersion and rows.row.iosGameVersion. JsonClassController
 * is an empty MonoBehaviour.
 */
using UnityEngine;
using System;

namespace JsonClasses
{
    public class JsonClassController : MonoBehaviour
    {
        void Start()
        {
        }
    }

    /// <summary>
    /// GameVersion
    /// </summary>
    public class GameVersionOriginal
    {
        /// <summary>
        /// The rows-then-row nesting must match the JSON structure, or the deserialised fields stay
        /// null.
        /// </summary>
        public GameVersionRows rows;
    }

    public class GameVersionRows
    {
        public GameVersionRow row;
    }

    public class GameVersionRow
    {
        /// <summary>
        /// GameVersionController reads only the Android and iOS fields of this row.
        /// </summary>
        public string androidGameVersion;
        public string iosGameVersion;
        public string EditorGameVersion;
    }

    public class PatchVersionOriginal
    {
        public PatchVersionRows rows;
    }

    public class PatchVersionRows
    {
        public PatchVersionRow row;
    }

    public class PatchVersionRow
    {
        public string Version;
    }

    public class PatchListOriginal
    {
        public PatchListRows rows;
    }

    public class PatchListRows
    {
        /// <summary>
        /// An array here, unlike the single-row version tables, so one table lists many patch
        /// entries.
        /// </summary>
        public PatchList[] row;
    }

    public class PatchList
    {
        public string RootName;
        public string Name;
    }

    public class PatchFileSizeOriginal
    {
        public PatchFileSizeRows rows;
    }

    public class PatchFileSizeRows
    {
        public PatchFileSizeRow[] row;
    }

    public class PatchFileSizeRow
    {
        public string Name;
        /// <summary>
        /// The size is kept as text and must be parsed before any arithmetic.
        /// </summary>
        public string KB;
    }

    public class InfinityScheduleOriginal
    {
        public InfinityScheduleRows rows;
    }

    public class InfinityScheduleRows
    {
        public InfinityScheduleRow[] row;
    }

    public class InfinityScheduleRow
    {
        /// <summary>
        /// Date parts are separate strings rather than one date value.
        /// </summary>
        public string ID;
        public string Year;
        public string Month;
        public string Day;
        public string InfinityWarNumber;
        public string infinityDifficulty;
    }


    public class EventSwitchOriginal
    {
        public EventSwitchRows rows;
    }

    public class EventSwitchRows
    {
        public EventSwitchRow row;
    }

    public class EventSwitchRow
    {
        /// <summary>
        /// Each event flag is a string, so callers compare or parse it themselves.
        /// </summary>
        public string EventState;
        public string EquipUpgrade;
        public string ExpUp;
        public string ChosunPackage;
        public string ChosunCharacterBuyFeelMark;
        public string HalloweenEvent;
    }


    public class ResourcesPathOriginal
    {
        public ResourcesPathRows rows;
    }

    public class ResourcesPathRows
    {
        public ResourcesPathRow[] row;
    }

    public class ResourcesPathRow
    {
        public string Name;
        /// <summary>
        /// Per-entry version string, kept alongside the bundle id for each named resource.
        /// </summary>
        public string Version;
        public string BundleID;
    }

    
}
