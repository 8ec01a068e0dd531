/*
 * Keeps navigation history for the story SNS as a stack of StorySnsSceneDto entries whose last
 * element is the current one. AddSceneHistory pushes, RemoveSceneHistory pops, CurrentSceneDto
 * reads or replaces the top entry, InitSceneHistory trims back to the first entry and
 * ClearSceneHistory empties the stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
/// <summary>
/// ストーリーSNSの情報を保持するセッションクラス
/// </summary>
public class StorySnsSession {
    /// <summary>
    /// 初期化フラグ
    /// </summary>
    public bool IsInit {
        get;
        set;
    }
    /// <summary>
    /// 検索画面用フラグ
    /// </summary>
    public bool IsSearch {
        get;
        set;
    }
    /// <summary>
    /// 遷移先の情報
    /// </summary>
    private IList<StorySnsSceneDto> HistorySceneDtoList = new List<StorySnsSceneDto>();

    /// <summary>
    /// 現在の遷移情報
    /// </summary>
    public StorySnsSceneDto CurrentSceneDto {
        get {
            if(CurrentDtoIndex == null) {
                return null;
            }

            return HistorySceneDtoList[CurrentDtoIndex.Value];
        }

        set {
            if(CurrentDtoIndex == null) {
                // On an empty history the assigned value is dropped, not added.
                return;
            }

            HistorySceneDtoList[CurrentDtoIndex.Value] = value;
        }
    }

    /// <summary>
    /// 呼び出し元のストーリーSNSシーン
    /// </summary>
    public IVFScene BackScene {
        get;
        set;
    }

    /// <summary>
    /// 現在の遷移情報のindex番号
    /// </summary>
    private int? CurrentDtoIndex {
        get {
            if(HistorySceneDtoList.Count == 0) {
                return null;
            }

            // The current entry is the last one, so three entries give index 2.
            return HistorySceneDtoList.Count - 1;
        }
    }

    /// <summary>
    /// 遷移情報を追加する
    /// </summary>
    /// <param name="dto">遷移情報</param>
    public void AddSceneHistory(StorySnsSceneDto dto) {
        if(dto == null) {
            return;
        }

        HistorySceneDtoList.Add(dto);
    }

    /// <summary>
    /// 現在の遷移情報を削除する
    /// </summary>
    public void RemoveSceneHistory() {
        if(CurrentDtoIndex != null) {
            HistorySceneDtoList.RemoveAt(CurrentDtoIndex.Value);
        }
    }

    /// <summary>
    /// 遷移情報を初期化する（最初の画面のみにする）
    /// </summary>
    public void InitSceneHistory() {
        // This guard is needed because an empty list makes CurrentDtoIndex null, and the loop
        // would then call RemoveAt(1) on an empty list.
        if(HistorySceneDtoList.Count <= 1) {
            return;
        }

        while (CurrentDtoIndex != 0) {
            // Index 0 is kept, so four entries take three removals.
            HistorySceneDtoList.RemoveAt(1);
        }
    }

    /// <summary>
    /// 遷移情報を全て削除する
    /// </summary>
    public void ClearSceneHistory() {
        HistorySceneDtoList.Clear();
    }
}
