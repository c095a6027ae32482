/*
 * MonoBehaviour whose Start does nothing, so attaching it has no effect.
 */
using UnityEngine;

public class AssetBundleTest : MonoBehaviour 
{
    void Start()
    {
    }
	
}
