/*
 * Steps the engine directly to time the title's Space press and scenechange's delayed load, at
 * fifty steps a second.
 */
using UnityEngine;
using Xunit;

public class TitleTests : EngineTest
{
    [Fact]
    public void SpaceBlinksReadyAndLoadsVirusTwoSecondsLater()
    {
        var title = Levels.Title();
        var ready = title.ready.GetComponent<SpriteRenderer>();
        Engine.Step(10);
        Assert.False(title.r.isPlaying);
        // From the press, the sound starts within 6 steps, ready blinks off then on, and virus
        // loads on step 100.
        Input.Press(KeyCode.Space);
        Engine.Step(6);
        Assert.True(title.r.isPlaying);
        Assert.True(ready.enabled);
        Engine.Step();
        Assert.False(ready.enabled);
        Engine.Step(5);
        Assert.True(ready.enabled);
        Engine.Step(87);
        Assert.Null(Scene);
        Engine.Step();
        Assert.Equal("virus", Scene);
    }

    [Fact]
    public void ScenechangeLoadsItsSceneTimeSecondsAfterItsFirstFrame()
    {
        var change = Levels.Make("scene").AddComponent<scenechange>();
        change.sceneName = "success";
        change.time = 1;
        // A time of 1 is 50 steps, so nothing has loaded at 49 and success loads on the 50th.
        Engine.Step(49);
        Assert.Null(Scene);
        Engine.Step();
        Assert.Equal("success", Scene);
    }
}
