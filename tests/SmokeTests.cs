using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void LevelStarts()
	{
		LevelScene level = new LevelScene(withSound: true, withFog: true).Build();
		UnityHost.Run(1f);
		Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		Assert.Equal(GameState.RUNNING, GameManager.gameState);
		Assert.Equal(-1, LoadSc.worldSelected);
	}
}
