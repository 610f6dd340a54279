/*
 * Checks that the background eases toward a target position and scale over several frames, then
 * stops and rests exactly on the target.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void BackgroundEasesOverFramesAndEndsOnItsTarget()
    {
        Play.Start();
        var background = Play.Get<BackGroundMoveCtrl>("BackGround");
        background.transform.localPosition = new Vector3(0, 0, 0);
        background.StartToMove(new Vector2(-40, 10), new Vector2(1.2f, 1.2f), 4, true);
        PlayerLoop.Frame();
        float x = background.transform.localPosition.x;
        // Strictly between start and target after one frame, so no jump and no stall.
        Assert.InRange(x, -39.9f, -0.1f);
        Play.Do("wait 1");
        Assert.False(background.GetMovingState());
        Assert.Equal(new Vector3(-40, 10, 0), background.transform.localPosition);
        Assert.Equal(new Vector3(1.2f, 1.2f, 0), background.transform.localScale);
    }
}
