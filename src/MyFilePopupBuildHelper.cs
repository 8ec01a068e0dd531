/*
 * Shows a popup where the player picks one file thumbnail from a downloaded list and confirms it
 * as their current file. Create fetches the list through MyFileDao, then builds one builder tree:
 * mask, background, a view of the current file, two set buttons and a close button. Once the
 * background object exists, a coroutine fills a scroll view with thumbnail buttons, three to a
 * row. Tapping a thumbnail moves the selected frame and redraws the current-file view; the enabled
 * set button sends MyFileUpdateDao, stores the choice in SessionManager.MyFile and passes its file
 * name to the callback. Later handlers rely on GameObjects that AddSetting handlers capture into
 * fields, so those builders must have been created first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANNEZO.Core;

public class MyFilePopupBuildHelper {

    /// <summary>
    /// Hierarchy確認時にやりやすくするためにDepthを定義
    /// 背景＞ベース＞ステート＞画像＞タイトル＞ボタン＞フレーム
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Each builder below takes one of these members through NameAndDepth; the two set buttons
        /// differ only by their member and texture.
        /// </summary>
        Mask,
        Background,
        MyFileBackground,
        CurrentMyFileState,
        CurrentMyFileImage,
        FileTitleLabel,
        SetMyFileOnButton,
        SetMyFileOffButton,
        FileThumbNailViewBase,
        FileThumbNail,
        CurrentMyFileFrame,
        CurrentSelectedFrame,
        CloseButton,
    }

    // 現在設定中のMyFileステータスの色設定
    private const string CurrentTitleColor = "#815516";
    // 選択中MyFileステータスの色設定
    private const string ConfirmTitleColor = "#3A5D7A";
    // サムネイル一覧
    private List<MyFileThumbNailDto> MyFileThumbNailDtoList;
    // 現在選択中のサムネイル
    private MyFileThumbNailDto CurrentSelectedThumbNailDto;

    // 上下で使い分けるためDictionaryで管理
    private Dictionary<Depth, GameObject> SetMyFileButtonObjects = new Dictionary<Depth, GameObject>();

    // Update時に再構築するため
    private GameObject MyFileBackgroundObject;
    // Update時に差し替えるため
    private GameObject CurrentMyFileBaseObject;
    // Update時にフレームを再構築するため
    private GameObject ThumbNailScrollViewObject;

    // 現在選択中のフレーム Updateしたときは削除する
    private GameObject CurrentSelectedFrameObject;
    // ScrollView反映後に選択中のMyFileにフレームをのせる
    private GameObject CurrentMyFileFrameObject;

    // ×ボタン押下でPanel破棄で使う
    private bool IsRootPanelDestroy = false;

    // My Fileが変更されたときのCallback
    private System.Action<string> RankingMyFileChangeCallback;
    /// <summary>
    /// マイファイル選択フロー
    /// </summary>
    public static void Create(System.Action< string > rankingMyFileChangeCallback)
    {
        // Cleared each time the popup opens; only a press of the enabled set button sets it to
        // true again.
        SessionManager.MyFile.isUpdateRequest = false;
        // The popup is built only inside this callback, so nothing shows until the list arrives,
        // and each result gets a fresh helper with its own state.
        MyFileDao dao = new MyFileDao(
            (List<MyFileThumbNailDto> result) =>
            {
                MyFilePopupBuildHelper popUp = new MyFilePopupBuildHelper(result, rankingMyFileChangeCallback);
                popUp.CreatePanel().Create();
            });
        // Starts the request; Create returns without waiting for the popup.
        dao.Execute();
    }

    public MyFilePopupBuildHelper(List<MyFileThumbNailDto> dto, System.Action<string> rankingMyFileChangeCallback)
    {
        // Kept as given and walked later by the scroll-view coroutine, so it must not be null.
        MyFileThumbNailDtoList = dto;
        RankingMyFileChangeCallback = rankingMyFileChangeCallback;
    }

    /// <summary>
    /// 一番親のPanel
    /// </summary>
    private IVFGameObjectBuilder CreatePanel()
    {
        // Reset so that the panel's destroy condition starts out false.
        IsRootPanelDestroy = false;
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Name = "MyFilePopup";
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground());
        // Adds a condition that returns IsRootPanelDestroy, which only the close button's click
        // sets to true.
        builder.IsDestroy = builder.IsDestroy + (() => IsRootPanelDestroy);
        return builder;
    }

    private VFGameObjectBuilder CreateMask()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Mask;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.Mask;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        // Made 100 larger than the base height and width.
        builder.Height = VFSettingManager.Config.BaseHeight + 100;
        builder.Width = VFSettingManager.Config.BaseWidth + 100;
        return builder;
    }

    /// <summary>
    /// ウインドウのベース背景を作る
    /// </summary>
    private VFGameObjectBuilder CreateBackground()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = PopUpAtlas.BgPopupLarge;
        builder.LocalPosition = new VFPosition(0, 11, 0);
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateMyFileBackground());
        builder.Children.Add(CreateCloseButton());
        return builder;
    }

    /// <summary>
    /// 現在設定中のマイファイルを表示するViewを作る
    /// </summary>
    /// <returns>The my file background.</returns>
    private VFGameObjectBuilder CreateMyFileBackground()
    {
        // A stored current file with no thumbnail name gets the "not set" texture; any other gets
        // the normal current-state texture. CurrentMyFileThumbNailDto must be non-null here.
        IVFTexture fileStateTexture = (SessionManager.MyFile.CurrentMyFileThumbNailDto.ThumbNailFileName == null) ? MyFileTexture.CurrentMyFileNoSetState : MyFileTexture.CurrentMyFileState;
        // ChangeSetMyFileButton indexes SetMyFileButtonObjects, so this works only after both set
        // buttons' AddSetting handlers have stored their objects.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameobject) {
                // Swipe操作をするためのBackgroundの初期化（確定していないので選択不可にしておく）
                ChangeSetMyFileButton(false);
            });
        builder.NameAndDepth = Depth.MyFileBackground;
        builder.Texture = MyFileTexture.Background;
        builder.Children.Add(CreateCurrentMyFileBase(SessionManager.MyFile.CurrentMyFileThumbNailDto, fileStateTexture, CurrentTitleColor));
        // Both buttons share one position; ChangeSetMyFileButton keeps exactly one of them active.
        builder.Children.Add(CreateSetMyFileButton(Depth.SetMyFileOnButton, MyFileTexture.SetOn));
        builder.Children.Add(CreateSetMyFileButton(Depth.SetMyFileOffButton, MyFileTexture.SetOff));
        // Keeps the background as the parent for later rebuilds of the current-file view. It
        // starts the thumbnail coroutine through the scene controller because this class is not a
        // MonoBehaviour.
        builder.AddSetting += delegate(GameObject gameobject) {
            MyFileBackgroundObject = gameobject;
            VFSceneManager.SceneController.StartCoroutine(CreateFileThumbNailScrollViewBuilder(gameobject));
        };
        return builder;
    }



    /// <summary>
    /// 選択中のマイファイルを表示するビルダーを作成する
    /// </summary>
    /// <returns>The current my file base.</returns>
    /// <param name="dto">Dto.</param>
    private VFGameObjectBuilder CreateCurrentMyFileBase(MyFileThumbNailDto dto, IVFTexture fileStateTexture, string titleColor = null)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Name = "CurrentMyFileBase";
        builder.LocalPosition = new VFPosition(0, -84, 0);
        // An image child is added only when a thumbnail name exists, and a title label only for a
        // non-null FileTitle. The state child is always added.
        if(dto.ThumbNailFileName != null){
            builder.Children.Add(CreateCurrentMyFileImageBuilder(dto));
        }
        builder.Children.Add(CreateCurrentMyFileStateBuilder(dto, fileStateTexture));
        if (dto.FileTitle != null) {
            builder.Children.Add(CreateFileTitleLabelBuilder(dto, titleColor));
        }
        //アップデート時に差し替えるのでオブジェクトを保持する
		builder.AddSetting += delegate(GameObject gameobject) {
            // Each build overwrites this field, so only the newest base is tracked;
            // DestroyCurrentMyFileBaseObject removes it before a replacement is created.
            CurrentMyFileBaseObject = gameobject;
		};
        return builder;
    }

    /// <summary>
    /// 選択中のマイファイルの画像を作るビルダーを作る
    /// </summary>
    /// <returns>The current my file image.</returns>
    /// <param name="dto">Dto.</param>
    private VFGameObjectBuilder CreateCurrentMyFileImageBuilder(MyFileThumbNailDto dto)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CurrentMyFileImage;
        // CreateDlTexture appends ".png" when the name lacks it.
        builder.Texture = CreateDlTexture(dto.ThumbNailFileName);
        builder.LocalPosition = new VFPosition(-100, 190, 0);
        builder.Width = 106;
        builder.Height = 106;
        return builder;
    }

    /// <summary>
    /// 現在のマイファイルの状態ビルダーを作る
    /// </summary>
    /// <returns>The current my file state.</returns>
    /// <param name="dto">Dto.</param>
    private IVFGameObjectBuilder CreateCurrentMyFileStateBuilder(MyFileThumbNailDto dto, IVFTexture fileStateTexture)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CurrentMyFileState;
        builder.Texture = fileStateTexture;
        builder.LocalPosition = new VFPosition(0, 201, 0);
        return builder;
    }

    /// <summary>
    /// Files the title label builder.
    /// </summary>
    /// <returns>The title label builder.</returns>
    /// <param name="dto">Dto.</param>
    private IVFGameObjectBuilder CreateFileTitleLabelBuilder(MyFileThumbNailDto dto, string titleColor)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.FileTitleLabel;
        builder.LocalPosition = new VFPosition(57.5f, 190, 0);
        builder.Message = new VFMessage(dto.FileTitle);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        // titleColor defaults to null in CreateCurrentMyFileBase, but every call here passes one
        // of the two hex constants.
        builder.FontColor = VFStringUtil.HexToColor(titleColor);
        builder.Width = 194;
        builder.Height = 150;
        builder.Alignment = NGUIText.Alignment.Center;
        // Up to five lines fit in the 194×150 box; longer titles are clamped.
        builder.MaxLine = 5;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    /// <summary>
    /// Sets the my file button.
    /// </summary>
    /// <returns>The my file button.</returns>
    private VFButtonBuilder CreateSetMyFileButton(Depth depth, IVFTexture buttonTexture)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = depth;
        builder.Texture = buttonTexture;
        builder.LocalPosition = new VFPosition(5, -273, 0);
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += delegate() {
            // Only the On button acts on click; the Off button's IsEnabled returns false.
            if(depth == Depth.SetMyFileOnButton){
                // The flag is set and the update sent, but its callback only logs a failure. The
                // local changes below run at once, whatever the server returns.
                SessionManager.MyFile.isUpdateRequest = true;
                MyFileUpdateDao dao = new MyFileUpdateDao((bool isUpdateSuccess) => {
                    if (!isUpdateSuccess) {
                        Debug.LogError("マイファイルのアップデートに失敗しました ");
                    }
                });
                dao.Execute();

                // The On button is activated only by ChangeCurrentMyfile, after it assigns
                // CurrentSelectedThumbNailDto, so the value is non-null here.
                SessionManager.MyFile.CurrentMyFileThumbNailDto = CurrentSelectedThumbNailDto;
                ChangeSetMyFileButton(false);
                // 選択中のMyFileを反映させる
                DestroyCurrentMyFileBaseObject();
                // Rebuilt with the normal current-state texture and current title color, since the
                // selection is now the current file.
                CreateCurrentMyFileBase(CurrentSelectedThumbNailDto, MyFileTexture.CurrentMyFileState, CurrentTitleColor).Create(MyFileBackgroundObject);
                // 現在のMyFileを表示するフレームを削除
                if (CurrentMyFileFrameObject != null) {
                    // Removes the current-file frame from whichever thumbnail held it.
                    GameObject.Destroy(CurrentMyFileFrameObject);
                    CurrentMyFileFrameObject = null;
                }
                // 最初に現在のアイコンに表示する
                CreateCurrentMyFileFrameBuilder().Create(CurrentSelectedFrameObject.transform.parent.gameObject);
                // The file name passed on may be null for a file without a thumbnail; otherwise it
                // is the name the grid draws, with .png.
                string fileName = CurrentSelectedThumbNailDto.ThumbNailFileName;
                // CreateDlTexture is used only to normalize the name: "cover" becomes "cover.png",
                // and "cover.png" stays unchanged.
                RankingMyFileChangeCallback(fileName == null ? null : CreateDlTexture(fileName).FileName);
            }
        };
        builder.IsEnabled += delegate() {
            // Enabled only for the On button, so the Off button never fires its click.
            return depth == Depth.SetMyFileOnButton;
        };
        builder.Disabled = Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.AddSetting += delegate(GameObject gameobject) {
            // Dictionary.Add throws on a repeated key, so each set button may be created only once
            // per helper instance.
            SetMyFileButtonObjects.Add(depth, gameobject);
        };
        return builder;
    }

    /// <summary>
    /// Sets the my file button.
    /// </summary>
    /// <param name="isEnable">If set to <c>true</c> is enable.</param>
    private void ChangeSetMyFileButton(bool isEnable)
    {
        // Throws KeyNotFoundException if either button has not been created yet.
        SetMyFileButtonObjects [Depth.SetMyFileOnButton].SetActive(isEnable);
        SetMyFileButtonObjects [Depth.SetMyFileOffButton].SetActive(!isEnable);
    }

    /// <summary>
    /// FileのThumbNailリストを作る
    /// </summary>
    /// <returns>The file thumb nail scroll view builder.</returns>
    private IEnumerator CreateFileThumbNailScrollViewBuilder(GameObject rootPanelObject)
    {
        // マイファイルを選択するスクロールBaseを作る
        VFScrollViewBuilder builder = new VFScrollViewBuilder();
        // Puts the scroll view's depth one above PanelDepth.CommonPopup.
        builder.Depth = PanelDepth.CommonPopup.GetHashCode() + 1;
        builder.Name = "ScrollView";
        builder.LocalPosition = new VFPosition(33.2f, -40, 0);
        builder.Width = VFSettingManager.Config.BaseWidth;
        builder.Height = 247;
        builder.Softness = new Vector2(4f, 4f);
        builder.Offset = new Vector2(0, -33.2f);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        builder.AddSetting += delegate(GameObject gameobject) {
            ThumbNailScrollViewObject = gameobject;
        };
        // Created before the loop because each thumbnail button is created into
        // ThumbNailScrollViewObject, which this builder's AddSetting handler fills.
        builder.Create(rootPanelObject);

        // index counts items from 1; row and column give each item's grid cell.
        int index = 1;
        int row = 0;
        int column = 0;
        foreach (MyFileThumbNailDto dto in MyFileThumbNailDtoList) {
            // Yields one frame before items 21, 42 and so on, spreading the work over frames. For
            // example, 50 thumbnails pause before items 21 and 42.
            if (index % 21 == 0) {
                yield return null;
            }
            // DrapScrollViewのダミー背景
            IVFGameObjectBuilder scrollBackground = null;
            // One background strip per row, attached to the row's first item (index 1, 4, 7…).
            // With 7 items, index 4 leaves 3, so that row is not last; index 7 leaves 0, so it is.
            if (index % 3 == 1) {
                bool isLastRow = (MyFileThumbNailDtoList.Count - index) < 3;
                scrollBackground = CreateScrollBackground(isLastRow);
            } else {
                scrollBackground = null;
            }
            // Columns land at x = −150, −31 and 88; each row sits 109 lower.
            VFPosition position = new VFPosition((column * 119) - 150, row * (-109), 0);
            CreateOtokoFileThumbNailBuilder(dto, position, scrollBackground);
            column++;
            //中央縦３つ分終了、改行
            if (index % 3 == 0) {
                row++;
                column = 0;
            }
            index++;
        }
    }



    /// <summary>
    /// Creates the otoko file thumb nail builder.
    /// </summary>
    /// <param name="position">OtokoCharctaPos.</param>
    private void CreateOtokoFileThumbNailBuilder(MyFileThumbNailDto dto, VFPosition position, IVFGameObjectBuilder scrollBackground)
    {
        //一つ一つのウインドウ
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.FileThumbNail;
        // A null thumbnail name contributes nothing, so the name then starts with " OtokoFileId".
        builder.Name = dto.ThumbNailFileName + " OtokoFileId" + dto.OtokoFileId;
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
        builder.Width = 106;
        builder.Height = 106;
        // A null or empty name leaves the button without a texture.
        if (!string.IsNullOrEmpty(dto.ThumbNailFileName)) {
            builder.Texture = CreateDlTexture(dto.ThumbNailFileName);
        }
        // 現在のマイファイルと合致する場合はフレームを表示
        if (dto.OtokoFileId == SessionManager.MyFile.CurrentMyFileThumbNailDto.OtokoFileId) {
            builder.Children.Add(CreateCurrentMyFileFrameBuilder());
        }
        if (scrollBackground != null) {
            builder.Children.Add(scrollBackground);
        }

        // Shared by both delegates: AddSetting stores the created button, and OnClick passes it as
        // the parent for the selected frame.
        GameObject gameobject = null;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.AddSetting += delegate(GameObject childGameObject) {
            // NGUI's UIDragScrollView lets a drag that starts on the button scroll the view.
            childGameObject.AddComponent< UIDragScrollView > ();
            gameobject = childGameObject;
        };
        builder.OnClick += delegate() {
            ChangeCurrentMyfile(dto, gameobject);
        };
        builder.Create(ThumbNailScrollViewObject);
    }



    /// <summary>
    /// 現在のマイファイルを示すフレーム
    /// </summary>
    /// <returns>The current my file frame builder.</returns>
    private IVFGameObjectBuilder CreateCurrentMyFileFrameBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CurrentMyFileFrame;
        builder.Texture = MyFileTexture.CurrentMyFileFrame;
        builder.HasBoxCollider = false;
        builder.AddSetting += delegate(GameObject gameobject) {
            // Only the most recently created frame is referenced, and that is the one the set
            // button destroys.
            CurrentMyFileFrameObject = gameobject;
        };
        return builder;
    }

    /// <summary>
    /// 現在選択中のマイファイルを示すフレーム
    /// わかっているところに置いておきたいので足す
    /// </summary>
    /// <returns>The current my file frame builder.</returns>
    private IVFGameObjectBuilder CreateCurrentSelectedFrameBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.CurrentSelectedFrame;
        builder.Texture = MyFileTexture.SelectedFrame;
        builder.HasBoxCollider = false;
        builder.AddSetting += delegate(GameObject gameobject) {
            CurrentSelectedFrameObject = gameobject;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateScrollBackground(bool isLastRow)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FileThumbNailViewBase;
        // Offset 164 to the right of the row's first thumbnail. Normal strips are 109 high,
        // matching the row spacing; the last row uses 106, the thumbnail height, at a zero offset.
        builder.LocalPosition = new VFPosition(164, -1.5f, 0);
        builder.Height = 109;
        if (isLastRow) {
            builder.LocalPosition = new VFPosition(164, 0, 0);
            builder.Height = 106;
        }
        // Spans the full display width so that drags anywhere along the row reach the scroll view.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.AddSetting += delegate(GameObject gameobject) {
            gameobject.AddComponent< UIDragScrollView > ();
        };
        return builder;
    }



    /// <summary>
    /// 現在のMyFileを入れ替える
    /// </summary>
    /// <param name="dto">Dto.</param>
    /// <param name="selectedObject">Selected object.</param>
    private void ChangeCurrentMyfile(MyFileThumbNailDto dto, GameObject selectedObject)
    {
        // Tapping the thumbnail that is already selected does nothing; the null check lets the
        // first tap through.
        if (CurrentSelectedThumbNailDto != null && dto.OtokoFileId == CurrentSelectedThumbNailDto.OtokoFileId) {
            Debug.Log("同じサムネイルが選択されました");
            return;
        }
        CurrentSelectedThumbNailDto = dto;
        // 前の選択中のフレームを削除
        if (CurrentSelectedFrameObject != null) {
            GameObject.Destroy(CurrentSelectedFrameObject);
            CurrentSelectedFrameObject = null;
        }
        // 既に選択中のフレームを作る
        CreateCurrentSelectedFrameBuilder().Create(selectedObject);

        // 現在のマイファイル状態を変える
        DestroyCurrentMyFileBaseObject();

        bool isEnable = false;
        IVFTexture fileStateTexture = MyFileTexture.CurrentMyFileState;
        string titleColor = CurrentTitleColor;
        // サムネイルに設定
        if (dto.OtokoFileId != SessionManager.MyFile.CurrentMyFileThumbNailDto.OtokoFileId) {
            isEnable = true;
            fileStateTexture = MyFileTexture.CurrentMyFileConfirmState;
            titleColor = ConfirmTitleColor;
        }
        ChangeSetMyFileButton(isEnable);
        CreateCurrentMyFileBase(dto, fileStateTexture, titleColor).Create(MyFileBackgroundObject);
    }

    /// <summary>
    /// Destroies the current my file object
    /// </summary>
    private void DestroyCurrentMyFileBaseObject()
    {
        GameObject.Destroy(CurrentMyFileBaseObject);
        CurrentMyFileBaseObject = null;
    }

    /// <summary>
    /// DL組みテクスチャ生成
    /// </summary>
    private DlTexture CreateDlTexture(string filename)
    {
        // "cover" becomes "cover.png"; a name already containing ".png" is left as it is.
        return new DlTexture((filename.Contains(".png")) ? filename : (filename + ".png"));
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    /// <returns>The close button.</returns>
    private VFButtonBuilder CreateCloseButton()
    {
        // ボタンを作る
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(5, -352, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += delegate() {
            // Only sets the flag; the root panel's IsDestroy condition reads it.
            IsRootPanelDestroy = true;
        };
        return builder;
    }
}
