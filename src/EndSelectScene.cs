/*
 * Builds the ending-selection screen from an EndSelectDto loaded by EndSelectDao. A background
 * panel holds a top image and an explanation image, and a control panel holds one row per EndList
 * entry. Each row has a button, an explanation image and, for cleared entries, a clear badge. A
 * released entry's button shows a popup naming the ending and starts its story from the popup
 * callback; an unreleased entry's button is disabled. Images taken from the DTO fall back to null
 * when the DTO is absent.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class EndSelectScene : AbstractVFScene
{
    /// <summary>
    /// Written only by the DAO callback; the builders below read it and treat null as no data.
    /// </summary>
    private EndSelectDto Dto;

    protected override IVFDao Dao
    {
        get
        {
            // Each read of this property makes a new DAO, and each one stores its result into Dto.
            return new EndSelectDao(
                dto =>
                {
                    Dto = dto;
                }
            );
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var builder = new List<IVFPanelBuilder>();

            builder.Add(CreateBackgroundPanelBuilder());
            builder.Add(CreateObjectPanelBuilder());

            return builder;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background
        };

        builder.Children.Add(CreateBackgroundBuilder());
        builder.Children.Add(CreateExplainImageBuilder());

        return builder;
    }

    private IVFPanelBuilder CreateObjectPanelBuilder()
    {
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Control
        };

        // The null check sits in the loop condition, so a missing DTO gives an empty control panel
        // instead of an exception.
        for (int i = 0; Dto != null && i < Dto.EndList.Count; i++)
        {
            builder.Children.Add(
                CreateParentObjectBuilder(i, Dto.EndList[i])
            );
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = AchievementTexture.Background
        };

        builder.Children.Add(CreateTopImageuilder());

        return builder;
    }

    private IVFGameObjectBuilder CreateTopImageuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.TopImage,
            Texture = Dto != null ? Dto.TopImage : null,
            Position = new VFPosition(0, 358, 0)
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateExplainImageBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Explain,
            Texture = Dto != null ? Dto.ExplainImage : null,
            Position = new VFPosition(2, 226, 0)
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateParentObjectBuilder(int indexNum, EndDto endDto)
    {
        // Rows step down by 132 from y = 120: index 0 sits at 120, index 1 at -12 and index 2 at
        // -144.
        var firstYPos = 120f;
        var height = 132f;

        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Parent,
            Position = new VFPosition(1, firstYPos - (height * indexNum), 0)
        };

        builder.Children.Add(CreateButtonBuilder(endDto));
        builder.Children.Add(CreateEndExplainBuilder(endDto.EndExplainImage));

        if (endDto.IsClear)
        {
            builder.Children.Add(CreateClearBuilder());
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateButtonBuilder(EndDto endDto)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Texture = endDto.ButtonImage,
            SE = ResourceSE.SE_01
        };

        if (endDto.IsRelease)
        {
            builder.OnClick += () =>
            {
                // EndName is formatted into Message.EndSelect.Message.
                var message = new VFMessage(
                    string.Format(Message.EndSelect.Message, endDto.EndName)
                );
                EndSelectPopupBuildHelper.Create(
                    message,
                    () =>
                    {
                        // The story starts only from the callback given to the popup, not from the
                        // click itself.
                        StoryManager.SelectStoryStart(endDto.StoryId);
                    }
                );
            };
        }
        else
        {
            // Unreleased entries get no click handler and an IsEnabled condition that always
            // returns false.
            builder.IsEnabled += () => false;
        }

        // Added to every button, released or not.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    private IVFGameObjectBuilder CreateEndExplainBuilder(IVFTexture endExplainImage)
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.EndExplain,
            Texture = endExplainImage,
            LocalPosition = new VFPosition(-1, -55, 0)
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateClearBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Clear,
            Texture = AchievementTexture.Clear,
            LocalPosition = new VFPosition(146, 24, 0)
        };

        return builder;
    }

    /// <summary>
    /// Declaration order sets the NameAndDepth values, from Background at 0 to Clear at 6.
    /// </summary>
    private enum Depth
    {
        Background,
        TopImage,
        Parent,
        Explain,
        EndExplain,
        Button,
        Clear
    }
}
