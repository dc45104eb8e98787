/*
 * Drives the title menu through Play's shell commands and checks what the menu leaves in the
 * scene: the chosen name and class codes held by MenuData, the stats shown while hovering a
 * subclass, Space swapping the title and class panels, the logged server connection, and the Play
 * button joining a room. Every test starts from Menu(), which resets the captured log and restarts
 * the shell.
 */
using System.Linq;
using Photon.Pun;
using TMPro;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void TheNameAndClassChoiceSurviveTheGamesLoad()
    {
        Menu();
        // The short wait lets the frames after the clicks run before MenuData is read.
        Do("type Zed", "button MenuData main_player_set 2", "button MenuData sub_player_set 3", "wait 0.04");
        MenuData data = Get<MenuData>("MenuData");
        // The combined code is the main class times 100 plus the sub class, so main 2 with sub 3
        // gives 203.
        Assert.Equal(("Zed", 2, 3, 203), (data.playerName, data.main_player_class, data.sub_player_class, data.total_player_class));
        Do("button PlayButton Play", "wait 0.1");
        Assert.NotNull(GameObject.Find("NetworkManager"));
        // The same instance is found after the game loads, so MenuData carries the choice across
        // the scene change.
        Assert.Same(data, Get<MenuData>("MenuData"));
        Assert.Equal("Zed", data.playerName);
    }

    [Fact]
    public void HoveringASubclassShowsItsStatsAndLeavingHidesThem()
    {
        Menu();
        Do("button MenuData main_player_set 3");
        // MouseAt turns this world point into a screen pixel, placing the pointer where the test
        // expects a subclass entry.
        MouseAt(2f, -2f);
        Do("wait 0.04");
        string[] texts = { "HealthText", "DamageText", "AttackSpeedText", "SpeedText", "AbilityText", "AbilityTypeText" };
        // These are the expected texts for main class 3, in the order of the names array.
        Assert.Equal(new[] { "6", "7", "5", "4", "Explosion", "Ability:" }, texts.Select(t => Get<TMP_Text>(t).text));
        Assert.NotNull(GameObject.Find("Stats"));
        // Moving to (2, 2) leaves the entry, and that should remove the Stats object.
        MouseAt(2f, 2f);
        Do("wait 0.04");
        Assert.Null(GameObject.Find("Stats"));
    }

    [Fact]
    public void SpaceSwapsThePanels()
    {
        Menu();
        Assert.Null(GameObject.Find("ClassPanel"));
        Do("press Space");
        Assert.NotNull(GameObject.Find("ClassPanel"));
        Assert.Null(GameObject.Find("TitlePanel"));
    }

    [Fact]
    public void TheMenuConnectsToTheServer()
    {
        Menu();
        Do("wait 0.04");
        // The message is written to Console, which Menu redirected into Log.
        Assert.Contains("We are now connected to the localhost server!", Log.ToString());
    }

    [Fact]
    public void PlayJoinsARoomAndLoadsTheGame()
    {
        Menu();
        Do("wait 0.1");
        // The menu is connected but not yet in a room; only the Play button joins one.
        Assert.False(PhotonNetwork.InRoom);
        Do("button PlayButton Play", "wait 0.1");
        Assert.True(PhotonNetwork.InRoom);
        Assert.NotNull(GameObject.Find("NetworkManager"));
        Assert.NotNull(Player);
    }
}
