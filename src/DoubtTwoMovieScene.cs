/*
 * Plays a local opening movie and then moves to the DoubtTwoStart scene, with a single background
 * texture panel behind it. Init starts the movie with the VR option off. The scene changes only
 * when the helper invokes its callback, and the callback ignores its dictionary argument. The
 * nested texture class supplies the background by a fixed name.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoMovieScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
    }

    /// <summary>
    /// The file name passed to CreateMovieForLocal.
    /// </summary>
    private const string MovieName = "doubt2_op.mp4";


    private static readonly IVFTexture BackGround = new BackGroundTexture();

    public DoubtTwoMovieScene()
    {
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> builderList = new List<IVFPanelBuilder>();
            builderList.Add(CreateBackgroundPanel());
            return builderList;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Background;
        builder.Children.Add(CreateBackgroundBuilder());
        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = BackGround;
        return builder;
    }

    public override void Init()
    {
        var movieName = MovieName;
        var movieVr = false;
        // The scene changes only when MovieHelper calls this callback; if it is never invoked, the
        // scene stays on the background.
        MovieHelper.CreateMovieForLocal(movieName, movieVr, (dic) =>
            {
                Scene.DoubtTwoStart.Move();
            });
    }

    private class BackGroundTexture : AbstractVFTexture
    {
        protected override string Name
        {
            get
            {
                return "OutsideMask";
            }
        }
    }
}
