/*
 * One tutorial step: text ids by language, its action number, panel and black screen flags, and
 * in-game texture lists.
 */
using System.Collections.Generic;

namespace LANVAREX
{
	public struct TableTutorial
	{
		public int ID;
		public string TutorialTextKrID;
		public string TutorialTextEnID;
		public int TutorialActionNumber;
		public bool isTutorialPanelActivate;
		public bool isTutorialBlackTexture;
		public string savePoint;
		public List<string> inGameTextureName;
		public List<string> inGameTextureLabelInfo;
	}
}
