using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : HostTest
{
    [Fact]
    public void TokenFreeModeHidesExitAndCountsAndOffersEveryGame()
    {
        Boot();
        Lobby lobby = LobbyIn();

        Assert.False(Master.HasAccessToken());
        Assert.False(lobby.exitButton.activeSelf);
        Assert.False(lobby.chestKeyInfo.activeSelf);
        Assert.True(lobby.bodyAnimator.GetBool("BringIn"));
        Assert.All(lobby.gameSelector.games, g => Assert.True(g.button.activeSelf));
        Assert.Equal("GameStarCatcher", lobby.gameSelector.selectingGame.key);
    }
}
