/*
 * Checks that the game reports usage events to a local HTTP server and shows a promotion flag that
 * links to it. Each test starts that server on a free loopback port, with its log kept in a
 * StringWriter, and sets HTTP_ADDR to its address; Dispose clears the variable and stops the
 * server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// With the game server's stand-in on a free loopback port and HTTP_ADDR pointing at it.
/// </summary>
public class GameCenterTests : IDisposable
{
	private StringWriter log = new StringWriter();
	private HttpListener server;
	private string address;

	public GameCenterTests()
	{
		// Binding port 0 makes the OS pick a free port; the probe is stopped so the server can
		// take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		server = GameCenter.start(address, TextWriter.Synchronized(log));
		Environment.SetEnvironmentVariable("HTTP_ADDR", address);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("HTTP_ADDR", null);
		server.Stop();
	}

	[Fact]
	public void launchPausingAndResumingPostUsageStats()
	{
		Play.launch();
		Play.run("background", "foreground");
		// Three log lines are expected in order: open at launch, deactive for background, then
		// active for foreground.
		Assert.Matches("stats: di=\\S+ dm=.+ dn=.+ dt=Desktop p=apple g=com.example.pixelplant a=open t=\\d{4}-\\d\\d-\\d\\d_.+\n.+ a=deactive .+\n.+ a=active ", log.ToString());
	}

	[Fact]
	public void theFlagShowsWithTheMenuAndOpensItsLink()
	{
		Play.launch();
		Assert.Contains("CrossPromotionFlag [CrossPromotionFlagShow]", Play.run("wait 0.1"));
		// The Icon's texture is a decoded PNG, 16 pixels wide here.
		Assert.Equal(16, GameObject.Find("Icon").GetComponent<Renderer>().material.mainTexture.width);
		Assert.Contains("url: " + address + "tools/promotion", Play.run("click CrossPromotionFlag"));
		// Once PlayAgain hides the flag, clicking it opens no URL.
		Assert.Contains("CrossPromotionFlag [CrossPromotionFlagHide]", Play.run("click PlayAgain"));
		Assert.DoesNotContain("url:", Play.run("click CrossPromotionFlag"));
	}
}
