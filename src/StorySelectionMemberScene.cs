/*
 * Builds the suspect-selection screen of a story. Two DAOs read the selection data and the choice
 * list into static fields, and Create then assembles one background panel from builders whose
 * callbacks store the created GameObjects and controllers in more static fields. A coroutine
 * started from Create plays the timed intro through those stored objects. Clicking a character
 * icon shows that choice's image and text, moves the highlight and records the choice id. The OK
 * button then continues the story once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySelectionMemberScene : AbstractVFScene
{
    /// <summary>
    /// Becomes true on the first icon click; until then the OK button ignores clicks.
    /// </summary>
    static private bool IsOKButtonActive;
    /// <summary>
    /// Set on the first accepted OK click so later clicks cannot call ContinueStory again.
    /// </summary>
    static private bool IsOKButtonDecided;
    /// <summary>
    /// One row per choice count: row 0 holds 2 slots and row 3 holds 5, so a count n reads row n-2
    /// and counts outside 2 to 5 have no row.
    /// </summary>
    static private List<List<VFPosition>> CharaPositionList;
    static private CharaSelectAnimationController Controller;
    static private List<GameObject> CharaIconList;
    /// <summary>
    /// Assigned by the heroine image builder's callback and moved by the coroutine together with
    /// WhoIsDoubt.
    /// </summary>
    static private GameObject Heroin; //ライナのオブジェクトを入れとくよ
    static private GameObject WhoIsDoubt; //(誰が容疑者?)を入れとくよ
    /// <summary>
    /// Image of the picked character, hidden and offscreen until an icon click replaces its
    /// texture.
    /// </summary>
    static private GameObject Target;
    static private GameObject Text; //Targetに合わせて入る変わる
    static private GameObject Button; //OKボタン
    static private DoubtStartAnimationController DoubtStartController;
    /// <summary>
    /// Captured in the highlight builder's AddSetting so the icon click handlers can move it.
    /// </summary>
    static private UISprite HiliteIconSprite;

    /// <summary>
    /// Each builder passes one of these values to NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Base,
        EnterBtn,
        CharaIconCaptionBase,
        CharaIconBase,
        QuestionLabel,
        DoubtStartObjectTop,
        DoubtStartObjectBottom,
        WhoIsDoubtText,
        CharaIcon,
        HiliteIcon,
        CharaDoubtText,
        HeroineImage,
        CharaImage
    }

    /// <summary>
    /// Both fields are static and set only by the DAO callbacks, so Create depends on the DAOs
    /// having run first.
    /// </summary>
    static private StorySelectionCharaDto CharaDto;
    static private IList<StorySelectionCharaChoiceDto> CharaChoiceDtoList;

    protected override IList<IVFDao> DaoList
    {
        get
        {
            var list = new List<IVFDao>();
            // Both DAOs read the same resource; each hands its result to an instance callback that
            // writes a static field.
            list.Add(new StorySelectionCharaDao(ResourceSqlite.StorySelectionChara, DaoCallback));
            list.Add(new StorySelectionCharaChoiceDao(ResourceSqlite.StorySelectionChara, DaoCallback2));
            return list;
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.D2BGM07; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var list = new List<IVFPanelBuilder>();
            list.Add(StorySelectionMemberScene.Create());
            return list;
        }
    }
    
    /// <summary>
    /// Returns null when the choice list has not arrived yet. Otherwise it resets the button flags
    /// and icon list before any builder callback can fill them again.
    /// </summary>
    static public IVFPanelBuilder Create()
    {
        if( CharaChoiceDtoList == null){
            return null;
        }

        IsOKButtonActive = false;
        IsOKButtonDecided = false;

        CharaIconList = new List<GameObject>();

        CharaPositionList = new List<List<VFPosition>> ();
        // Slot x positions for the highlight; y is always 40.5. Example: with 3 choices, the icon
        // at index 1 reads row 1, entry 1, giving (149.5, 40.5).
        CharaPositionList.Add (new List<VFPosition> () {
            new VFPosition( -102.5f, 40.5f, 0f ),
            new VFPosition(  102.5f, 40.5f, 0f ),
           
        });

        CharaPositionList.Add (new List<VFPosition> () {
            new VFPosition(    0f, 40.5f, 0f ),
            new VFPosition(  149.5f, 40.5f, 0f ),
            new VFPosition( -149.5f, 40.5f, 0f ),
           
        });
        
        CharaPositionList.Add (new List<VFPosition> () {
            new VFPosition( -172.5f, 40.5f, 0f ),
            new VFPosition(  171f, 40.5f, 0f ),
            new VFPosition(  -57f, 40.5f, 0f ),
            new VFPosition(   57f, 40.5f, 0f ),
           
        });
        
        CharaPositionList.Add (new List<VFPosition> () {
            new VFPosition(    0f, 40.5f, 0f ),
            new VFPosition(  184f, 40.5f, 0f ),
            new VFPosition( -184f, 40.5f, 0f ),
            new VFPosition(   92.5f, 40.5f, 0f ),
            new VFPosition(  -92.5f, 40.5f, 0f ),
           
        });
        
        
        
        // Header and footer are created on the spot with Create(null) instead of being added as
        // children of this panel.
        HeaderBuildHelper.CreateStoryHeaderPanel().Create(null);
        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.DoubtCharaSelectionState).Create(null);

        var builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.Background;

        builder.Children.Add( CreateHeroineImageBuilder(CharaDto.HeroineImageFileName));
        builder.Children.Add( CreateBackgroundBuilder());
        builder.Children.Add( CreateEnterButtonBuilder());
        builder.Children.Add( CreateWhoIsDoubtImageBuilder());
        builder.Children.Add( CreateCharaImageBuilder());
        builder.Children.Add( CreateCharaHiliteIconBuilder());
        builder.Children.Add( CreateCharaSuspicionImageBuilder());
        builder.Children.Add( CreatePrefabBuilder());

        // Icons are added after the named children, in the order of the choice list.
        var CharaIconBuilderList = CreateCharaIconBuilderList(CharaChoiceDtoList);
        foreach (var iconBuilder in CharaIconBuilderList)
        {
            builder.Children.Add(iconBuilder);
        }
        builder.Children.Add( CreateDoubtStartPrefabBuilder());

        // Started before the builder is returned. Each step reads objects that builder callbacks
        // assign, so those must exist when the step's wait ends.
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());

        return builder;

    }
    
    private void DaoCallback(StorySelectionCharaDto dto)
    {
        CharaDto = dto;
    }
    
    private void DaoCallback2(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        CharaChoiceDtoList = dtoList;
    }

    /// <summary>
    /// Runs on a fixed timeline: intro at 0.5 s, heroine move at 5.5 s, icons at 6.0 s and target
    /// at 6.5 s. The TD13 tutorial popup follows at 8.0 s.
    /// </summary>
    static IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
		
        //ライナと(だれが容疑者?)の文字を入れておく。
        DoubtStartController.PlayStart();

        yield return new WaitForSeconds(5f);
        
        //ライナと(だれが容疑者?)の文字を動かす。
        Controller.PlayHeroin(Heroin,WhoIsDoubt);

        yield return new WaitForSeconds(0.5f);
        
        //アイコンを出す。
        Controller.PlayIcon(CharaIconList);

        yield return new WaitForSeconds(0.5f);

        Controller.PlayTarget(Target,Text);

        // Only the TD13 tutorial registration step opens the tutorial popup after the intro.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD13) {
            yield return new WaitForSeconds(1.5f);
            StorySelectionTutorialHelper.Create();
            StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD13Popup1);
        }
    }
    
    
    /// <summary>
    /// The callback stores the prefab's animation controller, which both the coroutine and the icon
    /// clicks use.
    /// </summary>
    static private IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var builder = new VFPrefabBuilder(
            gameObject => {
                Controller = gameObject.GetComponent<CharaSelectAnimationController> ();
            }
        );
        var prefab = new CharaSelectPrefab ();
        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = prefab;
        return builder;
    }
    
    static private IVFGameObjectBuilder CreateDoubtStartPrefabBuilder()
    {
        var builder = new VFPrefabBuilder(
            gameObject =>
        {
            // The controller is stored first, because the top builder's own callback writes to it.
            DoubtStartController = gameObject.GetComponent<DoubtStartAnimationController> ();
            // Both strips become children of the prefab object, and each callback links its strip
            // to the controller.
            CreateDoubtStartObjectTopBuilder().Create(gameObject,
                                                      ObjUp => { DoubtStartController.ObjectUp = ObjUp; });

            CreateDoubtStartObjectBottomBuilder().Create(gameObject,
                                                         ObjLow => { DoubtStartController.ObjectLow = ObjLow; });
        }
        );
        var prefab = new DoubtTwoStartPrefab ();
        builder.Name = "DoubtStartAnimRoot";
        builder.Prefab = prefab;
        // Tilts the whole intro group 10 degrees around z.
        builder.LocalEulerAngles = new Vector3 (0f, 0f, 10f);
        return builder;
    }

    static private IVFGameObjectBuilder CreateDoubtStartObjectTopBuilder()
    {
        var builder = new VFGameObjectBuilder(
            gameObject => { DoubtStartController.ObjectUp = gameObject; }
        );
        builder.NameAndDepth = Depth.DoubtStartObjectTop;
        builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameTop,ResourceDirectory.DoubtStartTexture);
        // Starts 800 units to the right, while the bottom strip starts 800 to the left.
        builder.LocalPosition = new VFPosition(  800f, 0f, 0f);
        builder.Width = 800;
        builder.Height = 80;
        return builder;
    }

    static private IVFGameObjectBuilder CreateDoubtStartObjectBottomBuilder()
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.DoubtStartObjectBottom;
        builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameBottom,ResourceDirectory.DoubtStartTexture);
        builder.LocalPosition = new VFPosition(  -800f, 0f, 0f);
        builder.Width = 800;
        builder.Height = 80;
        return builder;
    }

    static private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.Base;
        builder.Texture = StorySelectionTexture.DoubtTwoBackground;
        builder.LocalPosition = new VFPosition (0f, 0f, 0f);
        return builder;
    }
    
    static private IVFGameObjectBuilder CreateEnterButtonBuilder()
    {
        var builder = new VFButtonBuilder(
            gameObject => { StorySelectionMemberScene.Button = gameObject; }
        );

        builder.NameAndDepth = Depth.EnterBtn;
        builder.LocalPosition = new VFPosition(-89f, -296f, 0f);
        builder.Sprite = StorySelectionAtlas.PinkSelectButton;
        builder.AddSetting += gameObject =>
        {
            var sprite = gameObject.GetComponent<UISprite>();
            // Hidden at setup; an icon click sets alpha to 1.
            sprite.alpha = 0f;
        };
        builder.OnClick += () =>
        {
            // Runs only after a character was picked and only once. The story indicator is
            // switched off just around the ContinueStory call.
            if (IsOKButtonActive && !IsOKButtonDecided)
            {
                IsOKButtonDecided = true;
                SessionManager.Story.IsShowIndicator = false;
                StoryManager.ContinueStory(null);
                SessionManager.Story.IsShowIndicator = true;
            }
        };
        return builder;
    }

    static private IVFGameObjectBuilder CreateHeroineImageBuilder(IVFTexture heroineImage)
    {
        var builder = new VFGameObjectBuilder(
            gameObject => { StorySelectionMemberScene.Heroin = gameObject; }
        );
        builder.NameAndDepth = Depth.HeroineImage;
        builder.Texture = heroineImage;
        builder.Position = new VFPosition(-370f, 271f, 0f);
        return builder;
    }
    
    static private IVFGameObjectBuilder CreateWhoIsDoubtImageBuilder()
    {
        var builder = new VFGameObjectBuilder(
            gameObject => { StorySelectionMemberScene.WhoIsDoubt = gameObject; }
        );
        builder.NameAndDepth = Depth.WhoIsDoubtText;
        builder.Sprite = StorySelectionAtlas.WhoIsDoubtAnimeText;
        builder.LocalPosition = new VFPosition(370f, 271f, 0f);
        return builder;
    }
    
    static private IVFGameObjectBuilder CreateCharaImageBuilder()
    {
        var builder = new VFGameObjectBuilder(
            gameObject => { StorySelectionMemberScene.Target = gameObject; }
        );
        builder.NameAndDepth = Depth.CharaImage;
        // Its texture is replaced with the chosen character's image on click; alpha 0 keeps it
        // hidden until then.
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.Width = 280;
        builder.Height = 266;
        builder.AddSetting += gameObject =>
        {
            var target = gameObject.GetComponent<UITexture>();
            target.alpha = 0f;
        };
        return builder;
    }
    
    static private IVFGameObjectBuilder CreateCharaSuspicionImageBuilder()
    {
        var builder = new VFGameObjectBuilder(
            gameObject => { StorySelectionMemberScene.Text = gameObject; }
        );
        builder.NameAndDepth = Depth.CharaDoubtText;
        // Like the target, this texture is swapped for the choice's suspicion image on click.
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = new VFPosition(-90f, -166f, 0f);
        builder.Width = 300;
        builder.Height = 185;
        builder.AddSetting += gameObject =>
        {
            var text = gameObject.GetComponent<UITexture>();
            text.alpha = 0f;
        };
        return builder;
    }
    
    static private IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.HiliteIcon;
		int charaNum = CharaChoiceDtoList.Count;
		// Two or three choices use the large highlight sprite, and four or five use the small one.
		if (charaNum <= 3) {
	        builder.Sprite = StorySelectionAtlas.LargeHiliteSelectIcon;		
		} else {
	        builder.Sprite = StorySelectionAtlas.SmallHiliteSelectIcon;		
		}
        // Stays offscreen until the first icon click moves it onto a slot.
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.AddSetting += gameObject =>
        {
            StorySelectionMemberScene.HiliteIconSprite = gameObject.GetComponent<UISprite>();
            StorySelectionMemberScene.HiliteIconSprite.type = UIBasicSprite.Type.Sliced;
            StorySelectionMemberScene.HiliteIconSprite.alpha = 1f;
        };

        return builder;
    }
    
    static private IList<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<StorySelectionCharaChoiceDto> dtoList)
    {
        var builderList = new List<IVFGameObjectBuilder>();
        var charaNum = dtoList.Count;

        //キャラアイコンを２〜５人分作る。
        for (int i = 0; i < charaNum; i++)
        {	    
            // The index is passed on so that the click handler can pick this icon's highlight
            // slot.
            builderList.Add(CreateCharaIconBuilder(dtoList[i], charaNum,i));
        }
        return builderList;
    }

    static private IVFGameObjectBuilder CreateCharaIconBuilder(StorySelectionCharaChoiceDto dto, int charaNum, int charaIndex)
    {
        // Icons are appended in creation order, which is the order the coroutine's PlayIcon
        // receives.
        var builder = new VFButtonBuilder(
            gameObject => { StorySelectionMemberScene.CharaIconList.Add(gameObject); }
        );

        builder.NameAndDepth = Depth.CharaIcon;
        builder.Texture = dto.IconFileName;
        builder.Position = new VFPosition(-370f, 0f, 0f);
        builder.OnClick += () =>
        {
            // Each click overwrites the previous pick. It swaps both textures and shows them,
            // replays the target animation, then reveals and animates the OK button.
            var target = Target.GetComponent<UITexture>();
            target.mainTexture = dto.ImageFileName.GetTexture();
            target.alpha = 1f;
            var text = Text.GetComponent<UITexture>();
            text.mainTexture = dto.SuspicionImageFileName.GetTexture();
            text.alpha = 1f;
            Controller.PlayTarget(Target, Text);
            var button = Button.GetComponent<UISprite>();
            button.alpha = 1f;
            Controller.Play(Button);
			// Moves the highlight to row charaNum-2, entry charaIndex of CharaPositionList.
			// Example: 4 choices, index 2 gives (-57, 40.5).
			HiliteIconSprite.transform.localPosition = new Vector3(CharaPositionList[charaNum-2][charaIndex].X, CharaPositionList [charaNum-2][charaIndex].Y, 0f);

            IsOKButtonActive = true;
            // The picked id is written to the session before OK continues the story.
            SessionManager.Story.ChoiceNumber = dto.SelectionCharaChoiceId;
        };
        return builder;
    }

    private enum Status
    {
        Idle,
        BaseOnly,
        HeroineAnimeStart,
        HeroineAnime,
        CharBranchAnimeStart,
        CharAnimeStart,
        CharAnime
    }
}
