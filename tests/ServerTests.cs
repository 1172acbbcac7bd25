using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Tests with the stand-in game server started on a free loopback port, and the game pointed at it.</summary>
public abstract class WithServer : IDisposable
{
    protected readonly StubServer server;

    protected WithServer()
    {
        server = new StubServer(0, Path.Combine(AppContext.BaseDirectory, "config.json"));
        server.Start();
        Environment.SetEnvironmentVariable("HONGBAO_SERVER", server.BaseUrl);
    }

    public void Dispose()
    {
        server.Stop();
        Environment.SetEnvironmentVariable("HONGBAO_SERVER", null);
    }
}

/// <summary>The stand-in game server against the game's own requests.</summary>
public class ServerTests : WithServer
{

    static T Send<TReq, T>(TReq request) where TReq : HongbaoRequest where T : HongbaoResponse<TReq>, new()
    {
        T answer = null;
        HongbaoSender.SendToServer<TReq, T>(request, ok => answer = ok, fail => answer = fail);
        return answer;
    }

    [Fact]
    public void ConfigAnswerIsSignedTheWayTheGameChecksIt()
    {
        var request = new TixianConfigRequest();
        var answer = Send<TixianConfigRequest, TixianConfigResponse>(request);
        Assert.Equal(0, answer.error);
        Assert.True(answer.isSignValid(request));
        Assert.NotEmpty(answer.data.withdrawActivity);
        answer.data.timestamp += "1";
        Assert.False(answer.isSignValid(request));
    }
}
