using UnityEngine;

namespace LANVAREX
{
	/// <summary>
	/// The parents of the stage's characters and of its map: the player's group, the monsters' group
	/// and the map's group, made on first use.
	/// </summary>
	public class Groups : Singleton<Groups>
	{
		GameObject pcGroup;
		GameObject npcGroup;
		GameObject mapGroup;

		public GameObject GETPCGroup { get { return Group(ref pcGroup, "PCGroup"); } }
		public GameObject GETNPCGroup { get { return Group(ref npcGroup, "NPCGroup"); } }
		public GameObject GETMapGroup { get { return Group(ref mapGroup, "MapGroup"); } }

		static GameObject Group(ref GameObject group, string name)
		{
			if (group == null)
			{
				group = new GameObject(name);
			}
			return group;
		}
	}
}
