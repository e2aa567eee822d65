/*
 * Counts a duration down each frame and shows it as hh:mm:ss in a localized label, calling an
 * optional callback once time runs out. StartCountDown arms and activates the timer, and Update
 * then decrements it until zero, after which nothing more changes.
 */
using UnityEngine;

// 倒计时器
public class CountDownTimer : MonoBehaviour {

    public UILabel label;

    FloatCrypto leftTime = new FloatCrypto(0.0f);
    bool hasStart = false;

    public delegate void FinishCallBack();
    FinishCallBack finishCallBack;

    public void StartCountDown(float _leftTime, FinishCallBack _finishCallBack = null)
    {
        // Zero or negative durations are ignored, which leaves any running countdown as it was.
        if (_leftTime > 0.0f)
        {
            hasStart = true;
            finishCallBack = _finishCallBack;
            leftTime.Value = _leftTime;
            this.gameObject.SetActiveRecursively(true);
        }
    }

	void Update () {
        if (hasStart)
        {
            if (leftTime.Value > 0.0f)
            {
                leftTime.Value -= Time.deltaTime;
                // The callback fires before the value is clamped to zero, and the label is still
                // refreshed this frame, so it ends on 00:00:00.
                if (leftTime.Value <= 0.0f)
                {
                    if (finishCallBack != null)
                    {
                        finishCallBack();
                    }
                    leftTime.Value = 0.0f;
                }
                if (label)
                {
                    label.text = string.Format(Localization.instance.Get("dwLotteryNextFreeTime"), FormatFloatToTimeStr());
                }
            }
        }
	}

    string FormatFloatToTimeStr()
    {
        int nSecondsPerMinute = 60; //60秒  
        int nMinutesPerHour = 60; //60分

        int nHours = 0;
        int nMinutes = 0;
        int nSeconds = 0;

        nSeconds = (int)leftTime.Value;  //传入的浮点数据取整
        if (nSeconds >= nSecondsPerMinute)  //如果秒数不小于60，必然数值包括分钟
        {
            nMinutes = nSeconds / nSecondsPerMinute;     //剩下的秒数相当于几分钟，把分钟的整数部分计算出来
            nSeconds = nSeconds % nSecondsPerMinute;       //计算余数部分，为不够一分钟的秒。
        }

        if (nMinutes >= nMinutesPerHour) //如果分钟数不小于60，说明还要向前进位到个小时
        {
            nHours = nMinutes / nMinutesPerHour;   //计算小时数，把整数部分剥离出来
            nMinutes = nMinutes % nMinutesPerHour; //计算余数部分，为不够一小时的分钟。
        }

        // Example: 3725.4 seconds truncates to 3725, which is 62 minutes 5 seconds, then 1 hour 2
        // minutes, so "01:02:05"; hours above 99 print with more digits.
        return nHours.ToString("D2") + ":" + nMinutes.ToString("D2") + ":" + nSeconds.ToString("D2");
    }
}
