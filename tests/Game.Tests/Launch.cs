using System;
using System.IO;
using Host;
using UnityEngine;

/// <summary>Starts the game through the host, with its files in a folder of the test's own.</summary>
public static class Launch
{
    public static string NewFolder() => Path.Combine(Path.GetTempPath(), "catchball-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>Loads the scene and runs the start-up until the lobby.</summary>
    public static Session ToLobby(string folder = null, int seed = 0)
    {
        Application.DataFolder = folder ?? NewFolder();
        var session = new Session(seed);
        session.Run("wait 6");
        return session;
    }
}
