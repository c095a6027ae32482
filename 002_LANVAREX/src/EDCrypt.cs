using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES for the network packets: the text is encrypted with AES-256-CBC under a fresh IV, and the
/// IV and the cipher text are sent together as Base64. The server decrypts with the same key.
/// </summary>
public static class EDCrypt
{
    private static readonly byte[] packetKey = SHA256.HashData(Encoding.UTF8.GetBytes("LANVAREX.NetworkPacket"));

    public static string EncryptedAES(string plainText)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = packetKey;
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
            byte[] packet = new byte[aes.IV.Length + cipher.Length];
            Buffer.BlockCopy(aes.IV, 0, packet, 0, aes.IV.Length);
            Buffer.BlockCopy(cipher, 0, packet, aes.IV.Length, cipher.Length);
            return Convert.ToBase64String(packet);
        }
    }

    public static string DecryptedAES(string encryptedText)
    {
        byte[] packet = Convert.FromBase64String(encryptedText);
        using (Aes aes = Aes.Create())
        {
            aes.Key = packetKey;
            byte[] iv = new byte[16];
            Buffer.BlockCopy(packet, 0, iv, 0, iv.Length);
            return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(packet, iv.Length, packet.Length - iv.Length), iv));
        }
    }
}
