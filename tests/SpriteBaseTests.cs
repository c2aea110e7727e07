/*
 * Checks spriteBase: copying its settings to another sprite, sizing and pivots from the texture,
 * centre and flips, and anchors. It also covers moves and scales that land at once or after a
 * tween, waves, and fades of the colour alpha or of material values. Finally it checks that Show
 * stops all of these. Near compares x and y to three decimals.
 */
using UnityEngine;
using Xunit;

public class SpriteBaseTests : EngineTest
{
    private static spriteBase NewSprite()
    {
        return new GameObject("sprite").AddComponent<spriteBase>();
    }

    private static void Near(float x, float y, Vector3 v)
    {
        Assert.Equal(x, v.x, 3);
        Assert.Equal(y, v.y, 3);
    }

    [Fact]
    public void SettingDataRestoresTheSpriteElsewhere()
    {
        spriteBase a = NewSprite();
        a.transform.localPosition = new Vector3(10f, 20f, 1f);
        a.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        a.rectTransform.pivot = new Vector2(0.2f, 0.7f);
        a.transform.localScale = new Vector3(2f, 3f, 1f);
        a.color = new Color(1f, 0.5f, 0.25f, 0.75f);
        a.priority = 5;
        a.SetTexture("blank");
        spriteBase b = NewSprite();
        // The copy gets position, rotation, pivot, scale, colour, priority and sprite, and the
        // sprite gives it the size 400 × 800.
        b.setSettingData(a.getSettingData("", ""));
        Near(10f, 20f, b.transform.localPosition);
        Assert.Equal(180f, b.transform.localEulerAngles.y);
        Near(0.2f, 0.7f, b.rectTransform.pivot);
        Near(2f, 3f, b.transform.localScale);
        Assert.Equal(a.color, b.color);
        Assert.Equal(5, b.priority);
        Assert.Equal("blank", b.sprite.name);
        Near(400f, 800f, b.rectTransform.sizeDelta);

        // For these two sprite names, the copy keeps the sprite it already has, blank.
        foreach (string name in new[] { "window_0_x", "win_name_x" })
        {
            a.sprite = new Sprite(name, 10f, 10f);
            b.setSettingData(a.getSettingData("", ""));
            Assert.Equal("blank", b.sprite.name);
        }
    }

    [Fact]
    public void TextureSizesTheRectAndCenterSetsThePivot()
    {
        spriteBase s = NewSprite();
        // The centre is given before the texture and takes effect once the size is known: 200/400
        // = 0.5 across and 1 − 200/800 = 0.75 up.
        s.SetCenter(200f, 200f);
        s.SetTexture("blank");
        Near(400f, 800f, s.rectTransform.sizeDelta);
        Near(0.5f, 0.75f, s.rectTransform.pivot);

        s.SetCenterFix(0.2f, 0.3f);
        // With centre fix (0.2, 0.3), a horizontal flip rotates 180 about y and gives pivot (0.2,
        // 0.7). A vertical flip rotates about x and gives (0.8, 0.3), both flips give (0.8, 0.7),
        // and no flip gives (0.2, 0.3). Setting the centre again while flipped keeps the flipped
        // pivot.
        s.SetHV(true, false);
        Assert.Equal(180f, s.transform.localEulerAngles.y);
        Near(0.2f, 0.7f, s.rectTransform.pivot);
        s.SetCenterFix(0.2f, 0.3f);
        Near(0.2f, 0.7f, s.rectTransform.pivot);
        s.SetHV(false, true);
        Assert.Equal(new Vector3(180f, 0f, 0f), s.transform.localEulerAngles);
        Near(0.8f, 0.3f, s.rectTransform.pivot);
        s.SetHV(true, true);
        Near(0.8f, 0.7f, s.rectTransform.pivot);
        s.SetHV(false, false);
        Near(0.2f, 0.3f, s.rectTransform.pivot);

        // Each anchor puts anchorMin and anchorMax on the named point, such as (0, 0.5) for
        // LeftMiddle.
        s.setAnchor(spriteBase.AnchorType.LeftMiddle);
        Near(0f, 0.5f, s.rectTransform.anchorMin);
        s.setAnchor(spriteBase.AnchorType.RightMiddle);
        Near(1f, 0.5f, s.rectTransform.anchorMax);
        s.setAnchor(spriteBase.AnchorType.Middle);
        Near(0.5f, 0.5f, s.rectTransform.anchorMin);
    }

