/*
 * Shows a judge entry popup on the my-page screen after making sure its background and entry
 * button images are on disk. SetPopupTextureList must run first: it builds the two file names from
 * the judge id into static properties, plus the texture list that Create works through. Once every
 * texture has reported, Create records when the popup was shown and builds a panel holding a mask
 * and the popup; the popup's close button runs the caller's callback and then flags the panel for
 * destruction. Pressing the entry button registers the user through a DAO, fetches the judge
 * textures held in the session, resets story state, and then either starts the story or goes to
 * the download scene first.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public class JudgeEntryPopup : IMyPagePopup
{

    /// <summary>
    /// Values passed as NameAndDepth for the popup's children.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        Background = 1,
        PopupBackground = 2,
        Label = 3,
        CheckButton = 4,
        CloseButton = 5,
    }

    public string AnnounceDeadline { get; set; }

    /// <summary>
    /// ダウンロード対象のテクスチャリストのgetter/setter
    /// </summary>
    public List<IVFTexture> TextureList { get; set; }

    /// <summary>
    /// 背景画像のファイル名
    /// ここでしか使わないのでstaticにしてます
    /// </summary>
    static public string BackgroundFileName { get; set; }

    /// <summary>
    /// 参加ボタン画像のファイル名
    /// </summary>
    static public string EntryButtonFileName { get; set; }

    /// <summary>
    /// Each texture reports exactly once: at once if it already exists, or when its download
    /// finishes, whatever the download result. The panel is built when the report count equals the
    /// list size; with two textures, the second report builds it.
    /// </summary>
    public void Create(Action afterClosePopup = null)
    {
        int count = 0;
        Action callback = () =>
        {
            count++;
            // On the final report the show time is stored as the current Unix time in string form,
            // the persistent download directory is excluded from backup, and the panel is created.
            if (count == TextureList.Count)
            {
                // このポップアップは表示済み
                MyPagePrefs.ShowedJudgeEntryPopupDateAndTime = TimeUtil.GetUnixTime().ToString();

                // バックアップ対象外に
                NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);

                CreatePanelBuilder(afterClosePopup).Create();
            }
        };

        // With no texture list, the panel is built at once and no afterClosePopup is passed on.
        if (TextureList != null)
        {

            foreach (IVFTexture texture in TextureList)
            {

                // テクスチャが存在していなかったらダウンロード
                if (!texture.IsExist)
                {
                    VFDownloadDao downloadDao = new VFDownloadDao(texture, (resorce, result) =>
                    {
                        callback();
                    });
                    downloadDao.Execute();

                }
                else
                {
                    callback();
                }
            }
        }
        else
        {
            CreatePanelBuilder().Create();
        }
    }
    /// <summary>
    /// ポップアップで表示する画像を用意
    /// </summary>
    public void SetPopupTextureList()
    {
        // Both names embed the judge id; for example, id 3 gives "bg_judge_3_entry_popup.png".
        // They are static so that CreatePopupBackground and CreateEntryButton1 can read them when
        // the panel is built.
        BackgroundFileName = "bg_judge_"  + SessionManager.Judge.JudgeId+ "_entry_popup.png";
        EntryButtonFileName = "button_judge_"+ SessionManager.Judge.JudgeId  +"_entry_start.png";

        TextureList = new List<IVFTexture>();
        TextureList.Add(new VFTexture(BackgroundFileName, VFDownloadDirectory.Persistent, SrcServer.Judge));
        TextureList.Add(new VFTexture(EntryButtonFileName, VFDownloadDirectory.Persistent, SrcServer.Judge));
    }


    /// <summary>
    /// このポップアップのパネル
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup = null)
    {
        // isExist is shared by the close action and IsDestroy, so running close makes IsDestroy
        // return true.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.MyPagePopup;
        panelBuilder.Children.Add(CreateMask());
        panelBuilder.Children.Add(CreateBackground(close, afterClosePopup));
        panelBuilder.IsDestroy += () =>
        {
            return !isExist;
        };
        return panelBuilder;
    }

    /// <summary>
    /// マスク暗くなるやつ
    /// </summary>
    /// <returns></returns>
    private VFGameObjectBuilder CreateMask()
    {
        // A sliced sprite sized by ScreenUtil's mask dimensions, centred behind the popup.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    /// ポップアップの背景部分
    /// </summary>
    /// <param name="close"></param>
    /// <returns></returns>
    private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup = null)
    {
        VFGameObjectBuilder background = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0f, +16f, 0f),
            Sprite = PopUpAtlas.BgPopupLarge,
            Animation = new PopupAnimation(),
        };
        background.Children.Add(CreatePopupBackground());
        background.Children.Add(CreateCloseButton(close, afterClosePopup));
        return background;
    }

    /// <summary>
    /// ポップアップの現在表示中の内容
    /// </summary>
    /// <returns></returns>
    private VFGameObjectBuilder CreatePopupBackground()
    {
        // Shows the downloaded background image and carries the entry button as its child.
        VFGameObjectBuilder background = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBackground,
            Position = new VFPosition(1f, 5f, 0f),
            Texture = new DlTexture(BackgroundFileName),
        };
        background.Children.Add(CreateEntryButton1());
        return background;
    }

    /// <summary>
    /// OKボタン
    /// </summary>
    /// <returns></returns>
    private VFButtonBuilder CreateEntryButton1()
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.CheckButton,
            Texture = new DlTexture(EntryButtonFileName),
            Position = new VFPosition(-1.5f, -250.2f, 0f),
            SE = ResourceSE.SE_01,
            AddSetting = (GameObject gameObject) =>
            {
                // Adds the press scale-up effect to the created button.
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                EntryExecute();
            },
        };
    }

    /// <summary>
    /// 「参加する」を押した時の処理が諸々
    /// </summary>
    private void EntryExecute()
    {
        // Counts reports for SessionManager.Judge.TextureList, not the popup's own TextureList.
        // The block below runs once the count reaches that list's size; with three textures, the
        // third report runs it.
        int count = 0;
        Action callback = () =>
        {
            // ダウンロード対象の画像かつまだダウンロードしていなかったテクスチャが、ダウンロード完了したら
            // 画面に入ってていい
            count++;

            // ダウンロード対象テクスチャ分のダウンロードが完了したら処理する
            if (count >= SessionManager.Judge.TextureList.Count)
            {
                // 監査が初回表示されたら、EntryテーブルのIsJudgeSceneDisplayを1にする
                SessionManager.Judge.IsJudgeSceneDisplay = true;

                // ストーリー画面間で持ち回る情報のリセット
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();

                // ストーリーがスタートする前に監査のシーズンIDをセット
                SessionManager.Story.SeasonId = SeasonId.Judge;

                // A stored value of 0 means no version pack download has happened yet. A value
                // older than the session's JudgeLastUpdate, for example 100 against 200, means the
                // pack has changed since. In both cases the download scene runs first with
                // StartStory as the next scene, and return skips the direct StartStory call.
                long judgeLastUpdate = DownloadPrefs.GetJudgeLastUpdate();
                // バージョンパックダウンロード未実施の場合、または
                // 前回アクセス時より後にバージョンパック更新がなされている場合は
                // バージョンパックを先に全部ダウンロードさせてからストーリーを開始させる
                if (judgeLastUpdate == 0)
                {
                    // ダウンロード画面に遷移
                    SessionManager.Download.NextSceneName = Scene.Name.StartStory.ToString();
                    Scene.InitDownload.Move();
                    return;
                }
                else if (judgeLastUpdate < SessionManager.Download.JudgeLastUpdate)
                {
                    SessionManager.Download.NextSceneName = Scene.Name.StartStory.ToString();
                    Scene.InitDownload.Move();
                    return;
                }

                // ストーリー画面の開始
                StoryManager.StartStory();
            }
        };

        // 参加処理の実行フラグを立てる
        SessionManager.Judge.EntryExecuteFlag = true;

        // 該当ユーザーの判定DBへ登録
        JudgeEntryDao judgeEntryDao = new JudgeEntryDao((result) =>
        {
            // ダウンロード対象の画像かつまだダウンロードしていないなら、ダウンロード
            foreach (IVFTexture texture in SessionManager.Judge.TextureList)
            {
                // This only runs after the entry DAO reports back. Existing textures report at
                // once, and missing ones report after their download finishes.
                if (!texture.IsExist)
                {
                    VFDownloadDao downloadDao = new VFDownloadDao(texture, (resorce, ret) =>
                    {
                        callback();
                    });
                    downloadDao.Execute();
                }
                else
                {
                    callback();
                }
            }

            // ダウンロード対象がなければそのまま開始
            if (SessionManager.Judge.TextureList.Count == 0)
            {
                // Without this call, an empty list would never reach callback, because the loop
                // above makes no reports.
                callback();
            }
        });
        judgeEntryDao.Execute();
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    /// <param name="close"></param>
    /// <returns></returns>
    private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup = null)
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(+5f, -367f, 0f),
            SE = ResourceSE.SE_02,
            AddSetting = (GameObject gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                // The caller's callback runs before close flags the panel for destruction.
                if (afterClosePopup != null)
                {
                    afterClosePopup();
                }
                close();
            },
        };
    }
}
