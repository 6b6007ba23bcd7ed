/*
 * Static helpers for a Unity app: finding a writable persistent-data folder, reading and writing
 * .dat and .txt files in it, MD5 hex hashing, Base64 and raw UTF-16 conversions, and closing the
 * Android activity. Every save and read method builds its path through appendPersistentPath. That
 * goes through persistentDataPathInternal, so the folder is probed on the first file access and
 * cached in a static field for later calls.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class EvmevanUtils
{
    #region otherFunctions
    /// <summary>
    /// Cached result of persistentDataPathInternal. It stays null or empty while no writable folder
    /// has been found, so the getter probes again on its next call.
    /// </summary>
    static string m_internalPersistentDataPath;

    /// <summary>
    /// Tests writability by creating a randomly named file with a one-byte buffer and then deleting
    /// it. A missing directory or any exception, including a failed delete, yields false.
    /// </summary>
    public static bool IsDirectoryWritable(string path)
    {
        try
        {
            if (!Directory.Exists(path)) return false;
            var filePath = Path.Combine(path, Path.GetRandomFileName());
            using (File.Create(filePath, 1))
            {
                // we are just testing to see if we can create a file
            }
            File.Delete(filePath);
            return true;
        }
        catch
        {
            return false;
        }
    }

    static string GetPersistentDataPath(params string[] components)
    {
        try
        {
            // Joins the parts into an absolute path by putting the separator in front; for example
            // ("data", "data", id, "files") gives "/data/data/id/files" where the separator is
            // '/'.
            var pdPath = Path.DirectorySeparatorChar + string.Join(Path.DirectorySeparatorChar + "", components);

            // Only the last component may be created here. If its parent is missing, the whole
            // path is rejected with null rather than a chain of folders being built.
            if (!Directory.GetParent(pdPath).Exists)
            {
                return null;
            }

            if (!Directory.Exists(pdPath))
            {
                Debug.Log("creating directory: " + pdPath);
                Directory.CreateDirectory(pdPath);
            }

            // A folder that exists or was just created can still refuse writes, so every path is
            // probed before it is returned. Null tells the caller to try its next candidate.
            if (!IsDirectoryWritable(pdPath))
            {
                Debug.LogWarning("persistent data path not writable: " + pdPath);
                return null;
            }

            return pdPath;
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
            return null;
        }
    }

    public static string persistentDataPathInternal
    {
        get
        {
            // Probes three places in order: the platform persistentDataPath, then two app-files
            // folders under the app identifier. The first fallback runs only when the platform
            // path is unwritable, and the second only when the first fallback returned null.
            if (string.IsNullOrEmpty(m_internalPersistentDataPath))
            {
                m_internalPersistentDataPath = Application.persistentDataPath;
                if (!IsDirectoryWritable(m_internalPersistentDataPath))
                {
                    // try to workaround folder not being writable
                    m_internalPersistentDataPath = GetPersistentDataPath("storage", "emulated", "0", "Android", "data", Application.identifier, "files");
                }

                if (string.IsNullOrEmpty(m_internalPersistentDataPath))
                {
                    // try to workaround folder not being writable
                    m_internalPersistentDataPath = GetPersistentDataPath("data", "data", Application.identifier, "files");
                }
            }
            return m_internalPersistentDataPath;
        }
    }

    public static string appendPersistentPath(string _fileName, string _fileType)
    {
        // Builds "<folder>/<name>.<ext>" with a forward slash; for example ("save", "dat") under
        // "/data/data/id/files" gives "/data/data/id/files/save.dat".
        return string.Format("{0}/{1}.{2}", persistentDataPathInternal, _fileName, _fileType);
    }

    #region SaveFunctions_Bytes

    public static void SaveToFile(string filename, byte[] data)
    {
        if (string.IsNullOrEmpty(filename))
            throw new System.ArgumentNullException("filename");

        // Overwrites any existing file, and I/O exceptions reach the caller. The byte and string
        // overloads use different extensions, so the same name stores two separate files.
        File.WriteAllBytes(appendPersistentPath(filename, "dat"), data);
    }


    /// <returns>true if io was successful</returns>
    public static bool ReadFromFile(string filename, out byte[] data)
    {
        data = null;

        // Only a null or empty name returns false. A missing file still returns true with data
        // left null, so callers must check data as well as the result.
        if (string.IsNullOrEmpty(filename))
            return false;

        string _str = appendPersistentPath(filename, "dat");
        if (File.Exists(_str))
        {
            data = File.ReadAllBytes(_str);
        }

        return true;
    }

    #endregion

    #region SaveFunctions_String

    public static void SaveToFile(string filename, string data)
    {

        if (string.IsNullOrEmpty(filename))
            throw new System.ArgumentNullException("filename");

        File.WriteAllText(appendPersistentPath(filename, "txt"), data);
    }

    /// <returns>true if io was successful</returns>
    public static bool ReadFromFile(string filename, out string data)
    {
        data = string.Empty;

        // As in the byte overload, a missing file returns true, here with data left as an empty
        // string.
        if (string.IsNullOrEmpty(filename))
            return false;

        string _str = appendPersistentPath(filename, "txt");
        if (File.Exists(_str))
        {
            data = File.ReadAllText(_str);
        }

        return true;
    }

    #endregion

    #endregion

    public static string getMd5Hash(string input)
    {
        // Use input string to calculate MD5 hash
        using MD5 md5 = new MD5CryptoServiceProvider();
        // The bytes come from Encoding.Default rather than UTF-8, so the same text gives the same
        // hash only where the default encoding is the same.
        byte[] inputBytes = System.Text.Encoding.Default.GetBytes(input);
        byte[] hashBytes = md5.ComputeHash(inputBytes);

        // Convert the byte array to hexadecimal string
        StringBuilder sb = new StringBuilder();
        // Each of the 16 hash bytes becomes two lowercase hex digits, giving 32 characters; for
        // example byte 0x0A is written "0a".
        for (int i = 0; i < hashBytes.Length; i++)
        {
            sb.Append(hashBytes[i].ToString("x2"));
        }
        return sb.ToString();
    }

    #region 64string

    /// <summary>
    /// txt -> 64
    /// </summary>
    public static string make64(string _str)
    {
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(_str));
    }

    /// <summary>
    /// 64 -> origin 
    /// </summary>
    public static string get64(string temp)
    {
        // make64 and get64 round-trip text through UTF-8. Input that is not valid Base64 throws
        // FormatException here.
        byte[] b = System.Convert.FromBase64String(temp);
        return System.Text.Encoding.UTF8.GetString(b);
    }

    #endregion
    public static byte[] GetBytes(string str)
    {
        // Copies the raw UTF-16 code units with no encoding step, two bytes per char in the
        // machine's byte order; for example "AB" gives 4 bytes.
        byte[] bytes = new byte[str.Length * sizeof(char)];
        System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }

    public static string GetString(byte[] bytes)
    {
        try
        {
            // An odd byte count makes the copy longer than the char buffer. For example, 3 bytes
            // give a 1-char (2-byte) array, so BlockCopy throws and the method logs and returns
            // null. A null array also ends in null.
            char[] chars = new char[bytes.Length / sizeof(char)];
            System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
            return new string(chars);
        }
        catch
        {
            Debug.Log("error in GetString");
        }

        return null;
    }    

    public static void QuitApplication()
    {
        // Works only on Android, through the current Unity activity: it moves the task to the
        // background and then finishes the activity, instead of calling Application.Quit.
        using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            var activity = actClass.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call<bool>("moveTaskToBack", true);
            activity.Call("finish");
        }
    }
}
