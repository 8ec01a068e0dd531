using UnityEngine;
using LANNEZO.Core;

public static class StorySnsMoveHelper
{

    /// <summary>
    /// リンクシートに遷移
    /// </summary>
    public static void ToLink (StorySnsSceneDto dto)
    {
        // The scroll offset is stored on the current scene before the new dto is added to the
        // history, so it is recorded on the scene being left.
        SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = StorySnsScrollBuildHelper.OffsetY;
        Debug.Log ("SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY : " + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
        SessionManager.StorySns.AddSceneHistory (dto);
        // The history is updated before BeforeMove and Scene.StorySns.Move run, so the helpers are
        // reset and the move happens with the new history in place.
        BeforeMove();
        Scene.StorySns.Move ();
    }
    
    /// <summary>
    /// リンクシートから戻る
    /// </summary>
    public static void ToBack ()
    {
        SessionManager.StorySns.RemoveSceneHistory ();
        BeforeMove();
        Scene.StorySns.Move ();
    }
    
    /// <summary>
    /// リンクシートから朝のホームへ戻る
    /// </summary>
    public static void ToHome ()
    {
        SessionManager.StorySns.InitSceneHistory ();
        SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = 0;// ホームを再生成する必要がある場合があるのでリスクを潰す
        BeforeMove();
        Scene.StorySns.Move ();
    }

    /// <summary>
    /// Moves to the given scene if there is one, and otherwise to BackScene. If both are null,
    /// nothing happens and the history is kept.
    /// </summary>
    public static void ToOther (IVFScene scene = null)
    {
        if (scene != null) {
	        SessionManager.StorySns.ClearSceneHistory ();
            BeforeMove();
	        scene.Move ();
	        return;
		}

        // This check runs only when no scene was passed, so a single move runs.
        if (SessionManager.StorySns.BackScene != null) {
	        SessionManager.StorySns.ClearSceneHistory ();
            BeforeMove();
	        SessionManager.StorySns.BackScene.Move ();
	    }
    }
    
    /// <summary>
    /// 遷移前の共通処理
    /// </summary>
    static void BeforeMove ()
    {
        // The four build helpers are reset before StorySnsScrollBuildHelper.Start, so scrolling
        // starts only after the other helpers are cleared.
        StorySnsProfileBuildHelper.Reset ();
        StorySnsTimelineLinkBuildHelper.Reset ();
        StorySnsPostBuildHelper.Reset ();
        StorySnsCommentBuildHelper.Reset ();

        StorySnsScrollBuildHelper.Start ();
    }

}