    [Fact]
    public void MovesAndScalesLandAtOnceOrAfterTheTween()
    {
        spriteBase s = NewSprite();
        s.SetMove(1, 0f, 0f, 0.5f);
        // SetPos lands at once, and the pending move tween does not pull it after a frame: 100 ×
        // 1.5 − 960 = −810 and 540 − 50 × 1.5 = 465, so screen y grows downward.
        s.SetPos(100f, 50f);
        EngineHost.Step();
        Near(-810f, 465f, s.transform.localPosition); // 1.5x, origin moved to the canvas centre
        // Mode 0 with time 0 moves at once: 200 × 1.5 − 960 = −660 and 540 − 150 = 390. Mode 1
        // with time 0.5 changes nothing until frames run.
        s.SetMove(0, 200f, 100f, 0f);
        Near(-660f, 390f, s.transform.localPosition);
        s.SetMove(1, 0f, 0f, 0.5f);
        Near(-660f, 390f, s.transform.localPosition);
        // Adding (10, 20) with time 0 lands on the pending goal (0, 0) plus the offset: −960 + 15
        // = −945 and 540 − 30 = 510.
        s.SetMoveAdd(1, 10f, 20f, 0f);
        Near(-945f, 510f, s.transform.localPosition);
        // The eased add and the eased scale stay put until frames run. They then end on (20, 40),
        // which is (−930, 480), and on scale 4 × 5.
        s.SetMoveAdd(0, 10f, 20f, 0.5f);
        s.SetScale(2f, 3f, 0f);
        Near(2f, 3f, s.transform.localScale);
        s.SetScale(4f, 5f, 0.5f);
        Near(2f, 3f, s.transform.localScale);
        Near(-945f, 510f, s.transform.localPosition);
        EngineHost.Run(0.55f);
        Near(-930f, 480f, s.transform.localPosition);
        Near(4f, 5f, s.transform.localScale);

        // The wave keeps x within 50 to the right of the rest point on every frame, and StopWave
        // puts the sprite back at rest.
        s.SetWave(0, 50, 1f);
        for (int i = 0; i < 15; i++)
        {
            EngineHost.Step();
            Assert.InRange(s.transform.localPosition.x, -930f, -880f);
        }
        s.SetWave(2, 200, -1f);
        EngineHost.Run(0.25f);
        Assert.NotEqual(-930f, s.transform.localPosition.x);
        s.StopWave();
        Near(-930f, 480f, s.transform.localPosition);
    }

    [Fact]
    public void FadesReachTheGoalOverTimeAndShowStopsAll()
    {
        spriteBase s = NewSprite();
        // The third argument is the goal alpha in percent: 80 gives 0.8, with 0.4 halfway. A fade
        // out to 20 from 0.8 passes 0.5 halfway.
        s.FadeIn(0, 0.5f, 80f);
        EngineHost.Run(0.25f);
        Assert.Equal(0.4f, s.color.a, 2);
        Assert.True(s.isAction());
        EngineHost.Run(0.3f);
        Assert.Equal(0.8f, s.color.a);
        Assert.False(s.isAction());
        s.FadeOut(0, 0.5f, 20f);
        EngineHost.Run(0.25f);
        Assert.Equal(0.5f, s.color.a, 2);
        EngineHost.Run(0.3f);
        Assert.Equal(0.2f, s.color.a, 3);
        // A fade time of 0 ends at once with no action left.
        s.FadeOut(0, 0f);
        Assert.False(s.isAction());

        // Mode 43 eases the material values instead of the alpha. Halfway, _Shift is 1.25 and
        // _Interval is 3; at the end they are 0 and 1. A fade out in this mode ends at 1 and 3.
        s.FadeIn(43, 0.5f);
        EngineHost.Run(0.25f);
        Assert.Equal(1.25f, s.material.GetFloat("_Shift"), 3);
        Assert.Equal(3f, s.material.GetFloat("_Interval"), 3);
        EngineHost.Run(0.3f);
        Assert.Equal(0f, s.material.GetFloat("_Shift"));
        Assert.Equal(1f, s.material.GetFloat("_Interval"));
        s.FadeOut(43, 0.5f);
        EngineHost.Run(0.55f);
        Assert.Equal(1f, s.material.GetFloat("_Shift"));
        Assert.Equal(3f, s.material.GetFloat("_Interval"));

        // Each action is started and run one frame, then stopped by Show(false), which sets alpha
        // to 0 and leaves the position where it was.
        foreach (System.Action start in new System.Action[] { () => s.SetWave(0, 0, -1f), () => s.SetMove(1, 0f, 0f, 0.5f), () => s.SetScale(2f, 2f, 0.5f), () => s.FadeIn(0, 0.5f), () => s.FadeIn(43, 0.5f, 0f) })
        {
            start();
            EngineHost.Step();
            Assert.True(s.isAction());
            s.Show(false);
            Assert.False(s.isAction());
            Vector3 at = s.transform.localPosition;
            EngineHost.Step();
            Assert.Equal(0f, s.color.a);
            Near(at.x, at.y, s.transform.localPosition);
        }
        // The scale ease stopped this way ends at its goal, 2 × 2.
        Near(2f, 2f, s.transform.localScale);
        EngineHost.Run(0.3f);
        Assert.True(s.material.GetFloat("_Shift") > 2f);
        // Show(true) brings alpha back to 1.
        s.Show(true);
        Assert.Equal(1f, s.color.a);
    }
}
