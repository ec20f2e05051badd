/*
 * Loads the effects scene, or the slot scene for the drop-down, and steps the player loop in 0.02
 * s frames to check what each effect script leaves behind: colours, angles, positions, scales,
 * set-up values, a written screenshot and scene changes. Timings are checked as windows: a value
 * is read before and after the moment it should change, never at that moment.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTests
{
    [Fact]
    public void Blinker_Rainbow2EveryDelay_ChangeColorEveryStep_RainbowByChannel()
    {
        Game.Load("effects");
        var image = Game.Get<Image>("targetImage");
        var active = Game.Get<Image>("activeTargetImage");
        Color first = image.color, activeFirst = active.color;
        Assert.NotEqual(Color.white, first);

        // At 0.04 s only the image that changes every step has moved on; by 0.34 s the delayed one
        // has changed too, so its delay lies between those two times.
        Game.Wait(0.04f);
        Assert.Equal(first, image.color);
        Assert.NotEqual(activeFirst, active.color);
        Game.Wait(0.3f);
        Assert.NotEqual(first, image.color);

        // Fades g and b down from 1 over about 30 s, then raises g.
        Game.Click("Rainbow_btn");
        // Red is kept here to compare at the end, as the rainbow only moves green and blue.
        float r = image.color.r;
        Assert.Equal((1f, 1f, 1f), (image.color.g, image.color.b, image.color.a));
        Game.Wait(31f);
        float g = image.color.g;
        Game.Wait(3f);
        Assert.True(image.color.g > g + 0.05f);
        Assert.True(image.color.r == r && image.color.b < 0.02f && image.color.a == 1f);
    }

    [Fact]
    public void RotationAnimationAndRotater_TurnTheirObjects()
    {
        Game.Load("effects");
        var turned = Game.Find("rotationObject").transform;
        Game.Wait(0.2f);
        float angle = turned.rotation.eulerAngles.z;
        Assert.True(angle > 0);

        Game.Get<RotationAnimation>("RotationAnimation").rotateOnActive = false;
        Game.Wait(0.2f);
        // With rotateOnActive off the angle stays the same, and the button starts the turning
        // again.
        Assert.Equal(angle, turned.rotation.eulerAngles.z);
        Game.Click("ShowRotationEffect_btn");
        Game.Wait(0.2f);
        Assert.True(turned.rotation.eulerAngles.z > angle);

        // 90 degrees a second for 31 frames of 0.02 s.
        Assert.Equal(55.8f, Game.Find("Rotater").transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void UpAnimating_FadesInRisesAndSnapsBack()
    {
        Game.Load("effects");
        var image = Game.Get<Image>("anim_image");
        Game.Click("Animate_Up_btn");
        Assert.True(image.enabled);
        // Right after the click the image is enabled but fully transparent; the fade comes first,
        // as y is still 0 at 0.3 s while alpha is already past half.
        Assert.Equal(0f, image.color.a);

        Game.Wait(0.3f);
        Assert.InRange(image.color.a, 0.5f, 0.7f);
        Assert.Equal(0f, image.transform.localPosition.y);
        Game.Wait(1.5f);
        Assert.InRange(image.transform.localPosition.y, 20f, 35f);
        Game.Wait(0.5f);
        Assert.Equal((0f, 0f), (image.transform.localPosition.y, image.color.a));

        // Stopped and started again, one run fades in to the visible colour; started again part
        // way up, it begins back at the start.
        var up = Game.Get<Up_Animating>("Up_Animating");
        up.Animate_Up(false);
        up.Animate_Up(true);
        Game.Wait(0.6f);
        Assert.Equal(1f, image.color.a);
        Game.Wait(1.2f);
        up.Animate_Up(true);
        Game.Wait(0.1f);
        Assert.Equal(0f, image.transform.localPosition.y);
    }

    [Fact]
    public void ParallaxMoving_FillsBothPanelsAndLeapfrogs()
    {
        Game.Load("effects");
        var par = Game.Find("parObj").transform;
        var rev = Game.Find("revObj").transform;
        foreach (var panel in new[] { par, rev })
        {
            var copies = Enumerable.Range(0, panel.childCount).Select(panel.GetChild).ToList();
            // Each panel holds 20 active Star copies from the load on.
            Assert.Equal(20, copies.Count);
            Assert.All(copies, c => Assert.True(c.name.StartsWith("Star") && c.gameObject.activeInHierarchy));
        }

        Game.Wait(5.9f);
        // Between 5.9 s and 6.1 s the panels swap sides: par jumps from below -500 to above 500
        // while rev crosses below 0.
        Assert.True(par.position.y < -500 && rev.position.y > 0);
        Game.Wait(0.2f);
        Assert.True(par.position.y > 500 && rev.position.y < 0);
    }

    [Fact]
    public void DropDown_OpensAndClosesTheAutospinContainer()
    {
        Game.Load("slot");
        Game.Click("Play_btn");
        var container = Game.Find("Container").transform;
        Game.Wait(1f);
        // The container starts closed, with y scale near 0; one click opens it part way in 0.1 s
        // and fully by 0.6 s, and a second click closes it within 0.6 s.
        Assert.True(container.localScale.y < 0.01f);

        Game.Click("DropDown");
        Game.Wait(0.1f);
        Assert.InRange(container.localScale.y, 0.5f, 0.9f);
        Game.Wait(0.5f);
        Assert.True(container.localScale.y > 0.99f);
        Game.Click("DropDown");
        Game.Wait(0.6f);
        Assert.True(container.localScale.y < 0.01f);
    }

    [Fact]
    public void DynamicGridAndSampleControl_SetUpAtStart()
    {
        Game.Load("effects");
        // The stub GridLayoutGroup starts at 100 by 100, so 200 by 200 shows the cell size was set
        // at start.
        Assert.Equal(new Vector2(200, 200), Game.Get<GridLayoutGroup>("DynamicGrid").cellSize);
        Assert.True(Game.Get<Animator>("gameOverMenuAnimator").GetBool("Show"));
        Assert.Contains("Game Over Menu Show", Game.Log.ToString());
    }

    [Fact]
    public void SShot_WritesAScreenshotOnMouseDown()
    {
        Game.Load("effects");
        File.Delete("Screenshot.png");
        Game.Wait(0.1f);
        // No file appears without a mouse press; after the mouse command, one frame is enough to
        // write it.
        Assert.False(File.Exists("Screenshot.png"));

        Game.Command("mouse");
        Game.Wait(0.02f);
        byte[] png = File.ReadAllBytes("Screenshot.png");
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 6, 64, 0, 0, 4, 176 }, png.Take(4).Concat(png.Skip(16).Take(8)));
        Assert.Contains("Screen shot!", Game.Log.ToString());
    }

    [Fact]
    public void ChangeScene_LoadsByNameAndIndex_AndQuits()
    {
        Game.Load("effects");
        Game.Click("LoadSlot_btn");
        Assert.Equal("slot", PlayerLoop.ActiveScene);
        Assert.NotNull(Game.Get<GameManager>("Game Manager"));

        Game.Load("effects");
        // Loading by index 0 also reaches slot, so that scene is index 0 here.
        Game.Click("LoadScene0_btn");
        Assert.Equal("slot", PlayerLoop.ActiveScene);

        Game.Load("effects");
        Game.Click("Quit_btn");
        Assert.True(PlayerLoop.QuitRequested);
    }
}
