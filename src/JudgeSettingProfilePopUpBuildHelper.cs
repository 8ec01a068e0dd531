/*
 * Builds a profile-edit popup in which the user picks a birth date from a date picker, chooses a
 * job from a scrolling list and types a job detail, then submits them. Create stores the given
 * profile in static state, starts loading an NG word list in a coroutine when none is loaded, and
 * builds a panel holding a mask and the popup body. Labels, button textures and the enabled state
 * read that shared Profile inside UpdateText, UpdateTexture and IsEnabled callbacks, so edits from
 * the picker, the list and the input field can show without rebuilding. The OK button validates,
 * copies values to SessionManager.CommentSend, runs an UpdateProfileDao and closes the panel
 * through a captured flag that IsDestroy reports.
 */
using UnityEngine;

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using LANNEZO.Core;

public static class JudgeSettingProfilePopUpBuildHelper
{

    #region 定義

    //NGワード取得時の文字コード
    private const String SYS_CHAR_SET = "UTF-8";

    private enum Depth
    {
        Mask,
        PopupBackground,
        PopUpInside,
        ProfilePopUpText,
        Charm,
        Button,
        CloseButton,
        OKButton,
        Label,
        JobInfoSelect,
        JobInfoInput,
        ScrollViewParent,
    }

    /// <summary>
    /// Keys passed to GetString when reading the date picker's JSON result in
    /// CreateDatePickerBuilder.
    /// </summary>
    private enum JsonKey
    {
        year,
        month,
        day
    }

    /// <summary>
    /// Values passed as NameAndDepth to the background, buttons, labels and separator lines inside
    /// the job scroll list.
    /// </summary>
    private enum ScrollKey
    {
        Background,
        Button,
        Label,
    }

    /// <summary>
    /// Shared by every builder and callback in this class: Create replaces it, so callbacks still
    /// held by an earlier popup also see the new profile.
    /// </summary>
    private static SettingProfileDto Profile { get; set; }

    /// <summary>
    /// Set to false when the job list opens and to true when a job is picked; the list's IsDestroy
    /// returns it, and the job name label only refreshes while it is true.
    /// </summary>
    private static Boolean IsDestroyScroll { get; set; }

    //CSVReaderのインスタンス
    private static CSVReader CsvReader { get; set; }

    // NGワードリスト
    private static IList<String> NgWordList = null;
    #endregion

    /// <summary>
    /// POPUPの構築
    /// </summary>
    /// <param name="profile">profile情報</param>
    public static void Create(SettingProfileDto profile)
    {
        // A null argument becomes an empty DTO; its birth fields are then null, so
        // CheckBirthdayInput returns false and the popup starts with blank dates.
        Profile = profile ?? new SettingProfileDto();
        // The load runs as a coroutine and is not awaited, so the panel is built at once; a list
        // that loaded empty triggers another load on the next Create.
        if (NgWordList == null || NgWordList.Count == 0)
        {
            // NGワードの読み込みが完了していない場合
            VFSceneManager.SceneController.StartCoroutine(LoadNgWordText());
        }

        CreatePanel().Create();
    }

    /// <summary>
    /// The panel's IsDestroy returns a local flag that only the close action sets; both the OK and
    /// close buttons receive that action, so the panel reports destruction only after one of them
    /// calls it.
    /// </summary>
    private static IVFPanelBuilder CreatePanel()
    {
        VFPanelBuilder vfBuilder = new VFPanelBuilder();

        vfBuilder.NameAndDepth = PanelDepth.CommentSendPopUp;

        vfBuilder.Children.Add(CreateMaskBuilder());

        // ポップアップの編集が完了したかどうか
        Boolean isPanelDestroy = false;
        vfBuilder.Children.Add(CreateProfileEditBuilder(() =>
            {
                isPanelDestroy = true;
            }));
        vfBuilder.IsDestroy += () =>
        {
            return isPanelDestroy;
        };

        return vfBuilder;
    }

