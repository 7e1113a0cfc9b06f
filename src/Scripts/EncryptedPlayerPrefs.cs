/*
 * Stores a float in PlayerPrefs as the Base64 of its invariant-culture text XORed with a fixed
 * key, then a colon and an uppercase hex MD5 of the entry key, the text and the fixed key;
 * GetFloat reverses the XOR and returns the number only when that hash matches.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

// Keeps a value in PlayerPrefs scrambled and signed: an entry edited by hand reads as 0, like a missing one.
public class EncryptedPlayerPrefs
{
    static string privateKey = "cl1mb-b0unce-lead";

    public static void SetFloat( string key, float value ) 
    {
        string plain = value.ToString(CultureInfo.InvariantCulture);
        PlayerPrefs.SetString(key, Convert.ToBase64String(Scramble(Encoding.UTF8.GetBytes(plain))) + ":" + Sign(key, plain));
    }

    public static float GetFloat( string key ) 
    {
        // A missing entry reads as an empty string, which decodes to no bytes and, lacking a
        // second part, gives 0; bad Base64 throws FormatException and also gives 0.
        string[] parts = PlayerPrefs.GetString(key).Split(':');
        float value;
        try
        {
            string plain = Encoding.UTF8.GetString(Scramble(Convert.FromBase64String(parts[0])));
            if (parts.Length == 2 && parts[1] == Sign(key, plain) && float.TryParse(plain, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;
        }
        catch (FormatException) 
        {
        }
        return 0;
    }

    static byte[] Scramble( byte[] bytes ) 
    {
        byte[] result = new byte[bytes.Length];
        for (int i = 0; i < bytes.Length; i++)
            result[i] = (byte)(bytes[i] ^ privateKey[i % privateKey.Length]);
        return result;
    }

    static string Sign( string key, string plain ) 
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(key + plain + privateKey)));
    }
}
