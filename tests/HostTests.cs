using UnityEngine;
using Xunit;

public class HostTests
{
	[Fact]
	public void theGameGoesFromTheSplashThroughTheLoaderToTheMenuButtons()
	{
		Play.start("splash");
		Play.run("wait 0.9");
		Assert.Equal("splash", Application.loadedLevelName);
		Play.run("wait 0.2");
		Assert.Equal("loader", Application.loadedLevelName);
		Play.run("wait 3");
		Assert.Contains("on screen: TapMode, RunMode", Play.run("wait 1.5", "show"));
	}
}
