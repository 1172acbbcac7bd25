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

    [Fact]
    public void WithdrawalIsRecordedAndBadRequestsGetErrors()
    {
        var ok = Send<TixianRequest, TixianResponse>(new TixianRequest { amount = "0.5", openid = "o1" });
        Assert.Equal(0, ok.error);
        Assert.Equal("提现成功", ok.msg);
        Assert.Single(ok.withdrawHistory);
        Assert.Equal("0.5", ok.withdrawHistory[0].amount);

        var badAmount = Send<TixianRequest, TixianResponse>(new TixianRequest { amount = "0.7", openid = "o1" });
        Assert.Equal(StubServer.ErrBadAmount, badAmount.error);
        Assert.Contains("0.7", badAmount.msg);

        // A request whose sign does not match its fields: the server refuses it.
        var forged = new ForgedRequest { amount = "0.5" };
        var refused = Send<TixianRequest, TixianResponse>(forged);
        Assert.Equal(StubServer.ErrBadSign, refused.error);
        Assert.Single(server.History(forged.imei));
    }

    class ForgedRequest : TixianRequest
    {
        public override void CalcSign()
        {
            base.CalcSign();
            amount = "20";
        }
    }
}
