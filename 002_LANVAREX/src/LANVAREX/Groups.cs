using UnityEngine;

namespace LANVAREX
{
	/// <summary>
	/// The parents of the stage's characters: the player's group and the monsters' group, made on
	/// first use.
	/// </summary>
	public class Groups : Singleton<Groups>
	{
		GameObject pcGroup;
		GameObject npcGroup;

		public GameObject GETPCGroup { get { return Group(ref pcGroup, "PCGroup"); } }
		public GameObject GETNPCGroup { get { return Group(ref npcGroup, "NPCGroup"); } }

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
