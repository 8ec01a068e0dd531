using LANNEZO.Core;

/// <summary>
/// Scene.
/// </summary>
public class AskUsingTicketScene : AbstractVFScene
{
    /// <summary>
    /// constructor.
    /// </summary>
    public AskUsingTicketScene()
    { }
      
    /// <summary>
    /// Initialization of the scene.
    /// </summary>
    public override void Init()
    {
        // Init only builds the ask-using-ticket popup; this scene keeps no state of its own.
        StoryPopupBuildHelper.CreateAskUsingTicketPopup();
    }
}
