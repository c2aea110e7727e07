/*
 * Steps an Image through a list of sprites at a fixed interval after show(true), then waits an
 * extra loopDelay after each full pass. show(false) resets it to the first sprite and stops the
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class imageAnimation : MonoBehaviour
{
    public List<Sprite> imageList;
    public float interval = 0.1f;
    public float loopDelay;

    private Image target;
    private bool doAnimation;
    private float animationTimer;
    private int nowindex;

    // Use this for initialization
    void Start()
    {
        
    }

    public void SetDefault()
    {
        doAnimation = false;
        nowindex = 0;
        // target is looked up here, and only when the list has sprites; Update draws through it,
        // so show must be called before anything animates.
        if (imageList.Count > 0)
        {
            target = GetComponent<Image>();
            target.sprite = imageList[0];
        }
    }

    public void show( bool flag )
    {
        SetDefault();
        if (flag)
        {
            doAnimation = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (doAnimation)
        {
            animationTimer += Time.deltaTime;
            if ( animationTimer > interval )
            {
                // The timer resets to 0 rather than keeping the overshoot, so each step lasts at
                // least one interval.
                animationTimer = 0;
                nowindex++;
                if (nowindex >= imageList.Count)
                {
                    nowindex = 0;
                    // Subtracting loopDelay makes the timer negative, so the first sprite is held
                    // longer: with an interval of 0.1 and a loopDelay of 0.5, sprite 0 stays up
                    // for about 0.6 s.
                    animationTimer -= loopDelay;
                }
            }
            target.sprite = imageList[nowindex];
        }
    }
}
