/*
 * Drives imageAnimation through whole frames with EngineHost.Run and records which sprite the
 * Image shows after each run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ImageAnimationTests : EngineTest
{
    [Fact]
    public void CyclesSpritesHoldsTheFirstOnRepeatAndStopsOnIt()
    {
        GameObject go = new GameObject("anim");
        Image image = go.AddComponent<Image>();
        imageAnimation anim = go.AddComponent<imageAnimation>();
        anim.imageList = new List<Sprite> { new Sprite("a", 1f, 1f), new Sprite("b", 1f, 1f), new Sprite("c", 1f, 1f) };
        anim.interval = 0.09f;
        anim.loopDelay = 0.5f;
        anim.show(true);
        // A sprite lasts 6 frames; after the wrap at frame 18 the first lasts 36.
        string shown = "";
        // The runs end at frames 5, 6, 12, 18, 53 and 54, giving a, b, c, then a after the wrap, a
        // again inside its 36 frames, then b.
        foreach (int frames in new[] { 5, 1, 6, 6, 35, 1 })
        {
            EngineHost.Run(frames / 60f);
            shown += image.sprite.name;
        }
        Assert.Equal("abcaab", shown);
        // Hiding puts the first sprite back, and further time does not advance it.
        anim.show(false);
        Assert.Equal("a", image.sprite.name);
        EngineHost.Run(0.2f);
        Assert.Equal("a", image.sprite.name);
    }
}