    #region ポップアップ作成処理
    /// <summary>
    /// Mask用GameObject情報作成
    /// </summary>
    /// <returns>Mask用GameObject情報</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Sized to ScreenUtil's mask dimensions and added as the panel's first child, before the
        // popup body.
        VFGameObjectBuilder vfBuilder = new VFGameObjectBuilder();
        vfBuilder.NameAndDepth = Depth.Mask;
        vfBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        vfBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        vfBuilder.Height = ScreenUtil.MaskHeight;
        vfBuilder.Width = ScreenUtil.MaskWidth;
        return vfBuilder;
    }

    /// <summary>
    /// プロフィール編集ポップアップ情報生成処理
    /// </summary>
    /// <returns>プロフィール編集ポップアップ情報</returns>
    private static VFGameObjectBuilder CreateProfileEditBuilder(Action close)
    {
        // The three birth backgrounds each come right before their label, whose position and width
        // match them; all three backgrounds open the same date picker. The OK and close buttons
        // share the one close action passed in from CreatePanel.
        VFGameObjectBuilder vfBuilder = new VFGameObjectBuilder();

        vfBuilder.NameAndDepth = Depth.PopupBackground;
        vfBuilder.Texture = JudgeCommentSendTexture.ProfilePopUpBackground;
        vfBuilder.Position = new VFPosition(0, 20, 0);

        // アニメーション情報を設定
        vfBuilder.Animation = new PopupAnimation();

        //キャラクタAll作成処理
        vfBuilder.Children.Add(CreateCharmObjectBuilder());
        vfBuilder.Children.Add(CreateProfilePopupTextBuilder());
        vfBuilder.Children.Add(CreateJobInfoInputBuilder());

        vfBuilder.Children.Add(CreateSettingButtonBuilder(close));
        vfBuilder.Children.Add(CreateCloseButton(close));

        //生年月日(年)作成
        vfBuilder.Children.Add(CreateBirthBackgroundBuilder(100, new VFPosition(-95, 110, 0)));
        vfBuilder.Children.Add(CreateBirthYearLabelBuilder());
        //生年月日(月)作成
        vfBuilder.Children.Add(CreateBirthBackgroundBuilder(60, new VFPosition(10, 110, 0)));
        vfBuilder.Children.Add(CreateBirthMonthLabelBuilder());
        //生年月日(日)作成
        vfBuilder.Children.Add(CreateBirthBackgroundBuilder(60, new VFPosition(93, 110, 0)));
        vfBuilder.Children.Add(CreateBirthDayLabelBuilder());

        //職業選択作成
        vfBuilder.Children.Add(CreateSelectJobBackgroundBuilder());


        return vfBuilder;
    }

    /// <summary>
    /// キャラクター作成処理(ヒーロー)
    /// </summary>
    /// <returns>キャラクター情報</returns>
    private static IVFGameObjectBuilder CreateCharmObjectBuilder()
    {
        // The pivot is set to Top once the object exists, so the local y of 211 places the
        // sprite's top edge rather than its centre.
        VFGameObjectBuilder vfBuilder = new VFGameObjectBuilder(gameObject =>
        {
            UIWidget widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        });

        vfBuilder.NameAndDepth = Depth.Charm;
        vfBuilder.Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft;
        vfBuilder.LocalPosition = new VFPosition(-147.5f, 211, 0);

        // アニメーション情報を設定
        vfBuilder.Animation = new CharmRightAnimation();

        return vfBuilder;
    }

    /// <summary>
    /// 生年月日(年・月・日)背景情報生成処理
    /// </summary>
    /// <param name="width">背景幅</param>
    /// <param name="position">背景位置</param>
    /// <returns>生年月日背景情報</returns>
    private static IVFGameObjectBuilder CreateBirthBackgroundBuilder(
        Int32 width, VFPosition position)
    {
        // Every background opens a date picker that fills year, month and day together, so tapping
        // the year, month or day box does the same thing.
        VFButtonBuilder vfBuilder = new VFButtonBuilder();

        vfBuilder.NameAndDepth = Depth.Button;
        vfBuilder.Position = position;
        vfBuilder.Width = width;
        vfBuilder.Texture = JudgeCommentSendTexture.EditPullDown;
        vfBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        vfBuilder.AddSetting += (gameobject) =>
        {
            UITexture tex = gameobject.GetComponent<UITexture>();
            // NGUI borders run left, bottom, right, top: the left 5 and right 27 pixels of the
            // pull-down texture keep their size while the middle stretches to the given width.
            tex.border = new Vector4(5, 0, 27, 0);
        };

        //ポップアップ作成処理：カレンダー
        vfBuilder.OnClick += () =>
        {
            CreateDatePickerBuilder().Create();
        };

        return vfBuilder;
    }

    /// <summary>
    /// 生年月日(年)ラベル情報生成処理
    /// </summary>
    /// <returns>生年月日(年)ラベル情報</returns>
    private static IVFGameObjectBuilder CreateBirthYearLabelBuilder()
    {
        // The first Message is set only when all three birth parts pass CheckBirthdayInput, and
        // UpdateText returns null otherwise; a partly filled date therefore shows no text in any
        // of the three labels.
        VFLabelBuilder vfBuilder = new VFLabelBuilder();

        vfBuilder.NameAndDepth = Depth.Label;

        if (CheckBirthdayInput())
        {
            vfBuilder.Message = new VFMessage(Profile.BirthYear);
        }
        vfBuilder.FontSize = 18;
        vfBuilder.Position = new VFPosition(-106.5f, 110, 0);
        vfBuilder.Width = 100;
        vfBuilder.Height = 18;

        vfBuilder.UpdateText += () =>
        {
            if (!CheckBirthdayInput())
            {
                return null;
            }
            return new VFMessage(Profile.BirthYear);
        };

        return vfBuilder;
    }

    /// <summary>
    /// 生年月日(月)ラベル情報生成処理
    /// </summary>
    /// <returns>生年月日(月)ラベル情報</returns>
    private static IVFGameObjectBuilder CreateBirthMonthLabelBuilder()
    {
        // Same rule as the year label: text appears only while the whole date passes
        // CheckBirthdayInput.
        VFLabelBuilder vfBuilder = new VFLabelBuilder();

        vfBuilder.NameAndDepth = Depth.Label;

        if (CheckBirthdayInput())
        {
            vfBuilder.Message = new VFMessage(Profile.BirthMonth);
        }
        vfBuilder.FontSize = 18;
        vfBuilder.Position = new VFPosition(0.5f, 110, 0);
        vfBuilder.Width = 60;
        vfBuilder.Height = 18;

        vfBuilder.UpdateText += () =>
        {
            if (!CheckBirthdayInput())
            {
                return null;
            }
            return new VFMessage(Profile.BirthMonth);
        };

        return vfBuilder;
    }

    /// <summary>
    /// 生年月日(日)ラベル情報生成処理
    /// </summary>
    /// <returns>生年月日(日)ラベル情報</returns>
    private static IVFGameObjectBuilder CreateBirthDayLabelBuilder()
    {
        // Same rule as the year label: text appears only while the whole date passes
        // CheckBirthdayInput.
        VFLabelBuilder vfBuilder = new VFLabelBuilder();

        vfBuilder.NameAndDepth = Depth.Label;

        if (CheckBirthdayInput())
        {
            vfBuilder.Message = new VFMessage(Profile.BirthDay);
        }
        vfBuilder.FontSize = 18;
        vfBuilder.Position = new VFPosition(82, 110, 0);
        vfBuilder.Width = 60;
        vfBuilder.Height = 18;

        vfBuilder.UpdateText += () =>
        {
            if (!CheckBirthdayInput())
            {
                return null;
            }
            return new VFMessage(Profile.BirthDay);
        };

        return vfBuilder;
    }

    /// <summary>
    /// カレンダー情報生成処理
    /// </summary>
    /// <returns>カレンダー情報</returns>
    private static IVFGameObjectBuilder CreateDatePickerBuilder()
    {
        // A fresh picker is built on every tap; its callback writes all three birth fields at
        // once.
        DatePickerBuilder datePickerBuilder = new DatePickerBuilder();

        // ポップアップ：DatePickerの結果を格納
        datePickerBuilder.Callback += (result, json) =>
        {
            // 日付以外の部分をタップした場合は無視する
            if (!result) return;

            // A key missing from the JSON gives an empty string, which fails CheckBirthdayInput,
            // so the labels clear and the OK button goes off.
            Profile.BirthYear = json.GetString(JsonKey.year, String.Empty);
            Profile.BirthMonth = json.GetString(JsonKey.month, String.Empty);
            Profile.BirthDay = json.GetString(JsonKey.day, String.Empty);
        };

        return datePickerBuilder;
    }

    /// <summary>
    /// 職業選択背景生成処理
    /// </summary>
    /// <returns>職業選択背景情報</returns>
    private static IVFGameObjectBuilder CreateSelectJobBackgroundBuilder()
    {
        // Clicking opens the job list under vfBuilder.Parent as it is at click time; the list is
        // not a child of this button.
        VFButtonBuilder vfBuilder = new VFButtonBuilder();

        vfBuilder.NameAndDepth = Depth.Button;
        vfBuilder.Position = new VFPosition(0, -5, 0);
        vfBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        vfBuilder.Texture = JudgeCommentSendTexture.EditPullDown;
        vfBuilder.Width = 228;
        vfBuilder.AddSetting += (gameobject) =>
        {
            UITexture tex = gameobject.GetComponent<UITexture>();
            tex.border = new Vector4(5, 0, 27, 0);
        };

        vfBuilder.Children.Add(CreateSelectJobNameLabelBuilder());

        vfBuilder.OnClick += () =>
        {
            // Reset before Create; if a previous pick had left it true, the new list's IsDestroy
            // would report destruction straight away.
            IsDestroyScroll = false;
            CreateScrollViewParentBuilder().Create(vfBuilder.Parent);
        };
        return vfBuilder;
    }

    /// <summary>
    /// 職種名ラベル生成処理
    /// </summary>
    /// <returns>タイトル情報</returns>
    private static IVFGameObjectBuilder CreateSelectJobNameLabelBuilder()
    {
        // Shows the selected job's name on creation; afterwards UpdateText returns a name only
        // once a job has been picked in the list.
        VFLabelBuilder builder = new VFLabelBuilder();

        builder.NameAndDepth = Depth.Label;
        builder.FontSize = 22;
        builder.Height = 22;
        builder.Width = 220;

        if (Profile.SelectJob != null)
        {
            builder.Message = new VFMessage(Profile.SelectJob.JobName);
        }

        builder.UpdateText += () =>
        {
            if (!IsDestroyScroll || Profile.SelectJob == null)
            {
                return null;
            }

            return new VFMessage(Profile.SelectJob.JobName);
        };

        return builder;
    }

    /// <summary>
    /// スクロールビュー親情報を作成
    /// </summary>
    /// <returns>メッセージリスト表示エリア情報</returns>
    private static IVFGameObjectBuilder CreateScrollViewParentBuilder()
    {
        // Placed 140 units below its parent; IsDestroy returns IsDestroyScroll, so picking a job
        // removes this list.
        VFGameObjectBuilder vfBuilder = new VFGameObjectBuilder();

        vfBuilder.LocalPosition = new VFPosition(0, -140, 0);
        vfBuilder.NameAndDepth = Depth.ScrollViewParent;
        vfBuilder.Children.Add(CreatePopUpScrollBuilder());

        vfBuilder.IsDestroy += () => IsDestroyScroll;

        return vfBuilder;
    }


    /// <summary>
    /// ポップアップスクロールビュー情報を作成
    /// </summary>
    /// <returns>ポップアップスクロールビュー情報</returns>
    private static IVFGameObjectBuilder CreatePopUpScrollBuilder()
    {
        // The scroll position is reset right after creation so the list starts at its top.
        VFScrollViewBuilder vfBuilder
            = new VFScrollViewBuilder(gameobject =>
            {
                gameobject.GetComponent<UIScrollView>().ResetPosition();
            });

        vfBuilder.NameAndDepth = PanelDepth.CommentSendPopUpScrollView;
        vfBuilder.Width = 234;
        vfBuilder.Height = 300;

        //スクロールバーの無効化
        vfBuilder.DisableDragIfFits = true;
        vfBuilder.DragEffect = UIScrollView.DragEffect.Momentum;

        //スクロールバーを表示させないために定義
        vfBuilder.Offset = new Vector2(0.0f, 0.0f);

        // Declared outside the loop so it ends equal to JobList.Count, which sizes the background:
        // 5 jobs give buttons at y 0, -35, -70, -105, -140 and a background 175 high.
        Int32 i = 0;
        // 職種リスト情報格納
        for (i = 0; i < Profile.JobList.Count; i++)
        {
            vfBuilder.Children.Add(CreateSelectButtonBuilder(i));
        }

        // Added after the buttons as the scroll view's last child.
        vfBuilder.Children.Add(CreateSelectBgBuilder(i));
        return vfBuilder;
    }

    /// <summary>
    /// セレクト背景情報作成処理
    /// </summary>
    /// <param name="lastIndex">選択項目数</param>
    /// <returns>セレクト背景情報</returns>
    private static IVFGameObjectBuilder CreateSelectBgBuilder(Int32 lastIndex)
    {
        VFGameObjectBuilder vfBuilder = new VFGameObjectBuilder();

        vfBuilder.NameAndDepth = ScrollKey.Background;
        vfBuilder.Texture = JudgeCommentSendTexture.ScrollBackground;
        vfBuilder.Width = 228;
        // 35 units per item, matching each button's height; an empty job list gives a height of 0.
        vfBuilder.Height = 35 * lastIndex;
        vfBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        vfBuilder.AddSetting += (gameobject) =>
        {
            UITexture tex = gameobject.GetComponent<UITexture>();
            // A 10-pixel border on all four sides stays unstretched when the texture is sliced to
            // the list size.
            tex.border = new Vector4(10, 10, 10, 10);
        };

        return vfBuilder;
    }

    /// <summary>
    /// セレクトボタン情報作成処理
    /// </summary>
    /// <param name="index">選択肢index</param>
    /// <returns>セレクトボタン情報</returns>
    private static IVFGameObjectBuilder CreateSelectButtonBuilder(Int32 index)
    {
        VFButtonBuilder vfBuilder = new VFButtonBuilder();

        vfBuilder.NameAndDepth = ScrollKey.Button;
        vfBuilder.Width = 228;
        vfBuilder.Height = 35;
        // Buttons stack downward 35 units apart, e.g. index 3 sits at y -105.
        vfBuilder.Position = new VFPosition(0, -35 * index, 0);


        //職種表示ラベル情報生成
        vfBuilder.Children.Add(CreateSelectLabelBuilder(index));
        // Every item except the last gets a separator line, e.g. with 4 jobs only indices 0 to 2
        // get one.
        if (index + 1 < Profile.JobList.Count)
        {
            vfBuilder.Children.Add(CreateWhiteLineBuilder());
        }

        //メニュー情報Indexをポップアップ変数に格納
        vfBuilder.OnClick += () =>
        {
            // Setting the flag both removes the list through its IsDestroy and lets the job name
            // label refresh; index is captured per call, so each button stores its own job.
            IsDestroyScroll = true;
            Profile.SelectJob = Profile.JobList[index];
        };
        return vfBuilder;
    }

    /// <summary>
    /// セレクトラベル情報作成処理
    /// </summary>
    /// <param name="index">選択肢index</param>
    /// <returns>セレクトラベル情報</returns>
    private static IVFGameObjectBuilder CreateSelectLabelBuilder(Int32 index)
    {
        VFLabelBuilder vfBuilder = new VFLabelBuilder();

        vfBuilder.NameAndDepth = ScrollKey.Label;
        vfBuilder.Message = new VFMessage(Profile.JobList[index].JobName);
        vfBuilder.FontSize = 20;
        vfBuilder.Height = 20;

        return vfBuilder;
    }

    /// <summary>
    /// 仕切線情報作成処理
    /// </summary>
    /// <returns>仕切線情報</returns>
    private static IVFGameObjectBuilder CreateWhiteLineBuilder()
    {
        VFGameObjectBuilder vfBuilder = new VFGameObjectBuilder();

        vfBuilder.NameAndDepth = ScrollKey.Label;
        vfBuilder.Texture = new VFTexture("whiteBG.png", null, null);
        vfBuilder.LocalPosition = new VFPosition(0, -16f, 0);
        vfBuilder.Width = 220;
        vfBuilder.Height = 1;

        return vfBuilder;
    }


    /// <summary>
    /// 職業詳細入力枠生成処理
    /// </summary>
    /// <returns>職業詳細入力枠情報</returns>
    private static IVFGameObjectBuilder CreateJobInfoInputBuilder()
    {
        // Holds at most 10 characters on one line; text entered here goes to Profile.JobDetail on
        // every change and is checked again by ValidateJobInfo when OK is pressed.
        VFInputBuilder vfBuilder = new VFInputBuilder();
        vfBuilder.LocalPosition = new VFPosition(0, -97, 0);
        vfBuilder.NameAndDepth = Depth.JobInfoInput;
        vfBuilder.Width = 220;
        vfBuilder.Height = 18;
        vfBuilder.FontSize = 18;
        vfBuilder.CharacterLimit = 10;
        vfBuilder.MaxLine = 1;
        vfBuilder.CaretColor = Color.gray;
        vfBuilder.SelectionColor = Color.white;

        if (!String.IsNullOrEmpty(Profile.JobDetail))
        {
            vfBuilder.Message = new VFMessage(Profile.JobDetail);
        }

        //職種入力の値格納
        vfBuilder.OnChange += message => Profile.JobDetail = message.Message;

        return vfBuilder;
    }

    /// <summary>
    /// 設定確認ボタン生成処理
    /// </summary>
    /// <param name="close">ポップアップを閉じる関数</param>
    /// <returns>設定確認ボタン情報</returns>
    private static IVFGameObjectBuilder CreateSettingButtonBuilder(Action close)
    {
        // The starting texture depends only on the birth date; UpdateTexture and IsEnabled later
        // also require a selected job.
        VFButtonBuilder vfBuilder = new VFButtonBuilder();

        vfBuilder.NameAndDepth = Depth.OKButton;

        if (CheckBirthdayInput())
        {
            vfBuilder.Texture = JudgeCommentSendTexture.SettingButtonOn;
        }
        else
        {
            vfBuilder.Texture = JudgeCommentSendTexture.SettingButtonOff;
        }

        vfBuilder.LocalPosition = new VFPosition(5.0f, -192, 0);
        vfBuilder.SE = ResourceSE.SE_01;
        vfBuilder.Disabled = Color.white;
        vfBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        //ボタン押下イベント
        vfBuilder.OnClick = () =>
        {
            // 生年月日が未選択
            if (!CheckBirthdayInput())
            {
                // The alert is shown and the popup stays open, since close is not reached.
                PopupBuildHelper.CreateCommonAlertPopup(Message.UserBirthdayArea);
                return;
            }

            // Only the first error is shown in the alert below, though the NG word check can add
            // several.
            List<String> errorList = ValidateJobInfo(Profile.JobDetail);
            if (errorList.Count == 0)
            {
                // 何もエラーがなければ
                SessionManager.CommentSend.Job = Profile.SelectJob;
                // The three strings are joined without padding: "1990", "1", "5" gives "199015",
                // while "1990", "01", "05" gives "19900105", so the result's format depends on
                // what the date picker returns.
                SessionManager.CommentSend.BirthDate = Profile.BirthYear + Profile.BirthMonth + Profile.BirthDay;

                // Job is set the same way in every branch; JobDetail becomes an empty string when
                // the profile holds null or empty.
                if (!String.IsNullOrEmpty(Profile.JobDetail))
                {
                    SessionManager.CommentSend.Job = Profile.SelectJob;
                    SessionManager.CommentSend.JobDetail = Profile.JobDetail;
                }
                else
                {
                    SessionManager.CommentSend.Job = Profile.SelectJob;
                    SessionManager.CommentSend.JobDetail = String.Empty;
                }

                // The result is handed to the finish popup when the DAO calls back; close runs
                // right after Execute without waiting for it.
                UpdateProfileDao dao = new UpdateProfileDao(result =>
                    {
                        JudgeSettingProfileFinishPopUpBuildHelper.Create(result);
                    });
                dao.Execute();
            }
            else
            {
                // The alert is shown and the popup stays open for correction.
                PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errorList[0]));
                return;
            }

            // ポップアップを削除
            close();
        };

        // 設定完了ボタンを無効にするを判定する処理
        vfBuilder.IsEnabled += () =>
        {
            // A valid birth date and a selected job are needed; the job detail text has no effect
            // on whether the button is enabled.
            return CheckBirthdayInput() && Profile.SelectJob != null;
        };

        // 設定完了ボタンの表示処理
        vfBuilder.UpdateTexture += () =>
        {
            // Uses the same condition as IsEnabled, so the "on" texture shows only while the
            // button can be pressed.
            if (!CheckBirthdayInput() || Profile.SelectJob == null)
            {
                return JudgeCommentSendTexture.SettingButtonOff;
            }

            return JudgeCommentSendTexture.SettingButtonOn;
        };

        return vfBuilder;
    }

    /// <summary>
    /// 職業・誕生日ポップアップ/職業ポップアップの閉じるボタン情報作成
    /// </summary>
    /// <param name="close">ポップアップを閉じる関数</param>
    /// <returns>閉じるボタン情報</returns>
    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        // Clicking calls the shared close action and saves nothing, so edits to Profile go no
        // further than that object.
        VFButtonBuilder vfBuilder = new VFButtonBuilder();

        vfBuilder.NameAndDepth = Depth.CloseButton;
        vfBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
        vfBuilder.Position = new VFPosition(0, -278, 0);
        vfBuilder.SE = ResourceSE.SE_02;
        vfBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        vfBuilder.OnClick += close;

        return vfBuilder;
    }

    /// <summary>
    /// ポップアップテキスト情報生成処理
    /// </summary>
    /// <returns>ポップアップテキスト情報</returns>
    private static IVFGameObjectBuilder CreateProfilePopupTextBuilder()
    {
        // The text texture is chosen once from the birth date at build time; with no update
        // callback it does not change while the popup is open.
        VFGameObjectBuilder vfBuilder = new VFGameObjectBuilder();

        vfBuilder.NameAndDepth = Depth.ProfilePopUpText;
        vfBuilder.LocalPosition = new VFPosition(2, 203, 0);

        if (CheckBirthdayInput())
        {
            vfBuilder.Texture = JudgeCommentSendTexture.ProfilePopUpTextChange;
        }
        else
        {
            vfBuilder.Texture = JudgeCommentSendTexture.ProfilePopUpTextBlank;
        }

        return vfBuilder;
    }
    #endregion

    /// <summary>
    /// Builds the file path under the streaming assets folder, waits for CSVReader to load it as
    /// UTF-8, then stores its data; until then NgWordList keeps its earlier value.
    /// </summary>
    private static IEnumerator LoadNgWordText()
    {
        String ng_word_filepath = Path.Combine(Application.streamingAssetsPath, "ng_word.txt");
        CsvReader = new CSVReader();
        yield return VFSceneManager.SceneController.StartCoroutine(CsvReader.NGWordLoad(ng_word_filepath, SYS_CHAR_SET));
        NgWordList = CsvReader.GetCSVData();
    }

    /// <summary>
    /// 職業・誕生日の入力値検証を行う。
    /// （勤務先名は10文字以下にすることを検証し、禁止文字判定を行う。）
    /// </summary>
    /// <param name="jobInfo">勤務先名</param>
    /// <returns>多言語対応していないエラー文のリスト</returns>
    private static List<String> ValidateJobInfo(String jobInfo)
    {
        // エラー情報リスト
        List<String> errorList = new List<String>();

        // Null counts as an empty string, which passes all three checks and yields an empty error
        // list.
        if (jobInfo == null)
        {
            jobInfo = String.Empty;
        }

        // The class rejects backslash, half-width and full-width spaces, regex metacharacters such
        // as ^ . $ * ? ( ) [ ] { } + -, and , : ; _ & # ' and the double quote; the | separators
        // are themselves members of the class, so a pipe is rejected too.
        String strFilter = @"[\\ |　|\^|\.|\$|\*|\?|\||\(|\)|\[|\]|\{|\}|\+|\-|,|:|;|_|\&|#|'|""]";

        // The checks run in order and stop at the first failing one, e.g. an 11-character value
        // gets only the length error even if it also holds a rejected character.
        if (jobInfo.Length > 10)
        {
            errorList.Add("職業詳細は10文字以内で入力してください");
        }
        else if (Regex.IsMatch(jobInfo, strFilter))
        {
            // 特殊文字 NG
            errorList.Add("職業詳細に特殊な文字が含まれています");
        }
        else
        {
            // Each NG word is searched for as a substring, and each match adds its own error, so
            // two matching words give two entries.
            AotSafe.ForEach(NgWordList, ng_word =>
            {
                // NGワード NG
                if (jobInfo.IndexOf(ng_word) > -1)
                {
                    errorList.Add("職業詳細にNGワードが含まれています");
                }
            });
        }

        return errorList;
    }

    /// <summary>
    /// All three parts must parse as integers and differ from zero, e.g. year "1990", month "0",
    /// day "5" fails on the month and null or empty parts fail to parse.
    /// </summary>
    private static Boolean CheckBirthdayInput()
    {
        Int32 year, month, day;
        return 
            Int32.TryParse(Profile.BirthYear, out year) && year != 0 &&
            Int32.TryParse(Profile.BirthMonth, out month) && month != 0 &&
            Int32.TryParse(Profile.BirthDay, out day) && day != 0;
    }


}
