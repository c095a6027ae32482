/*
 * Switches on the children of parentGO once the camera comes near them along x. The child list is
 * built only once, in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainSendTest : MonoBehaviour 
{
    private List<Transform> childList = new List<Transform>();
    public GameObject cameraGO;
    public GameObject parentGO;

    void Start()
    {
        for (int i = 0; i < parentGO.transform.childCount; i++)
        {
            childList.Add(parentGO.transform.GetChild(i));
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        for (int i = 0; i < childList.Count; i++)
        {
            // The value is negative when the child is behind the camera, and that also passes. For
            // example, child x 40 and camera x 26 give 14, so the child activates.
            float distanceValue = childList[i].position.x - cameraGO.transform.position.x;

            if (distanceValue <= 15f)
            {
                childList[i].gameObject.SetActive(true);
            }
        }
    }
}
