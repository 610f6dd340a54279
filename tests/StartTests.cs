/*
 * Checks that a fresh start shows cut 0 with no speaker name, the opening line fully typed, the
 * room background and the calm music looping.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void OpeningShowsCutZeroTypedOutOverRowZero()
    {
        Play.Start();
        Assert.Equal("", Play.Get<UnityEngine.UI.Text>("PanelName").text);
        Assert.Equal("It was a quiet afternoon in the old house.\n", Play.Get<UnityEngine.UI.Text>("PanelDial").text);
        Assert.Equal("bg_room", Play.Get<UnityEngine.UI.Image>("BackGround").sprite.name);
        Assert.Contains("bgm_calm playing loop", Play.Line("SEBGM"));
    }
}
