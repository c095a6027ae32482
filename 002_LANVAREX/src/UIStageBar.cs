using UnityEngine;

/// <summary>
/// Lays out one chapter's stage buttons, placed horizontally by chapter index; chapter 0 fills only
/// the first MaxStageHalf buttons.
/// </summary>
public class UIStageBar : MonoBehaviour 
{
	public UIStageButton[] m_StageButtons;
	public UISprite m_LeftLine;
	public UISprite m_RightLine;

	//현재 챕터 세팅, StageSelectPanel에서 각 챕터 받아옴
	public void SetChapter( int chapter, UIEventListener.VoidDelegate _event )
	{		
		//현재챕터를 네임에 집어넣어서 중복된 네임인지 확인할 수 있게함.
		this.gameObject.name += chapter.ToString();
		//챕터가 0일경우는 Mission 탭임.
		if( chapter == 0 )
		{
			//챕터 0은 Mission이라 생각해서 1~5로 세팅
			for( int i = 0; i < LANVAREX.Common.MaxStageHalf; ++i )
				m_StageButtons[ i ].SetStage( chapter, i + 1, _event );
		}
		else
		{
			for( int i = 0, max = m_StageButtons.Length; i < max; ++i )
				m_StageButtons[ i ].SetStage( chapter, i + 1, _event );
		}

		//팝업에 세팅
		this.transform.localPosition = Vector3.right * chapter * ( 1136.0f );

		//왼쪽or오른쪽 선 세팅(맨 앞에는 왼쪽 선 없음, 맨 뒤에는 오른쪽 선 없음)
		if( m_LeftLine != null )
			m_LeftLine.alpha = ( chapter != 0 ) ? 1.0f : 0.0f;

		// The right line hides only when chapter equals MaxChapter, which is 10.
		if( m_RightLine != null )
			m_RightLine.alpha = ( chapter != LANVAREX.Common.MaxChapter ) ? 1.0f : 0.0f;
	}
}
