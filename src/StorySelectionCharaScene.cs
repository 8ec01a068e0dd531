/*
 * Builds the screen where the player picks a suspect from two to five characters, then plays a
 * timed intro and lets the player confirm the pick to continue the story. DaoList's callbacks
 * store the scene DTO and the choice list in static fields. Create reads them, resets the
 * per-build state and assembles one background panel. Each child builder hands its created
 * GameObject or controller back into a static field through a callback. AnimationCoroutine,
 * started from Create, later plays those stored objects through the two animation controllers. An
 * icon click shows that character, moves the highlight, stores the choice id in the session and
 * arms the enter button, which continues the story once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySelectionCharaScene : AbstractVFScene
{
    
    /// <summary>
    /// Values passed as NameAndDepth to the builders below, one per element kind; all character
    /// icons share CharaIcon.
    /// </summary>
    private enum Depth : int
    {
        Base = 0,
        EnterBtn = 1,
        CharaIconCaptionBase = 2,
        CharaIconBase = 3,
        QuestionLabel = 4,
        DoubtStartObjectTop = 5,
        DoubtStartObjectBottom = 6,
        WhoIsDoubtText = 7,
        CharaIcon = 8,
        HiliteIcon = 9,
        CharaDoubtText = 10,
        HeroineImage = 11,
        CharaImage = 12,
    }
    
    private enum Status : int
    {
        Idle = 0,
        BaseOnly = 1,
        HeroineAnimeStart = 2,
        HeroineAnime = 3,
        CharBranchAnimeStart = 4,
        CharAnimeStart = 5,
        CharAnime = 6,
    }
    
    /// <summary>
    /// Becomes true once any icon has been clicked; the enter button ignores clicks until then.
    /// </summary>
    private static bool IsOKButtonActive;
    
    /// <summary>
    /// Set by the first accepted enter click, so the story is continued at most once per build.
    /// </summary>
    private static bool IsOKButtonDecided;
    
    /// <summary>
    /// Highlight positions by choice count: the list at index n - 2 holds the n positions for n
    /// choices. Filled in Create.
    /// </summary>
    private static List<List<VFPosition>> CharaPositionList;
    
    /// <summary>
    /// Filled by the CharaSelectAnimRoot prefab callback; AnimationCoroutine and every icon click
    /// play animations through it.
    /// </summary>
    private static CharaSelectAnimationController Controller;
    
    /// <summary>
    /// Icon GameObjects in the order their builder callbacks ran, handed as a group to PlayIcon.
    /// </summary>
    private static List<GameObject> CharaIconList;
    
    /// <summary>
    /// This and the next four fields hold GameObjects captured by builder callbacks, so the
    /// coroutine and click handlers can reach them after the panel exists.
    /// </summary>
    private static GameObject Heroin;
    
    private static GameObject WhoIsDoubt;
    
    private static GameObject Target;
    
    private static GameObject Text;
    
    private static GameObject Button;
    
    /// <summary>
    /// Taken from the DoubtStartAnimRoot prefab; it must be set before that prefab's two child
    /// builders run, since their callbacks write into it.
    /// </summary>
    private static DoubtStartAnimationController DoubtStartController;
    
    /// <summary>
    /// Captured in the highlight builder's AddSetting and moved by icon clicks.
    /// </summary>
    private static UISprite HiliteIconSprite;
    
    /// <summary>
    /// Written by DaoCallback; Create reads the heroine image and the two doubt-start texture names
    /// from it.
    /// </summary>
    private static StorySelectionCharaDto CharaDto;
    
    /// <summary>
    /// Written by DaoCallback2; Create returns null while this is still null.
    /// </summary>
    private static IList<StorySelectionCharaChoiceDto> CharaChoiceDtoList;
    
    /// <summary>
    /// Both DAOs read the same StorySelectionChara resource and deliver their results to the
    /// callbacks that fill CharaDto and CharaChoiceDtoList.
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            IList<IVFDao> daoList = new List<IVFDao>();
            daoList.Add(new StorySelectionCharaDao(ResourceSqlite.StorySelectionChara, this.DaoCallback));
            daoList.Add(new StorySelectionCharaChoiceDao(ResourceSqlite.StorySelectionChara, this.DaoCallback2));
            return daoList;
        }
    }
    
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM07;
        }
    }
    
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(StorySelectionCharaScene.Create());
            return panelList;
        }
    }
    
    /// <summary>
    /// Static fields outlive each scene instance, so the flags and lists are reset here on every
    /// build. Header and footer panels are created directly; the returned panel holds only this
    /// screen's own children, added in the order listed.
    /// </summary>
    public static IVFPanelBuilder Create()
    {
        if (StorySelectionCharaScene.CharaChoiceDtoList == null)
        {
            return null;
        }
        StorySelectionCharaScene.IsOKButtonActive = false;
        StorySelectionCharaScene.IsOKButtonDecided = false;
        StorySelectionCharaScene.CharaIconList = new List<GameObject>();
        StorySelectionCharaScene.CharaPositionList = new List<List<VFPosition>>();
        // One position list per choice count from two to five; icon index i maps to entry i. For
        // three choices, index 1 gives (149.5, 40.5).
        StorySelectionCharaScene.CharaPositionList.Add(new List<VFPosition>
        {
			
				new VFPosition(-102.5f, 40.5f, 0f),
				new VFPosition(102.5f, 40.5f, 0f)
		});
        StorySelectionCharaScene.CharaPositionList.Add(new List<VFPosition>
        {
			
				new VFPosition(0f, 40.5f, 0f),
				new VFPosition(149.5f, 40.5f, 0f),
				new VFPosition(-149.5f, 40.5f, 0f)
        });
        StorySelectionCharaScene.CharaPositionList.Add(new List<VFPosition>
        {
			
				new VFPosition(-172.5f, 40.5f, 0f),
				new VFPosition(171f, 40.5f, 0f),
				new VFPosition(-57f, 40.5f, 0f),
				new VFPosition(57f, 40.5f, 0f)
        });
        StorySelectionCharaScene.CharaPositionList.Add(new List<VFPosition>
        {
			
				new VFPosition(0f, 40.5f, 0f),
				new VFPosition(184f, 40.5f, 0f),
				new VFPosition(-184f, 40.5f, 0f),
				new VFPosition(92.5f, 40.5f, 0f),
				new VFPosition(-92.5f, 40.5f, 0f)
        });
        HeaderBuildHelper.CreateStoryHeaderPanel().Create(null);
        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.DoubtCharaSelectionState).Create(null);
        VFPanelBuilder vFPanelBuilder = new VFPanelBuilder(null);
        vFPanelBuilder.NameAndDepth = (PanelDepth.Background);
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateHeroineImageBuilder(StorySelectionCharaScene.CharaDto.HeroineImageFileName));
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateBackgroundBuilder());
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateEnterButtonBuilder());
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateWhoIsDoubtImageBuilder());
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateCharaImageBuilder());
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateCharaHiliteIconBuilder());
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateCharaSuspicionImageBuilder());
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreatePrefabBuilder());
        // One button builder per choice, appended in list order after the prefab builders.
        using (List<IVFGameObjectBuilder>.Enumerator enumerator = StorySelectionCharaScene.CreateCharaIconBuilderList(StorySelectionCharaScene.CharaChoiceDtoList).GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                IVFGameObjectBuilder current = enumerator.Current;
                vFPanelBuilder.Children.Add(current);
            }
        }
        vFPanelBuilder.Children.Add(StorySelectionCharaScene.CreateDoubtStartPrefabBuilder());
        // The coroutine is started before Create returns the builder; its first step waits 0.5 s
        // and then needs DoubtStartController, which only the prefab callback sets.
        VFSceneManager.SceneController.StartCoroutine(StorySelectionCharaScene.AnimationCoroutine());
        return vFPanelBuilder;
    }
    
    private void DaoCallback(StorySelectionCharaDto dto)
    {
        StorySelectionCharaScene.CharaDto = dto;
    }
    
    private void DaoCallback2(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        StorySelectionCharaScene.CharaChoiceDtoList = dtoList;
    }
    
    /// <summary>
    /// Timed intro: after 0.5 s the doubt-start animation plays, 5 s later the heroine and question
    /// text, 0.5 s later the icons, and 0.5 s later the target image and caption (6.5 s in total).
    /// Only at tutorial step TD13 does it wait a further 1.5 s and open the first TD13 popup.
    /// </summary>
    private static IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        StorySelectionCharaScene.DoubtStartController.PlayStart();
        yield return new WaitForSeconds(5f);
        Controller.PlayHeroin(Heroin, WhoIsDoubt);
        yield return new WaitForSeconds(0.5f);
        Controller.PlayIcon(CharaIconList);
        yield return new WaitForSeconds(0.5f);
        Controller.PlayTarget(Target, Text);
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD13)
        {
            yield return new WaitForSeconds(1.5f);
            StorySelectionTutorialHelper.Create();
            StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD13Popup1);
        }
        yield break;
    }
    
    /// <summary>
    /// Its callback stores the CharaSelectAnimationController that the coroutine and the icon
    /// clicks call.
    /// </summary>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.Controller = gameObject.GetComponent<CharaSelectAnimationController>();
        });
        CharaSelectPrefab charaSelectPrefab = new CharaSelectPrefab();
        vFPrefabBuilder.Name = ("CharaSelectAnimRoot");
        vFPrefabBuilder.Prefab = (charaSelectPrefab);
        return vFPrefabBuilder;
    }
    
    /// <summary>
    /// The controller is stored first because the callbacks of the top and bottom builders, created
    /// as children of the prefab object, assign its ObjectUp and ObjectLow. The whole root is
    /// tilted 10 degrees about z.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtStartPrefabBuilder()
    {
        VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.DoubtStartController = gameObject.GetComponent<DoubtStartAnimationController>();
            StorySelectionCharaScene.CreateDoubtStartObjectTopBuilder().Create(gameObject, delegate(GameObject ObjUp)
				{
					StorySelectionCharaScene.DoubtStartController.ObjectUp = ObjUp;
				});
            StorySelectionCharaScene.CreateDoubtStartObjectBottomBuilder().Create(gameObject, delegate(GameObject ObjLow)
				{
					StorySelectionCharaScene.DoubtStartController.ObjectLow = ObjLow;
				});
        });
        DoubtStartPrefab doubtStartPrefab = new DoubtStartPrefab();
        vFPrefabBuilder.Name = ("DoubtStartAnimRoot");
        vFPrefabBuilder.Prefab = (doubtStartPrefab);
        vFPrefabBuilder.LocalEulerAngles = (new Vector3(0f, 0f, 10f));
        return vFPrefabBuilder;
    }
    
    /// <summary>
    /// Top bar, 800 by 80, starting 800 units to the right of the root; its texture name comes from
    /// CharaDto.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtStartObjectTopBuilder()
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.DoubtStartController.ObjectUp = gameObject;
        });
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.DoubtStartObjectTop);
        vFGameObjectBuilder.Texture = (new VFTexture(StorySelectionCharaScene.CharaDto.FadeInImageFileNameTop, ResourceDirectory.DoubtStartTexture, null));
        vFGameObjectBuilder.LocalPosition = (new VFPosition(800f, 0f, 0f));
        vFGameObjectBuilder.Width = (800);
        vFGameObjectBuilder.Height = (80);
        return vFGameObjectBuilder;
    }
    
    /// <summary>
    /// Mirror of the top bar, starting 800 units to the left; its ObjectLow is assigned by the
    /// caller's callback rather than here.
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtStartObjectBottomBuilder()
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(null);
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.DoubtStartObjectBottom);
        vFGameObjectBuilder.Texture = (new VFTexture(StorySelectionCharaScene.CharaDto.FadeInImageFileNameBottom, ResourceDirectory.DoubtStartTexture, null));
        vFGameObjectBuilder.LocalPosition = (new VFPosition(-800f, 0f, 0f));
        vFGameObjectBuilder.Width = (800);
        vFGameObjectBuilder.Height = (80);
        return vFGameObjectBuilder;
    }
    
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(null);
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.Base);
        vFGameObjectBuilder.Texture = (StorySelectionTexture.Background);
        vFGameObjectBuilder.LocalPosition = (new VFPosition(0f, 0f, 0f));
        return vFGameObjectBuilder;
    }
    
    /// <summary>
    /// Starts invisible at alpha 0 and is shown by the first icon click. A click counts only while
    /// IsOKButtonActive is true and IsOKButtonDecided is false, so repeated taps continue the story
    /// once.
    /// </summary>
    private static IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        VFButtonBuilder vFButtonBuilder = new VFButtonBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.Button = gameObject;
        });
        vFButtonBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.EnterBtn);
        vFButtonBuilder.LocalPosition = (new VFPosition(-89f, -296f, 0f));
        vFButtonBuilder.Sprite = (StorySelectionAtlas.PinkSelectButton);
        vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
        {
            UISprite component = gameObject.GetComponent<UISprite>();
            component.alpha = 0f;
        };
        vFButtonBuilder.OnClick += delegate()
			{
                if (StorySelectionCharaScene.IsOKButtonActive && !StorySelectionCharaScene.IsOKButtonDecided)
				{
					StorySelectionCharaScene.IsOKButtonDecided = true;
					// The indicator flag is cleared only for the ContinueStory call and restored
					// right after it.
					SessionManager.Story.IsShowIndicator = false;
					StoryManager.ContinueStory(null);
 					SessionManager.Story.IsShowIndicator = true;
				}
			};
        return vFButtonBuilder;
    }
    
    /// <summary>
    /// Placed with Position rather than LocalPosition, at (-370, 271), the same x the icons start
    /// from.
    /// </summary>
    private static IVFGameObjectBuilder CreateHeroineImageBuilder(IVFTexture heroineImage)
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.Heroin = gameObject;
        });
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.HeroineImage);
        vFGameObjectBuilder.Texture = (heroineImage);
        vFGameObjectBuilder.Position = (new VFPosition(-370f, 271f, 0f));
        return vFGameObjectBuilder;
    }
    
    private static IVFGameObjectBuilder CreateWhoIsDoubtImageBuilder()
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.WhoIsDoubt = gameObject;
        });
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.WhoIsDoubtText);
        vFGameObjectBuilder.Sprite = (StorySelectionAtlas.WhoIsDoubtAnimeText);
        vFGameObjectBuilder.LocalPosition = (new VFPosition(370f, 271f, 0f));
        return vFGameObjectBuilder;
    }
    
    /// <summary>
    /// Large character image, 280 by 266, built offscreen at alpha 0 with a placeholder texture;
    /// icon clicks swap in the chosen character's image and make it visible.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.Target = gameObject;
        });
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.CharaImage);
        vFGameObjectBuilder.Texture = (new VFTexture("whiteBG.png", null, null));
        vFGameObjectBuilder.LocalPosition = (ScreenUtil.OffscreenPosition);
        vFGameObjectBuilder.Width = (280);
        vFGameObjectBuilder.Height = (266);
        vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture component = gameObject.GetComponent<UITexture>();
            component.alpha = 0f;
        };
        return vFGameObjectBuilder;
    }
    
    /// <summary>
    /// Suspicion caption, 300 by 185 at (-90, -166), also hidden at alpha 0 until an icon click
    /// swaps in that character's caption texture.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaSuspicionImageBuilder()
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.Text = gameObject;
        });
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.CharaDoubtText);
        vFGameObjectBuilder.Texture = (new VFTexture("whiteBG.png", null, null));
        vFGameObjectBuilder.LocalPosition = (new VFPosition(-90f, -166f, 0f));
        vFGameObjectBuilder.Width = (300);
        vFGameObjectBuilder.Height = (185);
        vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
        {
            UITexture component = gameObject.GetComponent<UITexture>();
            component.alpha = 0f;
        };
        return vFGameObjectBuilder;
    }
    
    /// <summary>
    /// Sprite size is chosen from the choice count: three or fewer use the large highlight, four or
    /// five the small one. It starts offscreen, and AddSetting keeps the sprite for icon clicks and
    /// makes it sliced.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder(null);
        vFGameObjectBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.HiliteIcon);
        int count = StorySelectionCharaScene.CharaChoiceDtoList.Count;
        if (count <= 3)
        {
            vFGameObjectBuilder.Sprite = (StorySelectionAtlas.LargeHiliteSelectIcon);
        }
        else
        {
            vFGameObjectBuilder.Sprite = (StorySelectionAtlas.SmallHiliteSelectIcon);
        }
        vFGameObjectBuilder.LocalPosition = (ScreenUtil.OffscreenPosition);
        vFGameObjectBuilder.AddSetting += delegate(GameObject gameObject)
			{
                StorySelectionCharaScene.HiliteIconSprite = gameObject.GetComponent<UISprite>();
                StorySelectionCharaScene.HiliteIconSprite.type = (UIBasicSprite.Type.Sliced);
                StorySelectionCharaScene.HiliteIconSprite.alpha = 1f;
			};
        return vFGameObjectBuilder;
    }
    
    /// <summary>
    /// Passes the total count and each index, so every icon's click can find its highlight slot.
    /// </summary>
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        List<IVFGameObjectBuilder> result = new List<IVFGameObjectBuilder>();
        int count = dtoList.Count;
        int num = 0;
        while (num < count)
        {
            result.Add(StorySelectionCharaScene.CreateCharaIconBuilder(dtoList[num], count, num));
            num++;
        }
        return result;
    }
    
    /// <summary>
    /// Every icon is built at (-370, 0); CharaPositionList is read only to place the highlight, not
    /// the icons.
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaIconBuilder(StorySelectionCharaChoiceDto dto, int charaNum, int charaIndex)
    {
        VFButtonBuilder vFButtonBuilder = new VFButtonBuilder(delegate(GameObject gameObject)
        {
            StorySelectionCharaScene.CharaIconList.Add(gameObject);
        });
        vFButtonBuilder.NameAndDepth = (StorySelectionCharaScene.Depth.CharaIcon);
        vFButtonBuilder.Texture = (dto.IconFileName);
        vFButtonBuilder.Position = (new VFPosition(-370f, 0f, 0f));
        // Each click replaces the previous selection: it reloads both textures, replays the target
        // and button animations and overwrites ChoiceNumber.
        vFButtonBuilder.OnClick += delegate()
			{
                UITexture targetTexture = StorySelectionCharaScene.Target.GetComponent<UITexture>();
                targetTexture.mainTexture = (dto.ImageFileName.GetTexture());
                targetTexture.alpha = 1f;
                UITexture textTexture = StorySelectionCharaScene.Text.GetComponent<UITexture>();
                textTexture.mainTexture = (dto.SuspicionImageFileName.GetTexture());
                textTexture.alpha = 1f;
                StorySelectionCharaScene.Controller.PlayTarget(StorySelectionCharaScene.Target, StorySelectionCharaScene.Text);
                UISprite buttonSprite = StorySelectionCharaScene.Button.GetComponent<UISprite>();
                buttonSprite.alpha = 1f;
                StorySelectionCharaScene.Controller.Play(StorySelectionCharaScene.Button);
                // Example: with four choices and charaIndex 2, the highlight moves to
                // CharaPositionList[2][2], which is (-57, 40.5).
                StorySelectionCharaScene.HiliteIconSprite.transform.localPosition = new Vector3(StorySelectionCharaScene.CharaPositionList[charaNum - 2][charaIndex].X, StorySelectionCharaScene.CharaPositionList[charaNum - 2][charaIndex].Y, 0f);
                StorySelectionCharaScene.IsOKButtonActive = true;
                SessionManager.Story.ChoiceNumber = dto.SelectionCharaChoiceId;
			};
        return vFButtonBuilder;
    }
}
