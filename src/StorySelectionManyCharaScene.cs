/*
 * Builds the screen where the player picks which character to doubt. Two DAOs fill static DTO
 * fields through their callbacks, and Create then uses those DTOs to build one background panel
 * holding images, a hidden enter button, a highlight and one button per choice. Builder callbacks
 * store the created GameObjects and animation controllers in static fields, which the timed
 * AnimationCoroutine and the icon click handlers read later. Clicking an icon shows that
 * character's image and reason, reveals the enter button, moves the highlight and records the
 * choice id. The first enter click after that continues the story. Because every field is static,
 * state is shared across scene instances, and Create resets only the two button flags and the icon
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑うキャラ選択シーン。
/// </summary>
public class StorySelectionManyCharaScene : AbstractVFScene {
    // 下モーダル選択肢:信じる信じないが押せるかどうか
    private static bool IsOKButtonActive = false;

    // 信じる信じない選択完了
    private static bool IsOKButtonDecided = false;

    // 各キャラの疑うウインドウのTransform
    private static List<List<VFPosition>> CharaPositionList;

    /// <summary>
    /// Taken from the CharaSelectAnimRoot prefab in its builder callback; it drives the heroine,
    /// icon, target and button animations in both the coroutine and the click handler.
    /// </summary>
    private static CharaSelectScrollAnimationController Controller;

    // スクロールビュー内のキャラアイコン
    private static List<GameObject> CharaIconList;

    // 上部キャラ画像
    private static GameObject Heroin;

    // 誰が〜疑っているか？画像
    private static GameObject WhoIsDoubt;

    // 中央部キャラ画像
    private static GameObject Target;

    // 中央部疑っている理由のテキスト。
    private static GameObject Text;

    // 下部ボタン画像
    private static GameObject Button;

    /// <summary>
    /// Set in the DoubtStartAnimRoot prefab callback; its PlayStart is the first animation the
    /// coroutine runs, and its ObjectUp and ObjectLow are filled by the two fade-in image builders.
    /// </summary>
    private static DoubtStartAnimationController DoubtStartController;

    // 選択中アイコンのハイライト
    private static UISprite HiliteIconSprite; 

    /// <summary>
    /// Declaration order gives each member its integer value, from Base at 0 up to CharaImage at
    /// 12, and each builder below passes one of them through NameAndDepth.
    /// </summary>
    private enum Depth {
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
        CharaImage,
    }

    private enum Status {
        Idle,
        BaseOnly,
        HeroineAnimeStart,
        HeroineAnime,
        CharBranchAnimeStart,
        CharAnimeStart,
        CharAnime
    }

    // Daoのコールバックで使われるの
    private static StorySelectionCharaDto CharaDto;
    /// <summary>
    /// Filled by DaoCallback2; Create returns null while it is still null, and its Count decides
    /// both how many icons are built and which highlight sprite is used.
    /// </summary>
    private static IList<StorySelectionCharaChoiceDto> CharaChoiceDtoList;

    // キャラアイコンのスクロールビュー
    private static UIScrollView scrollView;

    /// <summary>
    /// A new list is built on each read; both DAOs query the same StorySelectionChara resource and
    /// hand their results to instance callbacks, which store them in the static fields that Create
    /// reads.
    /// </summary>
    protected override IList<IVFDao> DaoList {
        get {
            IList<IVFDao> list = new List<IVFDao>();
            list.Add(new StorySelectionCharaDao(ResourceSqlite.StorySelectionChara,
                                                          DaoCallback));
            list.Add(new StorySelectionCharaChoiceDao(ResourceSqlite.StorySelectionChara,
                                                                DaoCallback2));
            return list;
        }
    }

    public override IVFResourceBGM BGM {
        get { return ResourceBGM.BGM07; }
    }

    public override IList<IVFPanelBuilder> PanelList {
        get {
            List<IVFPanelBuilder> builderList = new List<IVFPanelBuilder>();

            // Create returns null when the choice list hasn't arrived, and in that case a null
            // entry goes into this list.
            builderList.Add(Create());

            return builderList;
        }
    }

    public static IVFPanelBuilder Create() {
        // Without the choice list nothing is built at all: no header, footer, panel or coroutine.
        if (CharaChoiceDtoList == null) {
            return null;
        }

        // These flags are static, so they are cleared here to keep a previous run's selection from
        // enabling or locking the enter button.
        IsOKButtonActive = false;
        IsOKButtonDecided = false;

        // Recreated before any icon builder runs, because each icon callback appends its
        // GameObject to this list.
        CharaIconList = new List<GameObject>();

        // ヘッダーを作る
        HeaderBuildHelper.CreateStoryHeaderPanel().Create(null);
        // Header and footer are created right away with their own builders rather than being
        // returned as children of this panel.
        FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.DoubtCharaSelectionState).Create(null);

        // パネルと中に作るものをつくる
        VFPanelBuilder panelBuilder = new VFPanelBuilder(null);
        panelBuilder.NameAndDepth = PanelDepth.Background;

        // CharaDto must already be set by DaoCallback, because its heroine image and fade-in
        // texture names are read while these builders are made.
        panelBuilder.Children.Add(CreateHeroineImageBuilder(CharaDto.HeroineImageFileName));
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateEnterButtonBuilder());
        panelBuilder.Children.Add(CreateWhoIsDoubtImageBuilder());
        panelBuilder.Children.Add(CreateCharaImageBuilder());
        panelBuilder.Children.Add(CreateCharaHiliteIconBuilder());
        panelBuilder.Children.Add(CreateCharaSuspicionImageBuilder());
        // This prefab's callback sets Controller and scrollView, which both the coroutine and
        // every icon click handler depend on.
        panelBuilder.Children.Add(CreatePrefabBuilder());

        // キャラアイコン生成
        List<IVFGameObjectBuilder> charaBuilderList = CreateCharaIconBuilderList(CharaChoiceDtoList);
        foreach(IVFGameObjectBuilder b in charaBuilderList){
            panelBuilder.Children.Add(b); // パネビルダーの子供リストに追加
        }

        // Added after the icons; its callback also builds the two fade-in strips as its children.
        panelBuilder.Children.Add(CreateDoubtStartPrefabBuilder());

        // アニメーションを予約
        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
        

        // The coroutine started above reads fields that builder callbacks assign, so it relies on
        // those callbacks having run before its first step at 0.5 s.
        return panelBuilder;
    }

    /// <summary>
    /// データベースからとってくるとこ
    /// </summary>
    /// <param name="dto">DTO.</param>
    private void DaoCallback(StorySelectionCharaDto dto) {
        // Stored statically so that the static Create and builder methods can read it.
        CharaDto = dto;
    }
    private void DaoCallback2(IList<StorySelectionCharaChoiceDto> dtoList) {
        CharaChoiceDtoList = dtoList;
    }

    // UIセットアップ用のコルーチンづくり
    private static IEnumerator AnimationCoroutine() {
        // 0. 開始前
        yield return new WaitForSeconds(0.5f);

        // 1. 開始アニメ
        DoubtStartController.PlayStart();

        // Timeline from the coroutine's start: fade-in at 0.5 s, heroine at 5.5 s, icons at 6.3 s,
        // target at 6.8 s, and the tutorial popup at 8.3 s when that step applies.
        yield return new WaitForSeconds(5.0f);

        // 2. ヒロイン登場
        Controller.PlayHeroin(Heroin,
                              WhoIsDoubt);

        yield return new WaitForSeconds(0.8f);

        // 3. 選択肢アニメ
        Controller.PlayIcon(CharaIconList);

        // This PlayTarget runs while Target and Text still have alpha 0 from their AddSetting,
        // before any icon click has given them textures.
        yield return new WaitForSeconds(0.5f);

        // 4. キャラ画像
        Controller.PlayTarget(Target, Text);

        // Tutorial用 この中でやってしまいましょう
        if(SessionManager.UserStatus.RegStep.Equals(UStatusRegStep.TUTORIAL_TD13)){
            // The popup appears only at the TUTORIAL_TD13 registration step, 1.5 s after the
            // target animation; at any other step the coroutine ends here.
            yield return new WaitForSeconds(1.5f);
            StorySelectionTutorialHelper.Create();
            StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD13Popup1);
        }
    }

    /// <summary>
    /// プレハブ
    /// </summary>
    /// <returns>The prefab builder.</returns>
    private static IVFGameObjectBuilder CreatePrefabBuilder() {
        // The callback keeps the prefab's animation controller and the first UIScrollView found
        // under it; the icon click handler later reparents the highlight under that scroll view.
        VFPrefabBuilder builder = new VFPrefabBuilder((gameObject) => {
            Controller = gameObject.GetComponent<CharaSelectScrollAnimationController>();
            scrollView = gameObject.GetComponentInChildren<UIScrollView>(); // ここで初期化させてすっきりさせる
        });

        CharaSelectScrollPrefab charaSelectScrollPrefab = new CharaSelectScrollPrefab();
        builder.Name = "CharaSelectAnimRoot";
        builder.Prefab = charaSelectScrollPrefab;

        return builder;
    }

    /// <summary>
    /// フェードインに使われるプレハブ。
    /// </summary>
    /// <returns>The fade in prefab builder.</returns>
    private static IVFGameObjectBuilder CreateDoubtStartPrefabBuilder() {
        // The controller is fetched first because the two nested Create calls below assign the
        // strip objects into it.
        VFPrefabBuilder builder = new VFPrefabBuilder((gameObject) => {
            DoubtStartController = gameObject.GetComponent<DoubtStartAnimationController>();

            // Both fade-in strips are built as children of the prefab object, and the callbacks
            // passed here hand them to the controller as ObjectUp and ObjectLow.
            CreateDoubtStartObjectTopBuilder().Create(gameObject,
                                                      (ObjUp) => {
                DoubtStartController.ObjectUp = ObjUp;
            });

            CreateDoubtStartObjectBottomBuilder().Create(gameObject,
                                                         (ObjLow) => {
                DoubtStartController.ObjectLow = ObjLow;
            });
        });

        DoubtStartPrefab charaSelectScrollPrefab = new DoubtStartPrefab();
        builder.Name = "DoubtStartAnimRoot";
        builder.Prefab = charaSelectScrollPrefab;
        // Rotates the whole fade-in root 10 degrees about Z, which tilts both strips together.
        builder.LocalEulerAngles = new Vector3(0, 0, 10.0f);

        return builder;
    }

    /// <summary>
    /// フェードイン画像（うえ）
    /// </summary>
    /// <returns>The doubt start object top builder.</returns>
    private static IVFGameObjectBuilder CreateDoubtStartObjectTopBuilder() {
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) => {
            DoubtStartController.ObjectUp = gameObject;
        });

        builder.NameAndDepth = Depth.DoubtStartObjectTop;
        // The texture name comes from CharaDto, so this also needs DaoCallback to have run first.
        builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameTop,
                                        ResourceDirectory.DoubtStartTexture);
        // Starts 800 units to the right, one full strip width, mirroring the bottom strip at -800.
        builder.LocalPosition = new VFPosition(800, 0, 0);
        builder.Width = 800;
        builder.Height = 80;

        return builder;
    }

    /// <summary>
    /// フェードイン画像(した)
    /// </summary>
    /// <returns>The doubt start object bottom builder.</returns>
    private static IVFGameObjectBuilder CreateDoubtStartObjectBottomBuilder() {
        // This builder has no callback of its own; its object reaches the controller only through
        // the callback passed to Create in CreateDoubtStartPrefabBuilder.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);

        builder.NameAndDepth = Depth.DoubtStartObjectBottom;
        builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameBottom,
                                        ResourceDirectory.DoubtStartTexture);
        builder.LocalPosition = new VFPosition(-800, 0, 0);
        builder.Width = 800;
        builder.Height = 80;

        return builder;
    }

    /// <summary>
    /// 背景。
    /// </summary>
    /// <returns>The background builder.</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder() {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);

        builder.NameAndDepth = Depth.Base;
        builder.Texture = StorySelectionTexture.Background;
        builder.LocalPosition = new VFPosition(0, 0, 0);

        return builder;
    }

    /// <summary>
    /// Enterボタン。
    /// </summary>
    /// <returns>The enter button builder.</returns>
    private static IVFGameObjectBuilder CreateEnterButtonBuilder() {
        VFButtonBuilder builder = new VFButtonBuilder((gameObject) => {
            Button = gameObject;
        });

        builder.NameAndDepth = Depth.EnterBtn;
        builder.LocalPosition = new VFPosition(-89, -296, 0);

        builder.Sprite = StorySelectionAtlas.PinkSelectButton;

        // The button starts invisible; the icon click handler sets its alpha to 1 once a character
        // is chosen.
        builder.AddSetting += (gameObject) => {
            // とりあえず0f。
            UISprite sprite = gameObject.GetComponent<UISprite>();
            sprite.alpha = 0f;
        };

        builder.OnClick += delegate {
            // Accepts only the first click after an icon was chosen: the active flag comes from
            // the icon handler, and the decided flag is set before continuing so that repeated
            // taps can't continue the story twice.
            if (IsOKButtonActive == true && IsOKButtonDecided == false) {
                IsOKButtonDecided = true;
                // The story indicator is turned off only for the ContinueStory call and is turned
                // back on right after it.
                SessionManager.Story.IsShowIndicator = false;
                StoryManager.ContinueStory();
                SessionManager.Story.IsShowIndicator = true;
            }
        };

        return builder;
    }

    /// <summary>
    /// ヒロインの立ち絵
    /// </summary>
    /// <returns>The heroine image builder.</returns>
    private static IVFGameObjectBuilder CreateHeroineImageBuilder(IVFTexture heroineImage) {
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) => {
            Heroin = gameObject;
        });

        builder.NameAndDepth = Depth.HeroineImage;
        builder.Texture = heroineImage;
        // Uses Position rather than LocalPosition; x -370 puts it opposite the who-is-doubt sprite
        // at x 370, both at y 271.
        builder.Position = new VFPosition(-370, 271, 0);

        return builder;
    }

    /// <summary>
    /// 「だれがしっぱいのげんいんなの？かがやはだれをうたがっているの？」の部分
    /// </summary>
    /// <returns>The who is doubt image builder.</returns>
    private static IVFGameObjectBuilder CreateWhoIsDoubtImageBuilder() {
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) => {
            WhoIsDoubt = gameObject;
        });

        builder.NameAndDepth = Depth.WhoIsDoubtText;
        builder.Sprite = StorySelectionAtlas.WhoIsDoubtAnimeText;
        builder.LocalPosition = new VFPosition(370, 271, 0);

        return builder;
    }

    /// <summary>
    /// 中央エリアのチャラ画像
    /// </summary>
    /// <returns>The character image builder.</returns>
    private static IVFGameObjectBuilder CreateCharaImageBuilder() {
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) => {
            Target = gameObject;
        });

        builder.NameAndDepth = Depth.CharaImage;
        // A placeholder texture that starts at ScreenUtil.OffscreenPosition and is invisible; an
        // icon click swaps in the chosen character's image and sets alpha to 1.
        builder.Texture = new VFTexture("whiteBG.png");
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.Width = 280;
        builder.Height = 266;

        builder.AddSetting += (gameObject) => {
            // とりあえず0f。
            UITexture texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0f;
        };


        return builder;
    }

    /// <summary>
    /// 中央部疑い理由テキスト
    /// </summary>
    /// <returns>The character suspicion image builder.</returns>
    private static IVFGameObjectBuilder CreateCharaSuspicionImageBuilder() {
        VFGameObjectBuilder builder = new VFGameObjectBuilder((gameObject) => {
            Text = gameObject;
        });

        builder.NameAndDepth = Depth.CharaDoubtText;
        builder.Texture = new VFTexture("whiteBG.png");
        // y works out to -102 - 17 - 47 = -166; the reason texture stays invisible until an icon
        // is clicked.
        builder.LocalPosition = new VFPosition(-90, (-102-17-47), 0);
        builder.Width = 300;
        builder.Height = 185;

        builder.AddSetting += (gameObject) => {
            UITexture texture = gameObject.GetComponent<UITexture>();
            texture.alpha = 0f;
        };

        return builder;
    }

    /// <summary>
    /// ハイライト
    /// </summary>
    /// <returns>The character hilite icon builder.</returns>
    private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder() {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        
        builder.NameAndDepth = Depth.HiliteIcon;

        // キャラ数によってハイライトを変える
        int charNum = CharaChoiceDtoList.Count;
        if(charNum <= 3) {
            builder.Sprite = StorySelectionAtlas.LargeHiliteSelectIcon;
        }else{
            builder.Sprite = StorySelectionAtlas.SmallHiliteSelectIcon;
        }

        builder.LocalPosition = new VFPosition(370, 40.5f, 0);

        builder.HasBoxCollider = false;


        builder.AddSetting += (gameObject) => {
            // Stored for the icon click handler, which moves this sprite; unlike the center
            // images, it starts fully visible at 370, 40.5.
            HiliteIconSprite = gameObject.GetComponent<UISprite>();
            HiliteIconSprite.type = UIBasicSprite.Type.Sliced;
            HiliteIconSprite.alpha = 1f;
        };

        return builder;
    }

    // anime管理で使うやつに追加するから外だし
    private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<StorySelectionCharaChoiceDto> dtoList) {
        List<IVFGameObjectBuilder> charaBuilderList
                 = new List<IVFGameObjectBuilder>();

        int charaNum = dtoList.Count;

        // Builders keep the DTO order, and each gets the total count and its own index.
        for (int i=0; i<charaNum; i++) {
            // for文ないで charaBuilderListに追加する　選択キャラのアイコン
            charaBuilderList.Add(CreateCharaIconBuilder(dtoList[i],
                                                          charaNum,
                                                          i));
        }

        return charaBuilderList;
    }

    /// <summary>
    /// 選択キャラアイコン
    /// </summary>
    /// <returns>The chara branch icon builder.</returns>
    /// <param name="dto">Dto.</param>
    /// <param name="charaNum">Chara number.</param>
    /// <param name="charaIndex">Chara index.</param>
    private static IVFGameObjectBuilder CreateCharaIconBuilder(StorySelectionCharaChoiceDto dto,
                                                               int charaNum,
                                                               int charaIndex) {
        // Captured by the click closure below; it is set only when the builder callback runs, so
        // the handler needs the icon to have been created first.
        GameObject iconGameObject = null;

         VFButtonBuilder builder = new VFButtonBuilder((gameObject) => {
            iconGameObject = gameObject;
            CharaIconList.Add(gameObject);
        });

         builder.NameAndDepth = Depth.CharaIcon;
         builder.Texture = dto.IconFileName;
         // Every icon builder is given the same Position, x -370 and y 0.
         builder.Position = new VFPosition(-370, 0, 0);

        // OnClick
         builder.OnClick += () => {
            // 中央部キャラ画像
            UITexture texture = Target.GetComponent<UITexture>();
            texture.mainTexture = dto.ImageFileName.GetTexture();
            texture.alpha = 1f;

            // 中央部疑い理由テキスト
            UITexture questionTexture = Text.GetComponent<UITexture>();
            questionTexture.mainTexture = dto.SuspicionImageFileName.GetTexture();
            questionTexture.alpha = 1f;

            Controller.PlayTarget(Target, Text);

            // ボタン 信じるウタガウボタン
            UISprite sprite = Button.GetComponent<UISprite>();
            sprite.alpha = 1f;

            // Reveals the enter button and animates it; the button only responds once
            // IsOKButtonActive is set below.
            Controller.Play(Button);

            // ハイライトを選択アイコンの位置へ
            HiliteIconSprite.gameObject.transform.parent = scrollView.gameObject.transform;
            HiliteIconSprite.transform.localPosition = iconGameObject.transform.parent.localPosition; 

            // Enables the enter button; ChoiceNumber holds the id of the most recently clicked
            // choice when the story continues.
            IsOKButtonActive = true;
            SessionManager.Story.ChoiceNumber = dto.SelectionCharaChoiceId; //CT-448 id取得
        };

        return builder;
    }
}
