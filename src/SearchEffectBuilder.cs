/*
 * Plays a sequence of search effects one after another under a full-screen mask, then calls
 * Callback. With a positive EffectSetId and a database, Create loads the effect rows through
 * SearchEffectListDao. CreateEffectList then builds one effect object per row and starts a DAO to
 * fill each one, and CountUp counts finished rows until all are done. After that, a mask panel is
 * built and CreateEffect walks SearchEffectList by Index, passing itself as each effect's
 * completion callback. Callback fires after the last effect when IsWaitNotice is true, and
 * otherwise when the mask panel is destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 探索演出Builder
/// </summary>
public class SearchEffectBuilder
{
    /// <summary>
    /// 探索演出リスト
    /// </summary>
    public IList<ISearchEffect> SearchEffectList { get; set; }

    /// <summary>
    /// 演出セットID
    /// </summary>
    /// <remarks>演出セットIDが0以下の場合はリストの作成は行わない</remarks>
    public int EffectSetId { get; set; }

    /// <summary>
    /// データベース
    /// </summary>
    public IVFResource Sqlite { get; set; }

    /// <summary>
    /// 探索演出作成後のコールバック
    /// </summary>
    public Action Callback { get; set; }

    /// <summary>
    /// お知らせ演出を演出後に通知
    /// </summary>
    public bool IsWaitNotice { get; set; }

    /// <summary>
    /// 呼び出し元のScene名
    /// </summary>
    public Scene.Name? CallerScene { get; set; }

    /// <summary>
    /// DBから取得した探索演出Dtoリスト
    /// </summary>
    private IList<SearchEffectDto> DtoList { get; set; }

    /// <summary>
    /// 探索演出の作成数
    /// </summary>
    private int CreateCount { get; set; }

    /// <summary>
    /// 現在の演出位置
    /// </summary>
    private int Index;

    /// <summary>
    /// マスクのデータが破棄OKかどうか
    /// </summary>
    private bool IsMaskDestroy;

    /// <summary>
    /// Depth群
    /// </summary>
    private enum Depth
    {
        /// <summary>マスク</summary>
        Mask = 0
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public SearchEffectBuilder()
    {
    }

    /// <summary>
    /// 探索演出リストを作成する。
    /// </summary>
    public void Create()
    {
        // Loading from the database takes priority; it replaces any list already assigned to
        // SearchEffectList.
        if (this.EffectSetId > 0 && this.Sqlite != null)
        {
            this.SearchEffectList = new List<ISearchEffect>();

            var dao = new SearchEffectListDao(this.Sqlite, this.CreateEffectList, this.EffectSetId);
            dao.Execute();
        }
        else if (this.SearchEffectList == null || this.SearchEffectList.Count == 0)
        {
            if (this.Callback != null)
            {
                this.Callback();
            }
        }
        else
        {
            // A list was assigned from outside, so playback starts at once without the database.
            this.CreateMaskPanelBuilder().Create();
            this.CreateEffect();
        }
    }

    /// <summary>
    /// 演出を作成する
    /// </summary>
    private void CreateEffect()
    {
        // Past the last effect, Callback is called only when IsWaitNotice is set; otherwise the
        // mask panel's AfterDestroy calls it.
        if (this.Index == this.SearchEffectList.Count)
        {
            if (this.IsWaitNotice && this.Callback != null)
            {
                this.Callback();
            }
        }
        else
        {
            // A null entry is skipped by advancing Index and recursing, and the return keeps the
            // mask check and increment below from running twice.
            if (this.SearchEffectList[this.Index] == null)
            {
                this.Index += 1;
                this.CreateEffect();
                return;
            }
            // The effect receives CreateEffect as its callback, which chains the next effect once
            // it calls back.
            this.SearchEffectList[this.Index].Create(this.CreateEffect);
        }

        // This is checked before Index advances, so the current effect counts: the mask may go
        // only if it and every later non-null effect allow it.
        this.IsMaskDestroy = this.JudgeMaskDestroy();

        this.Index += 1;
    }

    /// <summary>
    /// DBから取得した探索演出情報を元にビルダークラスと探索系演出の各Daoを作成する。
    /// </summary>
    /// <param name="dtoList">探索演出Dtoリスト</param>
    private void CreateEffectList(IList<SearchEffectDto> dtoList)
    {
        // Loading failed or returned no rows, so the caller is told and nothing is played.
        if (dtoList == null || dtoList.Count == 0)
        {
            Debug.Log("演出情報取得失敗");
            if (this.Callback != null)
            {
                this.Callback();
            }
            return;
        }

        // Kept so CountUp knows how many rows must finish.
        this.DtoList = dtoList;

        FeelingSearchEffect feelingEffect = null;
        foreach (SearchEffectDto dto in dtoList)
        {
            // A run of consecutive Feeling rows shares one FeelingSearchEffect, and any other type
            // ends the run. For the rows Notice, Feeling, Feeling, Comment, Feeling, three effects
            // are added (Notice, Feeling A, Feeling B), while five CountUp calls are expected.
            if (dto.Type != SearchEffectType.Feeling)
            {
                feelingEffect = null;
            }
            switch (dto.Type)
            {
                case SearchEffectType.Notice:
                    var noticeEffect = new NoticeSearchEffect();
                    this.SearchEffectList.Add(noticeEffect);
                    var noticeDao = new NoticeSearchEffectDao(this.Sqlite, this.CountUp, dto.Id, noticeEffect);
                    noticeDao.Execute();
                    break;
                case SearchEffectType.Feeling:
                    if (feelingEffect == null)
                    {
                        feelingEffect = new FeelingSearchEffect();
                        this.SearchEffectList.Add(feelingEffect);
                    }
                    // Each Feeling row still gets its own DAO, and every one writes into the
                    // shared effect.
                    var feelingDao = new FeelingSearchEffectDao(this.Sqlite, this.CountUp, dto.Id, feelingEffect);
                    feelingDao.Execute();
                    break;
                case SearchEffectType.GetEvidence:
                    var evidenceEffect = new GetEvidenceSearchEffect();
                    if (CallerScene.HasValue)
                    {
                        evidenceEffect.CallerScene = CallerScene;
                    }
                    this.SearchEffectList.Add(evidenceEffect);
                    var evidenceDao = new GetEvidenceSearchEffectDao(this.Sqlite, this.CountUp, dto.Id, evidenceEffect);
                    evidenceDao.Execute();
                    break;
                case SearchEffectType.Comment:
                    // Comment rows and unknown types add no effect but still count, so CreateCount
                    // can reach DtoList.Count.
                    this.CountUp();
                    break;
                default:
                    this.CountUp();
                break;
            }
        }
    }

    /// <summary>
    /// DBから取得した探索演出情報の作成数をカウントアップする。
    /// </summary>
    /// <param name="result">子演出の成否判定による表示可否の結果</param>
    private void CountUp(bool result = false)
    {
        this.CreateCount += 1;

        // The mask and playback start only once every row has reported, whether through a DAO or
        // directly.
        if (this.CreateCount == this.DtoList.Count)
        {
            this.CreateMaskPanelBuilder().Create();
            this.CreateEffect();
        }
    }

    /// <summary>
    /// パネルビルダー作成処理
    /// </summary>
    /// <returns>パネルビルダー</returns>
    private IVFGameObjectBuilder CreateMaskPanelBuilder()
    {
        var panelBuilder = new VFPanelBuilder();

        panelBuilder.NameAndDepth = PanelDepth.EffectMask;
        panelBuilder.Children.Add(this.CreateMaskBuilder());
        // The panel polls IsMaskDestroy, which CreateEffect updates as playback advances.
        panelBuilder.IsDestroy += () => { return this.IsMaskDestroy; };
        panelBuilder.AfterDestroy += () =>
        {
            // Without IsWaitNotice, Callback waits for the mask to be destroyed instead of for the
            // last effect.
            if (!this.IsWaitNotice && this.Callback != null)
            {
                this.Callback();
            }
        };

        return panelBuilder;
    }

    /// <summary>
    /// マスクビルダー作成処理
    /// </summary>
    /// <returns>マスクビルダー</returns>
    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.Mask;
        // The mask has no sprite and is only sized to the full display.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.DisplayHeight;

        return builder;
    }

    /// <summary>
    /// マスクの破棄判定処理
    /// </summary>
    /// <returns>破棄OKかどうか</returns>
    private bool JudgeMaskDestroy()
    {
        // Scans from the current Index to the end; with Index at or past Count the loop is empty
        // and the result is true.
        for (int count = this.SearchEffectList.Count, index = this.Index; index < count; index++)
        {
            if (this.SearchEffectList[index] != null && !this.SearchEffectList[index].IsMaskDestroy)
            {
                return false;
            }
        }
        return true;
    }
}
