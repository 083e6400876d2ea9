/*
 * Static helpers with no shared state: a reversible scheme that interleaves random letters with
 * text, MD5 hex hashing, random 13-digit IDs, platform and OS version strings, a formatted local
 * timestamp, and UTF-8 text file reading and writing under Unity's persistent or data path. The
 * file methods log their errors rather than throw them. An empty string comes back from a read
 * that finds no file or fails, and a failed write is only logged.
 */
using System;
using UnityEngine;


public class Psss
{
    /// <summary>
    /// Produces a string twice as long as the input. Each even index gets a random lowercase letter
    /// from 'a' to 'y', because Range's int upper bound is exclusive. Each odd index gets the next
    /// input character, so "ab" becomes something like "qaxb".
    /// </summary>
    static public string encodeText (string text)
    {
        int _lenOfRandomNo = (text.Length)*2;
        string _result = string.Empty;
        int _i = 0;

        for (int i = 0 ; i < _lenOfRandomNo ; i++)  {
            int _randomNo=UnityEngine.Random.Range (97, 122);
            // (i + 1) % 2 is 0 only for odd i, which is where the real characters go; decodeText
            // depends on this same parity.
            int _reamin= (i +1) % 2 ;
            if (_reamin == 0) {
                _result += string.Empty + text[_i];
                _i++;
            }
            else {
                _result   += string.Empty + Convert.ToChar (_randomNo);
            }
        }
        return _result;
    }

    /// <summary>
    /// Inverts encodeText by keeping only the characters at odd indices, so "qaxb" yields "ab". An
    /// odd-length input loses its final character.
    /// </summary>
    static public string decodeText (string text)
    {


        string _result = string.Empty;

        for (int i = 0 ; i < text.Length; i++)  {
            int _reamin= (i +1) % 2 ;
            if (_reamin == 0) {
                _result +=  text[i];
            }
        }
        return _result;
    }

    /// <summary>
    /// Hashes the UTF-8 bytes with MD5 and returns lowercase hex, 32 characters for the 16-byte
    /// digest.
    /// </summary>
    static public string Md5Sum(string strToEncrypt)
    {
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        System.Security.Cryptography.MD5CryptoServiceProvider md5 =
            new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hashed bytes to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte is padded to two digits so 0x0a becomes "0a" rather than "a", keeping
            // every byte at a fixed width.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    /// <summary>
    /// Builds 13 independent digits from 0 to 9 (the upper bound 10 is exclusive) as text, so
    /// leading zeros are kept.
    /// </summary>
    static public string randomCitizenID() {
        string _cid = string.Empty;
        for (int i = 0; i < 13; i++) {
            _cid += UnityEngine.Random.Range (0, 10).ToString();
        }

        return  _cid;
    }

    static public string removeQuotes(string str)
    {
        // Every double quote becomes a space before trimming, so only quotes at the ends
        // disappear; "a"b" with outer quotes becomes "a b".
        return str.Replace ('\"', ' ').Trim();
    }

    static public string runtimePlatform() {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer) {
            return "ios";
        }
        else if (UnityEngine.Application.platform == RuntimePlatform.Android) {
            return "android";
        }
        else {
            return "pc";
        }
    }

    static public string DateTimeNowFomated() {
        // Local time on a 24-hour clock with zero-padded fields, so these strings sort lexically
        // in time order.
        return (DateTime.Now).ToString ("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Strips a fixed-length prefix from SystemInfo.operatingSystem: 10 characters on iOS, 11 on
    /// Android. Other platforms report "1.0".
    /// </summary>
    static public string deviceOSVersion() {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer) {
            return UnityEngine.SystemInfo.operatingSystem.ToString ().Remove(0, 10);
        }
        else if (UnityEngine.Application.platform == RuntimePlatform.Android) {
        

            string _androidVersion = UnityEngine.SystemInfo.operatingSystem.ToString ().Remove(0, 11);
        
            // Keeps only the text before the first '/'. The Android string must contain one, since
            // IndexOf returns -1 otherwise and Substring rejects a negative length.
            int _pos = _androidVersion.IndexOf('/');
            _androidVersion = _androidVersion.Substring(0, _pos);
        
            return _androidVersion;
        }
        else {
            return "1.0";
        }
    }

    /// <summary>
    /// Returns the full operatingSystem string on iOS and Android; WWWFormCreator cuts it to 100
    /// characters before sending or hashing it.
    /// </summary>
    static public string deviceOSVersionWithOSName() {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer) {
            return UnityEngine.SystemInfo.operatingSystem.ToString ();
        }
        else if (UnityEngine.Application.platform == RuntimePlatform.Android) {
            return UnityEngine.SystemInfo.operatingSystem.ToString ();
        }
        else {
            return "1.0";
        }
    }

    static public void writeToDisk (string data, string filename)
    {
        // Defaults to the writable persistent data path.
        writeToDisk (data, filename, false);
    }

    /// <summary>
    /// Overwrites any existing file, because append is false, and writes UTF-8 without a byte-order
    /// mark from the default UTF8Encoding. Exceptions are logged and swallowed, so callers cannot
    /// tell whether the write succeeded.
    /// </summary>
    static public void writeToDisk (string data, string filename, bool writeToDataPath)
    {
        UnityEngine.Debug.Log ("writeToDisk(" + filename + ")");

        string fileLocation = string.Empty;
        if (writeToDataPath)
        {
            fileLocation = UnityEngine.Application.dataPath;
        }
        else
        {
            fileLocation = UnityEngine.Application.persistentDataPath;
        }

        UnityEngine.Debug.Log ("fileLocation :: " + fileLocation + "   writeToDisk(" + filename +")");

        try {
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter (fileLocation + "/" + filename, false, new System.Text.UTF8Encoding())) {
                writer.Write (data);
            }
        } catch (System.Exception ex) {
            UnityEngine.Debug.LogError ("catch[" + ex + "]: writeToDisk(" + filename + ") file not written.");
        }
    }

    static public string readFromDisk (string filename)
    {
        return readFromDisk (filename, false);
    }

    /// <summary>
    /// Returns the whole file as UTF-8 text, or an empty string when the file is missing or reading
    /// throws. An empty file and a missing one therefore look the same to callers.
    /// </summary>
    static public string readFromDisk (string filename, bool readFromDataPath)
    {
       
        if (readFromDataPath) {
            UnityEngine.Debug.Log ("readFromDisk(" + filename + ", ASSET_url)");
        }
        else {
            UnityEngine.Debug.Log ("readFromDisk(" + filename + ", WRITEABLE_url)");
        }
        
        
        string fileLocation = string.Empty;
        if (readFromDataPath) {
            fileLocation = UnityEngine.Application.dataPath;
        }
        else {
            fileLocation = UnityEngine.Application.persistentDataPath;
        }
        
        string fullPathFilename = System.IO.Path.Combine(fileLocation, filename);
        if (System.IO.File.Exists (fullPathFilename))
            UnityEngine.Debug.Log ("readFromDisk(" + fullPathFilename + ") file IS found.");
        else {
            UnityEngine.Debug.Log ("readFromDisk(" + fullPathFilename + ") file NOT found. return empty string");
            return string.Empty;
        }
        
        try {
            using (System.IO.StreamReader reader = new System.IO.StreamReader (fullPathFilename, new System.Text.UTF8Encoding())) {
                string readerResult = reader.ReadToEnd ();

                return readerResult;
            }
        } catch (System.Exception ex) {
            UnityEngine.Debug.Log ("catch[" + ex + "]: readFromDisk(" + filename + ") file not found , return empty String.");
            return string.Empty;
        }
    }
}
