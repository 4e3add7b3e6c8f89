/*
 * Shows a frames-per-second counter in a child "text" label. UpdateTick counts frames and, about
 * once per second of wall-clock time, turns the count into a rate kept in the static mLastFps.
 * Start sets isShow to false and disables the label, and Update skips everything while isShow is
 * false.
 */
using System;
using UnityEngine;

public class GameFPS : MonoBehaviour
{
    private static long mLastFps = 0;

    private UILabel fps;
    private bool isShow;

    private long mFrameCount = 0;
    private long mLastFrameTime = 0;

    private void Start()
    {
        isShow = false;
        fps = transform.Find("text").GetComponent<UILabel>();
        fps.enabled = isShow;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isShow)
        {
            return;
        }
        UpdateTick();
        fps.text = "fps:" + mLastFps;
    }

    private void UpdateTick()
    {
        mFrameCount++;
        long CurrentTime = TickToMilliSec(DateTime.Now.Ticks);

        if (mLastFrameTime == 0)
            mLastFrameTime = TickToMilliSec(DateTime.Now.Ticks);
        if (CurrentTime - mLastFrameTime >= 1000)
        {
            // Example: 55 frames over 1100 ms give 55 / 1.1 = 50.
            long fps = (long)(((float)mFrameCount) / ((CurrentTime - mLastFrameTime) / 1000.0f));
            mLastFps = fps;
            mFrameCount = 0;
            mLastFrameTime = CurrentTime;
        }
    }

    public static long TickToMilliSec(long tick)
    {
        // DateTime ticks are 100 ns long, so 10,000 ticks make one millisecond.
        return tick / 10000;
    }
}
