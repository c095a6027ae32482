/*
 * Covers three engine-level pieces. UnitySingleton is created or found, then initialised by the
 * player loop, and survives a level load. CustomPlayerPrefs values come back after a save and a
 * reset, from a file kept in a temporary data folder. SampleCrypt's console output and EDCrypt's
 * AES helpers round-trip text. Each test calls PlayerLoop.Reset before it builds its objects, so
 * singletons and prefs from an earlier test do not leak in.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void UnitySingletonIsCreatedOrFoundAndInitialisedByThePlayerLoop()
    {
        PlayerLoop.Reset();
        InfinityManager created = InfinityManager.instance;
        Assert.Equal(0, created.InstanceID);              // Init runs in Start, before the first Update
        PlayerLoop.Frame(1f / 30f);
        Assert.Equal("InfinityManager", created.gameObject.name);
        Assert.NotEqual(0, created.InstanceID);
        Application.LoadLevel("Next");
        PlayerLoop.Frame(1f / 30f);
        Assert.Same(created, InfinityManager.instance);   // kept by DontDestroyOnLoad in Awake
        created.StartTimeWatch();
        // Nine frames of 0.25 s give 2.25 s of play, which is read back as 2, so play time is
        // reported in whole seconds.
        PlayerLoop.Run(9, 0.25f);              // 2.25 s of game time
        Assert.Equal(2, created.GETPlayTime);

        // After a reset, a component added by hand is returned by instance instead of a new
        // "InfinityManager" object being made.
        PlayerLoop.Reset();
        InfinityManager placed = new GameObject("Placed").AddComponent<InfinityManager>();
        Assert.Same(placed, InfinityManager.instance);    // found in the scene and initialised at once
        Assert.Equal("Placed", placed.gameObject.name);
    }

    [Fact]
    public void CustomPlayerPrefsReadBackAfterSaveAndReload()
    {
        string old = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        string dir = Path.Combine(Path.GetTempPath(), "engine-test-" + Guid.NewGuid().ToString("N"));
        // The prefs file is written into a fresh temp folder named through GAME_DATA_PATH. The
        // finally block puts the old value back, and a null value removes the variable.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        try
        {
            PlayerLoop.Reset();
            CustomPlayerPrefs.SetIntData("Gold", 1234);
            CustomPlayerPrefs.SetFloatData("Volume", 0.75f);
            CustomPlayerPrefs.SetStringData("NickName", "Hero");
            CustomPlayerPrefs.SetBool("TutorialDone", true);
            PlayerPrefs.Save();
            // The second reset drops what was held in memory, so the reads below must come back
            // through the saved file.
            PlayerLoop.Reset();
            Assert.Equal(1234, CustomPlayerPrefs.GetIntData("Gold"));
            Assert.Equal(0.75f, CustomPlayerPrefs.GetFloatData("Volume"));
            Assert.Equal("Hero", CustomPlayerPrefs.GetStringData("NickName"));
            Assert.True(CustomPlayerPrefs.GetBoolData("TutorialDone"));
            // Neither the key name nor the string value may appear as plain text in the prefs
            // file.
            string file = File.ReadAllText(Directory.GetFiles(dir, "playerprefs*")[0]);
            Assert.DoesNotContain("NickName", file);
            Assert.DoesNotContain("Hero", file);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", old);
            PlayerLoop.Reset();
        }
    }

    [Fact]
    public void SampleCryptRoundTripsThroughEDCrypt()
    {
        PlayerLoop.Reset();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // SampleCrypt reports through Console during its first frame, so output is captured for
        // that frame only and restored even on failure.
        Console.SetOut(log);
        try
        {
            new GameObject("Crypt", typeof(SampleCrypt));
            PlayerLoop.Frame(1f / 30f);
        }
        finally { Console.SetOut(console); }
        string[] lines = log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // Substring(19) cuts the 19-character prefix "--------------> 1. " (16 characters of arrow
        // and space plus "1. "). TrimEnd removes a carriage return left by CRLF line ends.
        string first = Array.Find(lines, l => l.StartsWith("--------------> 1. ")).Substring(19).TrimEnd('\r');
        string second = Array.Find(lines, l => l.StartsWith("--------------> 2. ")).Substring(19).TrimEnd('\r');
        string third = Array.Find(lines, l => l.StartsWith("--------------> 3. ")).Substring(19).TrimEnd('\r');
        Assert.Equal(first, third);
        Assert.NotEqual(first, second);
        // Both the empty string and mixed non-ASCII text must survive an encrypt–decrypt round
        // trip unchanged.
        foreach (string text in new[] { "", "한글 テスト ✓ é" })
            Assert.Equal(text, EDCrypt.DecryptedAES(EDCrypt.EncryptedAES(text)));
    }
}
