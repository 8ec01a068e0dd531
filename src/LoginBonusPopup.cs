/*
 * Holds the login bonus values set by the caller. On Create, it passes all seven of them, together
 * with the after-close action, to the Create method of a new LoginBonusStampBoardBuildHelper.
 */
using UnityEngine;
using LANNEZO.Core;
using System;
using System.Collections.Generic;

/// <summary>
/// ログインボーナスポップアップクラス
/// </summary>
public class LoginBonusPopup : IMyPagePopup
{
    /// <summary>
    /// ローカル保持用獲得アイテム画像ファイル名
    /// </summary>
    public string GotItemObjectFileName { get; set; }
    /// <summary>
    /// ローカル保持用獲得アイテム背景ファイル名
    /// </summary>
    public string GotBonusBackgroundFileName { get; set; }
    /// <summary>
    /// ローカル保持用ゲーム開始スタンプ数
    /// </summary>
    public int StampCount { get; set; }
    /// <summary>
    /// ローカル保持用スタンプボード画像ファイル名
    /// </summary>
    public string StampboardFileName { get; set; }
    /// <summary>
    /// ローカル保持用スタンプ配置座標リスト
    /// </summary>
    public List<VFPosition> StampPositionList;
    /// <summary>
    /// ローカル保持用スタンプ
    /// </summary>
    public List<DlTexture> StampBoardStampList;
    /// <summary>
    /// ローカル保持用ログインボーナスコメント文言
    /// </summary>
    public string CommentSubject { get; set; }

    /// <summary>
    /// ポップアップ生成処理
    /// </summary>
    /// <param name="afterCloseLoginStamp">ログインスタンプポップアップを閉じた後の処理</param>
    public void Create(Action afterCloseLoginStamp)
    {
        // A new helper is made on each call and nothing from it is kept, so repeated calls share
        // no state here.
        var builder = new LoginBonusStampBoardBuildHelper();
        builder.Create(this.GotItemObjectFileName,
                       this.GotBonusBackgroundFileName,
                       this.StampCount,
                       this.StampboardFileName,
                       this.StampPositionList,
                       this.StampBoardStampList,
                       this.CommentSubject,
                       afterCloseLoginStamp);
    }
}
