/*
 * One-shot countdown run in FixedUpdate. An optional tick callback gets the elapsed and total time
 * at every fixed step, and a time-up callback fires once the elapsed time reaches the set time.
 */
using UnityEngine;


namespace SyreVik.Util
{
    /// <summary>
    /// 経過時間後に指定関数を実行するタイマー。
    /// 実行中、一定フレームごとに関数を実行せられる。
    /// </summary>
    public class AlarmTimer : MonoBehaviour
    {
        public delegate void TimeUpCallback();
        public delegate void TimeTickCallback(float time, float totalTime);

        private TimeUpCallback mTimeUpCallback;
        private TimeTickCallback mTimeTickCallback;

        private float mElapsedTime;
        private float mAlarmTime;

        public bool IsEnabled
        {
            get;
            private set;
        }

        void Awake()
        {
            IsEnabled = false;
        }

        /// <summary>
        /// Reuses the timer already on the object, so all callers on that object share one timer,
        /// and a new start replaces the callbacks of the last one.
        /// </summary>
        public static AlarmTimer GetTimer( GameObject obj )
        {
            AlarmTimer timer = obj.GetComponent<AlarmTimer>();

            if( timer == null )
            {
                timer = obj.AddComponent<AlarmTimer>();
            }

            return timer;
        }

        public void StartTimer( float time, TimeUpCallback callback )
        {
            StartTimer( time, callback, null );
        }

        /// <summary>
        /// Restarting resets the elapsed time and replaces both callbacks. A time of 0 or less
        /// fires on the first fixed step.
        /// </summary>
        public void StartTimer( float time, TimeUpCallback timeupCB, TimeTickCallback tickCB )
        {
            IsEnabled = true;
            mElapsedTime = 0.0f;
            mAlarmTime = time;
            mTimeTickCallback = tickCB;
            mTimeUpCallback = timeupCB;
        }

        public void StopTimer()
        {
            IsEnabled = false;
        }

        void FixedUpdate()
        {
            if(!IsEnabled)
            { return; }

            // The count goes up in fixed steps. With a step of 0.02 and a time of 0.05, the
            // time-up callback fires on the third step, at 0.06.
            mElapsedTime += Time.fixedDeltaTime;

            if( mTimeTickCallback != null )
            {
                mTimeTickCallback( mElapsedTime, mAlarmTime );
            }

            if( mElapsedTime >= mAlarmTime )
            {
                // The timer stops before the callback runs, so the callback can call StartTimer
                // again without that new start being undone.
                StopTimer();
                if( mTimeUpCallback != null ) {  mTimeUpCallback(); }
            }
        }
    }
}
