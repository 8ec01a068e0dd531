/*
 * Starts a story through the StoryStart endpoint; request and result handling come from
 * AbstractStoryDao.
 */
using System;
using LANNEZO.Core;

/// コミュ/ストーリーを開始させる
public class StoryStartDao : AbstractStoryDao
{
    public StoryStartDao(Action<bool> callback) : base(callback)
    {

    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryStart; }
    }

}
