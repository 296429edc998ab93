/*
 * While scrolling is on, Update first counts down delayLeft, then moves the text left by speed
 * units per second. Once the text passes endX, it jumps back to startX. EndScroll stops the text
 * and resets it to startX.
 */
using UnityEngine;

/// <summary>
/// A scrolling tip line: the text runs from startX to endX and starts over.
/// </summary>
public class ScrollInfo : MonoBehaviour
{
    public RectTransform scrollText;
    public float startX = 400;
    public float endX = -400;
    public float speed = 100;
    public bool scrolling = true;
    public float delayLeft;

    void Update()
    {
        if (!scrolling)
        {
            return;
        }
        if (delayLeft > 0)
        {
            delayLeft -= Time.deltaTime;
            // The frame that finishes the delay does not move the text, so no leftover time
            // carries over.
            return;
        }
        Vector2 position = scrollText.anchoredPosition;
        position.x -= speed * Time.deltaTime;
        // With the defaults, one pass from 400 to -400 at speed 100 takes 8 seconds.
        if (position.x < endX)
        {
            position.x = startX;
        }
        scrollText.anchoredPosition = position;
    }

    public void EndScroll()
    {
        scrolling = false;
        scrollText.anchoredPosition = new Vector2(startX, scrollText.anchoredPosition.y);
    }

    public void BeginScorllWithDelay(float delay)
    {
        delayLeft = delay;
        scrolling = true;
    }
}
