using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSeconds()
	{
		EngineHost.Load("UISplashScreen");
		Run("wait 1.98");
		Assert.Equal("UISplashScreen", EngineHost.Scene);
		Run("wait 0.04");
		Assert.Equal("UIMainMenu", EngineHost.Scene);
	}
}
