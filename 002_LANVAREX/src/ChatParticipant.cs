using UnityEngine;

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
    /// <summary>
    /// In order to show text above the character we create a FloatingLabel prefab.
    /// The prefab then becomes responsible for the animation and destroying itself after a bit of time.
    /// </summary>

    public GameObject prefab;

    /// <summary>
    /// The local 3D transform that relates to the HUD's anchor.
    /// </summary>

    public Transform lookAt;

    HUDText mText;

    void Start()
    {
        // Create a floating HUD text element
        if (HUDRoot.go == null)
        {
            // Without a HUD root there is nowhere to parent the label, so only this component is
            // removed and the character stays.
            Destroy(this);
            return;
        }

        GameObject go = NGUITools.AddChild(HUDRoot.go, prefab);
        mText = go.GetComponentInChildren<HUDText>();

        // Establish a relationship between this object and the HUD label
        go.AddComponent<UIFollowTarget>().target = transform;
	
        // Registration is skipped when no chat manager exists, but the label is still created.
        if (ChatManager.instance != null)
            ChatManager.instance.AddParticipant(this);
    }
	
    /// <summary>
    /// Null until Start runs, and stays null if Start removed the component.
    /// </summary>
    public HUDText hudText { get { return mText; } }
}
