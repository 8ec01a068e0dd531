/*
 * End-selection scene. Its DAO delivers an EndSelectDto into Dto, and the panels are built from
 * that data. The background panel holds the background, the top image and the explain image. The
 * control panel holds one row per entry in Dto.EndList. A released entry's button opens a
 * confirmation popup that starts its story. An unreleased entry's button is disabled, and a
 * cleared entry gets a clear badge.
 */
using LANNEZO.Core;
using UnityEngine;
using System.Collections.Generic;

public class DoubtTwoEndSelectScene : AbstractVFScene
{
    private enum Depth
    {
        Background,
        TopImage,
        Parent,
        Explain,
        EndExplain,
        Button,
        Clear,
    }

    protected override IVFDao Dao
    {
        get
        {
            // The callback stores the result in Dto. Every builder below treats a null Dto as no
            // data, giving no rows and null textures.
            return new DoubtTwoEndSelectDao((endSelectDto) =>
            {
                Dto = endSelectDto;
            });
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var result = new List<IVFPanelBuilder>();
            result.Add(CreateBackgroundPanelBuilder());
            result.Add(CreateObjectPanelBuilder());
            return result;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.D2BGM01;
        }
    }

    /// <summary>
    /// Set only by the DAO callback; it stays null until that callback runs.
    /// </summary>
    private EndSelectDto Dto;

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background,
            Children = {
                CreateBackgroundBuilder(),
                CreateExplainImageBuilder(),
            },
        };
    }

    private IVFPanelBuilder CreateObjectPanelBuilder()
    {
        var result = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Control,
        };

        // The null check is part of the loop condition, so a null Dto ends the loop before EndList
        // is touched.
        for (int i = 0; Dto != null && i < Dto.EndList.Count; ++i)
        {
            result.Children.Add(CreateParentObjectBuilder(i, Dto.EndList[i]));
        }

        return result;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = AchievementTexture.Background,
            Children = {
                CreateTopImageuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateTopImageuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.TopImage,
            Texture = Dto != null ? Dto.TopImage : null,
            Position = new VFPosition(0, 358, 0),
        };
    }

    private IVFGameObjectBuilder CreateExplainImageBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Explain,
            Texture = Dto != null ? Dto.ExplainImage : null,
            Position = new VFPosition(2, 226, 0),
        };
    }

    private IVFGameObjectBuilder CreateParentObjectBuilder(int indexNum, EndDto endDto)
    {
        // Rows stack downward: y = 120 - 132 * index, so index 0 is at 120, 1 at -12 and 2 at
        // -144.
        var StartPosY = 120.0f;
        var PosYAddValue = 132.0f;
        var result = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Parent,
            Position = new VFPosition(1, StartPosY - PosYAddValue * indexNum, 0),
            Children = {
                CreateButtonBuilder(endDto),
                CreateEndExplainBuilder(endDto.EndExplainImage),
            },
        };

        // The badge is added only for cleared entries, as a third child of the row.
        if (endDto.IsClear)
        {
            result.Children.Add(CreateClearBuilder());
        }

        return result;
    }

    private IVFGameObjectBuilder CreateButtonBuilder(EndDto endDto)
    {
        var buttonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            Texture = endDto.ButtonImage,
            SE = ResourceSE.SE_01,
        };

        // A released entry formats the message with EndName and starts the story by StoryId once
        // the popup confirms. An unreleased entry gets an IsEnabled check that always returns
        // false.
        if (endDto.IsRelease)
        {
            buttonBuilder.OnClick += () =>
            {
                IVFMessage popupDto = new VFMessage(string.Format(Message.DoubtTwoEndSelect.Message, endDto.EndName));
                EndSelectPopupBuildHelper.Create(popupDto, () =>
                {
                    StoryManager.SelectStoryStart(endDto.StoryId);
                });
            };
        }
        else
        {
            buttonBuilder.IsEnabled += () =>
            {
                return false;
            };
        }

        // The pressed scale effect is added whether or not the button is enabled.
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return buttonBuilder;
    }

    private IVFGameObjectBuilder CreateEndExplainBuilder(IVFTexture endExplainImage)
    {
        // Positioned relative to its parent row, 55 units below the button.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.EndExplain,
            Texture = endExplainImage,
            LocalPosition = new VFPosition(-1, -55),
        };
    }

    private IVFGameObjectBuilder CreateClearBuilder()
    {
        // Placed at (146, 24) relative to the row, up and to the right of the button.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Clear,
            Texture = AchievementTexture.DoubtTwoClear,
            LocalPosition = new VFPosition(146, 24),
        };
    }
}
