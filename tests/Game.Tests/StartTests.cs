/*
 * Boots the game for 0.2 seconds and checks that it reaches ServerLogin by way of the loading
 * scene, with a GameState present.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootGoesThroughTheLoadingSceneToServerLogin()
	{
		Load("Boot");
		Engine.Run(0.2f);
		Assert.Equal("ServerLogin", Application.loadedLevelName);
		Assert.Equal("ServerLogin", SwitchScreenScript.Target);
		Assert.Equal(Constants.Android_Scene.LOADING, Constants.Current_Scene);
		Assert.NotNull(Find<GameState>());
	}
}
