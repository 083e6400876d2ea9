/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the digest as lower-case hex.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;

public static class Md5 {

    public static string Create(string strToEncrypt)  
    {  
        UTF8Encoding ue = new UTF8Encoding();  
        byte[] bytes = ue.GetBytes(strToEncrypt);  
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();  
        byte[] hashBytes = md5.ComputeHash(bytes);  
        string hashString = "";  
        for (int i = 0; i < hashBytes.Length; i++)  
        {  
            // Base-16 conversion drops leading zeros, so PadLeft keeps every byte two characters
            // wide, and 16 bytes give 32 characters.
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');  
        }  
  
        return hashString.PadLeft(32, '0');  
    }  
}  
