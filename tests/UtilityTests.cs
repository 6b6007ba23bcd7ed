/*
 * Checks two helpers: ISec must decrypt what it encrypted and reject truncated or malformed input,
 * and EvmevanUtils must write bytes and text under the persistent data path and read them back.
 * The file test points that path at a fresh temporary folder first.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void ISecDecryptsWhatItEncryptedAndRefusesAWrongCiphertext()
    {
        var sec = new ISec("0123456789abcdef0123456789abcdef");
        string cipher = sec.EncryptS("coins=500");
        // The same text encrypts differently on each call, so the ciphertext is never compared to
        // a fixed string.
        Assert.NotEqual(cipher, sec.EncryptS("coins=500"));
        Assert.True(sec.TryDecryptS(cipher, out string text));
        Assert.Equal("coins=500", text);

        byte[] bytes = Convert.FromBase64String(cipher);
        // Dropping the last decoded byte gives a truncated ciphertext; a failed decrypt must also
        // leave the out text empty.
        Assert.False(sec.TryDecryptS(Convert.ToBase64String(bytes, 0, bytes.Length - 1), out text));
        Assert.Equal("", text);
        Assert.False(sec.TryDecryptS("not a ciphertext", out text));
        Assert.False(sec.TryDecryptS("", out text));
    }

    [Fact]
    public void EvmevanUtilsSavesUnderThePersistentPathAndReadsBack()
    {
        // A unique folder per run keeps files from earlier runs from being read back.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "bod-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Application.persistentDataPath);
        EvmevanUtils.SaveToFile("profile", new byte[] { 1, 2, 3 });
        EvmevanUtils.SaveToFile("profile", "hello");

        Assert.True(EvmevanUtils.ReadFromFile("profile", out byte[] data));
        Assert.Equal(new byte[] { 1, 2, 3 }, data);
        Assert.True(EvmevanUtils.ReadFromFile("profile", out string text));
        Assert.Equal("hello", text);
        Assert.True(File.Exists(Path.Combine(EvmevanUtils.persistentDataPathInternal, "profile.txt")));
        // A missing file still counts as a successful read, with nothing read.
        Assert.True(EvmevanUtils.ReadFromFile("missing", out text));
        Assert.Equal("", text);
        // An empty name fails, unlike a missing file.
        Assert.False(EvmevanUtils.ReadFromFile("", out text));
    }
}
