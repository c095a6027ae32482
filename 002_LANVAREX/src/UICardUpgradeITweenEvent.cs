using UnityEngine;

public class UICardUpgradeITweenEvent : MonoBehaviour {
	
	/// <summary>
	/// 카드 충돌 전 밀려오는 Move Event
	/// </summary>
	public void TweenEventStart()
	{
		iTweenPath path = GetComponent<iTweenPath>();
		if(path)
		{
			path.enabled = true;
		}
		// Follows the shared path named "Path" at a constant speed of 15, using linear easing.
		iTween.MoveTo(this.gameObject,
			iTween.Hash("path", iTweenPath.GetPath("Path"),
	            "speed",15f,
	            "easetype",iTween.EaseType.linear));
	}

}
