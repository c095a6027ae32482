/*
 * At Start, logs a fixed string, its AES encryption through EDCrypt, and the decryption of that
 * result, so the round trip can be checked in the console.
 */
using UnityEngine;

public class SampleCrypt : MonoBehaviour 
{
    private string planText = "hi hi hi";

    void Start()
    {        
        Debug.Log("--------------> 1. " + planText);

        string encryptData = EDCrypt.EncryptedAES(planText);

        Debug.Log("--------------> 2. " + encryptData);

        string decryptData = EDCrypt.DecryptedAES(encryptData);

        Debug.Log("--------------> 3. " + decryptData);
    }
	
}
