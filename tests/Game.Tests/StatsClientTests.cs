/*
 * Checks that loadPlayerStats forwards to the Java bridge exactly once, on the client itself, with
 * that name, JNI signature and unchanged arguments.
 */
using System;
using Com.Google.Android.Gms.Games.Stats;
using Google.Developers;
using UnityEngine;
using Xunit;

public class StatsClientTests
{
    [Fact]
    public void LoadPlayerStatsAsksTheBridgeWithItsSignature()
    {
        StandIn.Reset();
        JavaObjWrapper.CallLog.Clear();
        var client = new StatsClient(IntPtr.Zero);

        client.loadPlayerStats(null, true);

        var call = Assert.Single(JavaObjWrapper.CallLog);
        Assert.Same(client, call.target);
        Assert.Equal("loadPlayerStats", call.name);
        // This JNI signature takes a GoogleApiClient and a boolean and returns a PendingResult.
        Assert.Equal("(Lcom/google/android/gms/common/api/GoogleApiClient;Z)Lcom/google/android/gms/common/api/PendingResult;", call.signature);
        Assert.Equal(new object[] { null, true }, call.args);
    }
}
