using UnityEngine;

/// <summary>
/// 制限時間を管理するコントローラ
/// </summary>
public class TimeLimitController : MonoBehaviour
{
    /// <summary>
    /// タイムリミット(秒)
    /// </summary>
    public float TimeLimit { get; set; }

    /// <summary>
    /// アプリを中断状態(バックグラウンド状態)にされたときの時間を記録する
    /// </summary>
    private float PausedTime;

    /// <summary>
    /// タイマーを動作するかどうか
    /// </summary>
    private bool IsTimerOn;

    /// <summary>
    /// タイマーをスタートさせる
    /// </summary>
    public void StartTimer()
    {
        IsTimerOn = true;
    }

    /// <summary>
    /// PausedTime is only read on resume, after a pause has set it.
    /// </summary>
    private void Start()
    {
        PausedTime = 0;
    }

    /// <summary>
    /// 毎フレーム呼び出される処理。TimeLimitに経過時間を加減して残り時間を計算する
    /// </summary>
    private void Update()
    {
        // The countdown runs only after StartTimer.
        if (!IsTimerOn) { return; }

        TimeLimit -= Time.deltaTime;
        // Update clamps at 0, so the limit does not go below zero here.
        if (TimeLimit < 0)
        {
            TimeLimit = 0;
        }
    }

    /// <summary>
    /// アプリが中断されたとき、再開されたときに実行される処理
    /// </summary>
    /// <param name="isPause">アプリの今の状態</param>
    private void OnApplicationPause(bool isPause)
    {
        // Update does not run in the background, so the real time away is subtracted on resume.
        // For example, pausing at 100.0 s and resuming at 130.5 s takes 30.5 s off TimeLimit.
        if (isPause == true)
        {
            //中断された時の時間を記録しておく
            PausedTime = Time.realtimeSinceStartup;
        }
        else
        {
            //復帰

            //中断されていた時の時間 = 復帰した時刻 - 中断し始めた時刻
            var PausedTimeDelta = Time.realtimeSinceStartup - PausedTime;

            //ゲーム時間を中断していた時の分だけ引く
            if (IsTimerOn)
            {
                TimeLimit = Mathf.Max(0, TimeLimit - PausedTimeDelta);
            }

            //中断された時の時間記録変数を初期化
            PausedTime = 0;
        }
    }
}
