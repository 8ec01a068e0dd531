/*
 * Shows a queue of CommentDto entries one at a time in a text box near the bottom of the screen,
 * then calls the caller's callback once the last one has faded out. Create builds one panel whose
 * child is a per-comment parent object. Tapping a screen-wide button destroys that parent, and its
 * AfterDestroy increments Index and builds the next parent from the next list entry.
 * CurrentStatus, Timer, Index and IsDestroy are shared by all these builders: the text box Update
 * drives the fade from CurrentStatus and Timer, and setting IsDestroy ends the panel. The button
 * only accepts taps after the typewriter text for the current comment has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

/// <summary>
/// コメントの挿入を管理するクラス.
/// </summary>
public class CommentSearchEffect : ISearchEffect {

    /// <summary> 階層. </summary>
    private enum Depth {
        CommentCharaLwfFileName,
        CommentBase,
        CommentNameLine,
        CommentMessage,
        CommentButton,
    }

    /// <summary> フェードにかかる時間. </summary>
    private const float WaitTime = 0.2f;

    /// <summary>
    /// Height of the text box base. 66.5, half of this value, is added to ScreenUtil.BodyAreaBottom
    /// when the box is positioned.
    /// </summary>
    private const int BackgroundHeight = 133;

    /// <summary> コメント情報. </summary>
    public IList<CommentDto> CommentList {
        get { return _CommentList; }
    }

    /// <summary>
    /// Created empty, and the getter returns this same list, so callers add their comments to it
    /// before calling Create.
    /// </summary>
    private IList<CommentDto> _CommentList = new List<CommentDto>();

    /// <summary>
    /// Always false for this effect.
    /// </summary>
    public bool IsMaskDestroy {
        get { return false; }
    }

    /// <summary> 現在の状態. </summary>
    private Status CurrentStatus;

    /// <summary> 経過時間. </summary>
    private float Timer;

    /// <summary> コメントのインデックス. </summary>
    private int Index;

    /// <summary> 削除フラグ. </summary>
    private bool IsDestroy = false;


    public void Create(Action callback) {
        // With nothing to show, no panel is built and the callback runs at once, so callers get
        // the callback in every case.
        if (this.CommentList == null || this.CommentList.Count == 0) {
            callback();
            return;
        }
        this.CreatePanel(callback).Create();
    }

    /// <summary> コメントの表示を作成するメソッド。 </summary>
    /// <param name="callback"> 実行後に呼ぶメソッド.</param>
    private IVFPanelBuilder CreatePanel(Action callback) {
        // Resets the shared state so a repeated Create starts again at the first comment with a
        // fade-in. The parent builder reads CommentList[Index] while it is being built, so Index
        // must be set before it is created.
        this.Index = 0;
        this.CurrentStatus = Status.BlendIn;
        this.IsDestroy = false;

        VFPanelBuilder builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.FeelingPopup,
            Children = {
                this.CreateParentBuilder()
            },
            IsDestroy = () => {
                // Becomes true only when the last comment's fade-out completes in the text box
                // Update. AfterDestroy then hands control back through callback.
                return this.IsDestroy;
            },
            AfterDestroy = () => {
                callback();
            }
        };
        return builder;
    }

    /// <summary> コメント一件分の親を作成するメソッド. </summary>
    /// <returns> コメント一件分のビルダー. </returns>
    private IVFGameObjectBuilder CreateParentBuilder() {
        // Per-comment flag captured by endCallback. The button calls it to destroy only this
        // comment's parent, not the whole panel.
        bool isDestroy = false;
        Action endCallback = () => { isDestroy = true; };

        VFGameObjectBuilder builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.CommentBase,
            Children = {
                this.CreateCommentBuilder(),
                this.CreateButtonBuilder(endCallback),
            },
            IsDestroy = () => {
                return isDestroy;
            },
        };
        // Index is incremented before building so the new children read the next entry. The button
        // calls endCallback only while Index < Count - 1, so the new Index stays in range.
        // Example: with 3 comments, taps at Index 0 and 1 move on, and the tap at Index 2 starts
        // the fade-out instead.
        builder.AfterDestroy += () => {
            this.Index++;
            this.CreateParentBuilder().Create(builder.Parent);
        };
        return builder;
    }

    /// <summary> コメント部分の生成メソッド. </summary>
    /// <returns> コメント部分のビルダー. </returns>
    private IVFGameObjectBuilder CreateCommentBuilder() {
        // Timer is shared, so each new comment restarts it. CurrentStatus is not reset here. The
        // first comment starts in BlendIn from CreatePanel, while later ones find it Idle, and
        // their texture, set to alpha 0 in AddSetting, is raised to 1 on the first Update.
        this.Timer = 0;
        float progressRate = 0;
        UITexture uiTexture = null;

        VFGameObjectBuilder builder = new VFGameObjectBuilder {
          NameAndDepth = Depth.CommentBase,
          Height = BackgroundHeight,
          Width = (int) ScreenUtil.DisplayWidth,
          LocalPosition = new VFPosition(0, 66.5f + ScreenUtil.BodyAreaBottom),
          Texture = CommentTexture.TextBoxBase,
          Children = {},
          Update = () => {
              switch (this.CurrentStatus) {
                  case Status.Idle:
                      uiTexture.alpha = 1;
                      break;
                  case Status.BlendIn:
                      this.Timer += Time.deltaTime;
                      // Fade-in example: at Timer 0.05 with WaitTime 0.2, progressRate is 0.25 and
                      // alpha is 0.25. Once Timer reaches 0.2, the alpha is pinned to 1 and the
                      // status becomes Idle.
                      progressRate = this.Timer / WaitTime;
                      if (this.Timer < WaitTime) {
                          uiTexture.alpha = progressRate * 1;

                      } else {
                          uiTexture.alpha = 1;
                          this.CurrentStatus = Status.Idle;
                      }
                      break;
                  case Status.BlendOut:
                      this.Timer += Time.deltaTime;
                      progressRate = this.Timer / WaitTime;
                      if (this.Timer < WaitTime) {
                          // Mirrors the fade-in: at Timer 0.05, alpha is 1 - 0.25 = 0.75.
                          uiTexture.alpha = 1 - progressRate * 1;

                      } else {
                          uiTexture.alpha = 0;
                          // Ends the whole panel, and through the label's IsDestroy also the
                          // message.
                          this.IsDestroy = true;
                      }
                      break;
                  case Status.Destroy:
                      break;
                  default:
                      break;
              }
          },
          AddSetting = gameObject => {
              uiTexture = gameObject.GetComponent<UITexture>();
              uiTexture.alpha = 0;
          }
        };

        // The name divider line is added only when the comment has a character name.
        if (this.CommentList[this.Index].CharaName != null) {
            builder.Children.Add(this.CreateTextBoxNameLineBuilder());
        }
        return builder;
    }

    /// <summary> 画面全体のタップ用ボタンを作成するメソッド タップで次のコメントへ遷移. </summary>
    /// <param name="reCreate"> 次に呼ぶメソッド.</param>
    /// <returns> ボタンのビルダー. </returns>
    private IVFGameObjectBuilder CreateButtonBuilder(Action reCreate) {
        // Stays false until the message's typewriter effect reports it has finished, so taps
        // cannot skip ahead of the text.
        bool isEnabled = false;
        bool isDestroy = false;

        VFButtonBuilder builder = new VFButtonBuilder {
            NameAndDepth = Depth.CommentButton,
            Width = (int) ScreenUtil.DisplayWidth,
            Height = (int) ScreenUtil.DisplayHeight,
            OnClick = () => {
                if (this.Index < this.CommentList.Count - 1) {
                    // 次のコメント発生
                    reCreate();
                } else {
                    // On the last comment, marks the button for removal and starts the shared
                    // BlendOut. The text box Update turns this into the fade-out and finally sets
                    // this.IsDestroy.
                    isDestroy = true;

                    // フェードアウト
                    this.CurrentStatus = Status.BlendOut;
                    this.Timer = 0;
                }
            },
            IsEnabled = () => {
                return isEnabled;
            },
            Children = {
            },
            IsDestroy = () => {
                return isDestroy;
            },
        };
        if (this.CommentList[this.Index].CharaName != null) {
            builder.Children.Add(this.CreateNameBuilder());
        }
        if (this.CommentList[this.Index].CharaLwfFileName != null) {
            builder.Children.Add(this.CreateCharaImageBuilder());
        }
        // The message is added last, and its OnFinished callback enables this button.
        builder.Children.Add(this.CreateMessageBuilder(() => { isEnabled = true; }));
        return builder;
    }

    /// <summary> コメントのメッセージを作成するメソッド。 </summary>
    /// <param name="callback"> 実行後に呼ぶメソッド.</param>
    /// <returns> テキストのビルダー. </returns>
    private IVFGameObjectBuilder CreateMessageBuilder(EventDelegate.Callback callback) {
        VFLabelBuilder builder = new VFLabelBuilder {
            NameAndDepth = Depth.CommentMessage,
            LocalPosition = this.CommentList[this.Index].CharaName != null ? new VFPosition(0, -257) : new VFPosition(0, -239.5f),
            Width = 452,
            Height = 72,
            Message = this.CommentList[this.Index].Text,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            FontColor = Color.white,
            Overflow = UILabel.Overflow.ClampContent,
            Alignment = NGUIText.Alignment.Left,
            IsDestroy = () => {
                return this.IsDestroy;
            },
            // 一秒間に表示する文字数
            CharactersPerSecond = 46,
            OnFinished = callback,
            AddSetting = gameObject => {
                TypewriterEffect typewriterEffect = gameObject.GetComponent<TypewriterEffect>();
                typewriterEffect.keepFullDimensions = true;
                UILabel uiLabel = gameObject.GetComponent<UILabel>();
                uiLabel.pivot = UIWidget.Pivot.Top;
            }
        };
        return builder;
    }

    /// <summary> 名前のラベル作成。 </summary>
    /// <returns> 名前ラベルのビルダー. </returns>
    private IVFGameObjectBuilder CreateNameBuilder() {
        VFLabelBuilder builder = new VFLabelBuilder {
            NameAndDepth = Depth.CommentMessage,
            Width = 400,
            LocalPosition = new VFPosition(-18, -222),
            Message = this.CommentList[this.Index].CharaName,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = Color.white,
            Overflow = UILabel.Overflow.ResizeHeight,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Left,
        };
        return builder;
    }

    /// <summary> キャラクターの画像の作成 </summary>
    /// <returns> キャラクター画像のビルダー. </returns>
    private IVFGameObjectBuilder CreateCharaImageBuilder() {
        VFLwfBuilder builder = new VFLwfBuilder {
            NameAndDepth = PanelDepth.CommentSearchEffectLwf,
            Lwf = new VFResourceLwf(this.CommentList[this.Index].CharaLwfFileName, this.CommentList[this.Index].IsDlCharaLwf ? VFDownloadDirectory.Persistent : null),
            IsRepeat = true,
        };
        return builder;
    }

    /// <summary> テキストボックスの名前区切り線のビルダー. </summary>
    /// <returns> テキストボックスの名前区切り線のビルダー.</returns>
    private IVFGameObjectBuilder CreateTextBoxNameLineBuilder() {
        VFGameObjectBuilder builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.CommentNameLine,
            Position = new VFPosition(-121, -237),
            Texture = CommentTexture.TextBoxNameLine,
        };
        return builder;
    }

	/// <summary> ステータス. </summary>
    private enum Status {
        /// <summary> 何もない. </summary>
        Idle,

        /// <summary> フェードイン中. </summary>
        BlendIn,

        /// <summary> フェードアウト中. </summary>
        BlendOut,

        /// <summary> デストロイ. </summary>
        Destroy
    }
}
