using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public static class MovieUtil {
    public static Action MovieCallback { get; set; }
    private static readonly float WaitingTime = 1.5f;
    /// <summary>
    /// 動画を再生します
    /// </summary>
    public static void StartMovie(string movieFileName, Action callback) {
        MovieCallback = callback;
#if UNITY_EDITOR
        VFSceneManager.SceneController.StartCoroutine(MovieUtil.FakeStartMovie(movieFileName));
#else
        VFSceneManager.SceneController.StartCoroutine(MovieUtil.StartMovie(movieFileName));
#endif
    }

    /// <summary>
    /// とりあえず音声も聞きたいという時用の動画再生
    /// </summary>
    private static IEnumerator FakeStartMovie(string movieFileName) {
        //ヘッダフッダを変換
        GameObject header = GameObject.Find("Header");
        GameObject footer = GameObject.Find("Footer");
        if (header != null && footer != null) {
            HeaderBuildHelper.Hide();
            FooterBuildHelper.Hide();
        }
        yield return new WaitForSeconds(WaitingTime);//シーンを変える前にヘッダをスクロールアウトさせながら動画をスクロールしていたいため

        //動画準備
        if (header != null && footer != null) {
            HeaderBuildHelper.Show();
            FooterBuildHelper.Show();
        }
        VFSceneManager.SceneController.StartCoroutine(WaitSlideIn());
    }

    /// <summary>
    /// 動画を再生する処理を呼び出します
    /// </summary>
    private static IEnumerator StartMovie(string movieFileName) {
        //ヘッダフッダを変換
        GameObject header = GameObject.Find("Header");
        GameObject footer = GameObject.Find("Footer");
        if (header != null && footer != null) {
            HeaderBuildHelper.Hide();
            FooterBuildHelper.Hide();
        }
        yield return new WaitForSeconds(WaitingTime);//シーンを変える前にヘッダをスクロールアウトさせながら動画をスクロールしていたいため
        MovieHelper.CreateMovieForDownload(movieFileName, false, (movieResult) => {
            //動画準備
            if (header != null && footer != null) {
                HeaderBuildHelper.Show();
                FooterBuildHelper.Show();
            }
            VFSceneManager.SceneController.StartCoroutine(WaitSlideIn());

        });
    }

    private static IEnumerator WaitSlideIn() {
        yield return new WaitForSeconds(WaitingTime);
        MovieCallback.Invoke();
        //マスクのIndexを初期化（お詫びなどで見ると大胆に蹴る）
        StoryScene.IsMaskCreated = false;
        //次頁へ進む
        StoryManager.CheckAndContinueForward();
    }

}
