using UnityEngine;

/// <summary>
/// 사용안함(Deprecated)
/// </summary>
public class CustomAnimationController : MonoBehaviour {
	
	private Animation thisAnimation;
	
	/// <summary>
	/// 초기화
	/// </summary>
	private void Start()
	{
		// Every call checks for null, so a missing Animation component makes the script do
		// nothing.
		thisAnimation = GetComponent<Animation>();
		if(thisAnimation != null)
			thisAnimation.Play("ButtonAnimationRotateClip");
	}

	/// <summary>
	/// 메인 로비 회전 연출 콜백
	/// </summary>
	public void LobbyEggRotateComplete()
	{
		// The two clip callbacks call each other in turn, so rotate and scale alternate without
		// end.
		if(thisAnimation != null)
			thisAnimation.Play("ButtonAnimationScaleClip");
	}

	/// <summary>
	/// 메인 로비 크기 연출 콜백
	/// </summary>
	public void LobbyEggScaleComplete()
	{
		if(thisAnimation != null)
			thisAnimation.Play("ButtonAnimationRotateClip");
	}
}
