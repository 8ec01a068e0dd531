/*****************************************
 * @file            TwitterHelper.cs
 * @brief           TwitterHelperのクラスファイル
 *****************************************/
using System;

using UnityEngine;


/// <summary>
/// Twitterビルドヘルパークラス
/// </summary>
public static class TwitterBuildHelper {

	/// <summary>
	/// Twitterフォロー機能を開始する
	/// </summary>
	/// <param name="followId">Twitterに登録するフォローID</param>
	/// <param name="callback">処理後に行うコールバック処理</param>
    public static void StartFollow(string followId, Action<int> callback)
    {
        //TwitterBuilderのインスタンス化
        TwitterBuilder builder = new TwitterBuilder();
        // The follow view is drawn at movie panel depth. The callback receives the builder's
        // integer result once it finishes.
        builder.NameAndDepth = PanelDepth.Movie;
        builder.FollowID = followId;
        builder.Callback = callback;

        // 生成開始
        builder.Create(null);
    }
}
