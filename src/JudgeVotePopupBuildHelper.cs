/*
 * Builds and runs the vote popup for one chosen approach (1 to 4), paid for either with judge
 * cards (UseType 1) or with coins (any other UseType). Create stores the approach and the
 * JudgeVoteDto in static fields and resets the count, and every builder and button handler then
 * reads and writes those same fields, so Create must run before the panel is built and only one
 * popup's state exists at a time. Plus and minus change CountIndex and the matching card or coin
 * amount, the two labels poll those values through UpdateText, and the vote button confirms, sends
 * the vote and, on success, chains the result, campaign and character-file popups before moving to
 * the vote scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO;
using LANNEZO.Core;

public static class JudgeVotePopupBuildHelper
{
	/// <summary>
	/// ポップアップに表示される枠の手前->奥概念で並べる
	/// </summary>
	private enum Depth
	{
		/// <summary>
		/// Two builders share ApproachHeader and two share CountLabel, so these values are not
		/// unique per element.
		/// </summary>
		Mask,
		Background,
		ApproachHeader,		//アプローチ見出し
		CountLabel,				//使用コイン枚数or使用ジャッジカード枚数
		PlusMinusButton,		//ボタン
		ApproachButtonImage,	//アプローチボタン上に表示される画像
		VoteButton,				//投票ボタン背景と画像のセット
		CloseButton,
		FeverOff,				//フィーバータイムオフ
		FeverOn,				//フィーバータイムオン
	}
    
    //アプローチの数字でABCD変換。
    static int SelectedApproachNo;
    //投票Dto
    static JudgeVoteDto Dto;
    //使用するジャッジカードの数
    static int UseJudgeCardCount;
    //使用するコインの数
    static int UseCoinCount;
    //カウント数セット 1かける1 2かける2
    static int CountIndex = 1;
    //画面に表示されるマイ票
    static int MaiLabel;
    //画面に表示されるヒョウ数
    static int HyouLabel;

    /// <summary>
    /// Expects selectedApproachNo from 1 to 4, as it indexes JudgeVotePlanList at one less, indexes
    /// the approach name list directly and selects the A to D image.
    /// </summary>
    public static void Create(int selectedApproachNo, JudgeVoteDto dto)
    {
        SelectedApproachNo = selectedApproachNo;
        Dto = dto;

        //回数集計の初期化
        CountIndex = 1;

        // The count starts at one unit, so the first amount is one card, or NeedCoinPerVote coins:
        // with 30 coins per vote UseCoinCount starts at 30. Only the amount for the active UseType
        // is reset.
        if (Dto.UseType == 1)
        {
            UseJudgeCardCount = CountIndex;
        }
        else
        {
            UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
        }

        // MaiLabel and HyouLabel are not reset here, so the labels first show the values stored by
        // the last update and then change through UpdateText once they differ from the current
        // amounts.
        CreatePanel().Create();
    }

    static IVFGameObjectBuilder CreatePanel()
    {
        // isExist is captured by both lambdas: the close action clears it and IsDestroy reports
        // true from then on, which is how the vote and close buttons remove the whole panel.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.JudgeResultPopup;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBackgroundBuilder(close));
        builder.IsDestroy += () => !isExist;

        return builder;
    }

	static IVFGameObjectBuilder CreateMaskBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.Mask;
		builder.Sprite = PopUpAtlas.CommonMaskBackground;
		// Adds 100 to the configured base height and width so the mask is larger than the base
		// screen area.
		builder.Height = VFSettingManager.Config.BaseHeight + 100;
		builder.Width = VFSettingManager.Config.BaseWidth + 100;
		return builder;
	}

    /// <summary>
    /// 全体の背景
    /// </summary>
    static IVFGameObjectBuilder CreateBackgroundBuilder(Action close)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = JudgeVoteTexture.VotePopupBackground;
        builder.LocalPosition = new VFPosition(0f, 25, 0f);
        builder.Animation = new PopupAnimation();

        // The close action is handed only to the vote button and the close button.
        builder.Children.Add(CreateApproachHeaderBuilder());
        builder.Children.Add(CreateApproachVoteMethodHeaderBuilder());
        builder.Children.Add(CreateDynamicCoinOrCardCountLabelBuilder());
        builder.Children.Add(CreatePlusButtonBuilder());
        builder.Children.Add(CreateMinusButtonBuilder());
        builder.Children.Add(CreateApproachButtonSmallImageBuilder());
        builder.Children.Add(CreateDynamicVoteCountlabelBuilder());
        builder.Children.Add(CreateVoteButtonBuilder(close));
        builder.Children.Add(CreateCloseButtonBuilder(close));

        //フィーバータイムだった場合、フィーバー文言をつける
        if(SessionManager.Judge.IsHappyHour)
        {
            // The badge is added only during a happy hour, while the vote count shown is
            // multiplied by HappyHourGetRate either way.
            builder.Children.Add(CreateFeverIconBadgeOffBuilder());
        }
        
        return builder;
    }
    
    /// <summary>
    /// 選ばれたアプローチ
    /// </summary>
    static IVFGameObjectBuilder CreateApproachHeaderBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ApproachHeader;
        // Approach numbers start at 1 and the list at 0, so approach 1 shows the header image of
        // element 0.
        builder.Texture = SessionManager.Judge.JudgeVotePlanList[SelectedApproachNo - 1].ApproachHeaderPlate;
        builder.LocalPosition = new VFPosition(-1f, 241f, 0f);
        builder.LocalScale = new Vector3(0.85200f, 0.85200f);
        return builder;
    }

    /// <summary>
    /// コインで投票するか、ジャッジカードで投票するかの文言
    /// </summary>
    static IVFGameObjectBuilder CreateApproachVoteMethodHeaderBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ApproachHeader;
        builder.LocalPosition = new VFPosition(0, 126, 0);

        //ジャッジカードを使用するか、コインを使用するかによって文言変更
        if (Dto.UseType == 1)
        {
            builder.Texture = JudgeVoteTexture.VotePopupHeadUseCard;
        }
        else
        {
            builder.Texture = JudgeVoteTexture.VotePopupHeadUseCoin;
        }

        return builder;
    }

    /// <summary>
    /// コインの数orジャッジカードの枚数
    /// </summary>
    static IVFGameObjectBuilder CreateDynamicCoinOrCardCountLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountLabel;
        builder.LocalPosition = new VFPosition(-8, 27f, 0f);
        builder.FontSize = 60;
        builder.Width = 118;
        builder.Height = 77;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = SiteSettings.SiteColorMain;

        // The first text comes from MaiLabel as last stored, wrapped in bold tags; UpdateText then
        // keeps it in step with the amount for the active UseType.
        builder.Message = StringUtil.AddBoldTags(new VFMessage(MaiLabel.ToString()));
        builder.UpdateText += () =>
        {
            // Returning null leaves the text unchanged; a new message is built only when the
            // current amount differs from MaiLabel, which is then updated so the next call returns
            // null again.
            if(Dto.UseType == 1)
            {
                if (MaiLabel == UseJudgeCardCount)
                {
                    return null;
                }

                MaiLabel = UseJudgeCardCount;
                return new VFMessage(MaiLabel.ToString());
            }else
            {
                if(MaiLabel == UseCoinCount)
                {
                    return null;
                }

                MaiLabel = UseCoinCount;
                return new VFMessage(MaiLabel.ToString());
            }
        };

        return builder;
    }

    /// <summary>
    /// マイナスボタン
    /// </summary>
    static IVFGameObjectBuilder CreateMinusButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.PlusMinusButton;
        builder.LocalPosition = new VFPosition(-129, 27, 0);
        builder.Texture = JudgeVoteTexture.VotePopupMinusButton;
        // The same decrement runs from PressedController.OnPressed here and from OnClick below, so
        // any change to the rule must be made in both.
        builder.AddSetting += (gameObject) => 
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);

            gameObject.AddComponent<PressedController>().OnPressed += () =>
            {
                //カウント数が１未満にならないようにする
                if ((CountIndex - 1) >= 1)
                {
                    // With CountIndex 1 the guard blocks the step and the amount is only
                    // recomputed; with CountIndex 3 and 30 coins per vote it drops to 2 and
                    // UseCoinCount to 60.
                    CountIndex--;
                }

                if (Dto.UseType == 1)
                {
                    UseJudgeCardCount = CountIndex;
                }
                else
                {
                    UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
                }

            };
        };

        builder.OnClick += () =>{ 
            //カウント数が１未満にならないようにする
            if ((CountIndex - 1) >= 1)
            {
                CountIndex--;
            }

            if (Dto.UseType == 1)
            {
                UseJudgeCardCount = CountIndex;
            }
            else
            {
                UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
            }
        };

        // Disables the button at one unit, matching the floor the handlers keep.
        builder.IsEnabled += () =>
        {
            if (CountIndex <= 1) 
            {
                return false;
            }

            return true;
        };


        return builder;
    }

    /// <summary>
    /// プラスボタン
    /// </summary>
    static IVFGameObjectBuilder CreatePlusButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.PlusMinusButton;
        builder.LocalPosition = new VFPosition(129, 27, 0);
        builder.Texture = JudgeVoteTexture.VotePopupPlusButton;
        builder.AddSetting += (gameObject) => 
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);

            // Same increment as OnClick below; both handlers must stay alike.
            gameObject.AddComponent<PressedController>().OnPressed += () =>
            {
                //選択できるのはジャッジカードもしくはコインの保有している数まで
                //コインかカードを選択しているのかどうかでの使用数に合わせて判別する
                if (Dto.UseType == 1)
                {
                    // Cards: one more unit is allowed only while it stays within JudgeCardCount,
                    // so with 5 cards held the count stops at 5.
                    if ((UseJudgeCardCount + 1) <= SessionManager.Judge.JudgeCardCount)
                    {
                        CountIndex++;
                        UseJudgeCardCount = CountIndex;
                    }
                }
                else
                {
                    // Coins: the next total must fit both the coins held and 9999. With 30 coins
                    // per vote and 100 coins held, 90 is the last total since 120 exceeds 100;
                    // with enough coins the total stops at 9990.
                    if ((UseCoinCount + Dto.NeedCoinPerVote) <= SessionManager.UserStatus.CoinCount && (UseCoinCount + Dto.NeedCoinPerVote) <= 9999)
                    {
                        CountIndex++;
                        UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
                    }
                }
            };
        };

        builder.OnClick += () =>
        {
            //選択できるのはジャッジカードもしくはコインの保有している数まで
            //コインかカードを選択しているのかどうかでの使用数に合わせて判別する
            if (Dto.UseType == 1)
            {
                if ((UseJudgeCardCount + 1) <= SessionManager.Judge.JudgeCardCount)
                {
                    CountIndex++;
                    UseJudgeCardCount = CountIndex;
                }
            }
            else
            {
                if ((UseCoinCount + Dto.NeedCoinPerVote) <= SessionManager.UserStatus.CoinCount && (UseCoinCount + Dto.NeedCoinPerVote) <= 9999)
                {
                    CountIndex++;
                    UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
                }
            }

        };


        // Repeats the handlers' limits so the button is disabled exactly when a press would change
        // nothing.
        builder.IsEnabled += () =>
        {
            //ジャッジカード
            if (Dto.UseType == 1)
            {
                if ((UseJudgeCardCount + 1) <= SessionManager.Judge.JudgeCardCount)
                {
                    return true;
                }

                return false;
            }

            //コイン
            if ((UseCoinCount + Dto.NeedCoinPerVote) <= SessionManager.UserStatus.CoinCount)
            {
                if((UseCoinCount + Dto.NeedCoinPerVote) <= 9999)
                {
                    return true;
                }

                return false;
            }

            return false;
        };

        return builder;
    }

    /// <summary>
    /// 上から選ばれたアプローチ画像
    /// </summary>
    static IVFGameObjectBuilder CreateApproachButtonSmallImageBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ApproachButtonImage;
        builder.LocalPosition = new VFPosition(-90, -88f, 0);

        // Maps approach 1 to 4 to images A to D; any other number leaves Texture unset.
        switch (SelectedApproachNo)
        {
            case 1:
                builder.Texture = JudgeVoteTexture.VotePopupApproachButtonA;
                break;
            case 2:
                builder.Texture = JudgeVoteTexture.VotePopupApproachButtonB;
                break;
            case 3:
                builder.Texture = JudgeVoteTexture.VotePopupApproachButtonC;
                break;
            case 4:
                builder.Texture = JudgeVoteTexture.VotePopupApproachButtonD;
                break;
        }

        builder.LocalScale = new Vector3(0.8f, 0.8f);
        return builder;
    }

    /// <summary>
    /// 総票数
    /// </summary>
    static IVFGameObjectBuilder CreateDynamicVoteCountlabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CountLabel;
        builder.LocalPosition = new VFPosition(68f, -80f, 0f);
        // Coin votes count three times card votes, so the initial text triples HyouLabel for
        // coins.
        if (Dto.UseType == 1)
        {
            builder.Message = StringUtil.AddBoldTags(new VFMessage(HyouLabel.ToString()));
        }
        else
        {
            builder.Message = StringUtil.AddBoldTags(new VFMessage((HyouLabel * 3).ToString()));
        }
        
        builder.FontSize = 60;
        builder.Width = 100;
        builder.Height = 77;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        // Votes are CountIndex times HappyHourGetRate, tripled for coins: with a rate of 2 and
        // CountIndex 3 the label reads 6 for cards and 18 for coins.
        builder.UpdateText += () =>
        {
            if (HyouLabel == (CountIndex * SessionManager.Judge.HappyHourGetRate))
            {
                return null;
            }
            else
            {
                if (Dto.UseType == 1)
                {
                    HyouLabel = CountIndex * SessionManager.Judge.HappyHourGetRate;
                }
                else
                {
                    HyouLabel = CountIndex * SessionManager.Judge.HappyHourGetRate * 3;
                }

                return new VFMessage(HyouLabel.ToString());
            }
        };

        return builder;
    }

    /// <summary>
    /// 投票ボタン
    /// </summary>
    static IVFGameObjectBuilder CreateVoteButtonBuilder(Action close)
    {
        var builder = new VFButtonBuilder();
        builder.Texture = JudgeVoteTexture.VotePopupVoteButton;
        builder.LocalPosition = new VFPosition(0f, -206f, 0f);
        builder.NameAndDepth = Depth.VoteButton;
        builder.AddSetting += (gameObject) => 
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            //アプローチ名
            var approachNameList = new List<string>
            {
                string.Empty,
                "アプローチA",
                "アプローチB",
                "アプローチC",
                "アプローチD"
            };
            // Index 0 of the list is empty so SelectedApproachNo maps directly, with 1 giving
            // アプローチA.
            string approachName = approachNameList[SelectedApproachNo];

            // Uses the same vote formula as the count label so the confirmation matches the number
            // shown, and the coin text triples it in the same way.
            int basevoteCount = CountIndex * SessionManager.Judge.HappyHourGetRate;
            
            //以下、確認ポップアップの文言 
            string confirm;
            if (Dto.UseType == 1)
            {
                // [E3007D] and [000000] are NGUI colour tags that set the amount, approach name
                // and vote count apart from the surrounding black text.
                confirm = "ジャッジカードを\n[E3007D]" + UseJudgeCardCount.ToString() + "枚" + "[000000]使用して\n[E3007D]" + approachName + "[000000]に\n[E3007D]" + basevoteCount.ToString() + "票[000000]を投票しますか？";
            }
            else
            {
                confirm = "[E3007D]" + UseCoinCount.ToString() + "コイン[000000]を使用して\n[E3007D]" + approachName + "[000000]に\n[E3007D]" + (basevoteCount * 3).ToString() + "票[000000]を投票しますか？";
            }

            string paramAndMo = string.Empty;
            // Nothing below runs until the confirmation popup invokes this callback.
            JudgePopupBuildHelper.CreateVoteCardCoinUseConfirmPopup(confirm, paramAndMo, () =>
            {
                //投票確定時の処理。
                SessionManager.Judge.PlanId = SelectedApproachNo;
                SessionManager.Judge.UseType = Dto.UseType;

                if (Dto.UseType == 1)
                {
                    SessionManager.Judge.UseAmount = UseJudgeCardCount;
                }
                else
                {
                    SessionManager.Judge.UseAmount = UseCoinCount;
                }

                // By this point SessionManager.Judge holds PlanId as the approach number 1 to 4,
                // the UseType, and UseAmount as the cards or coins chosen.
                var voteDao = new JudgeVoteExecuteDao(dto =>
                {
                    // A null response ends the callback with no message and leaves this popup
                    // open.
                    if (dto == null) { return; }
                    switch(dto.VoteStatus)
                    {
                        // On success the result popup opens with the campaign and character-file
                        // chain as its callback, the bonus index restarts at 0 so that chain
                        // begins with the first file, the header is refreshed and close removes
                        // this panel.
                        case JudgeVoteExecuteDto.StatusCode.SUCCEED:
                            JudgeVoteResultPopupBuildHelper.Create(dto, () => { JudgeVoteResultPopupCallback(); });
                            SessionManager.Judge.EarlyBonusCharaFilePopupIndex = 0;
                            HeaderBuildHelper.Update();
                            close();
                            break;
                        // When the happy hour has ended the header is refreshed and a timeout
                        // message is shown while this popup stays open; any other status, FAILED
                        // included, shows the failure message.
                        case JudgeVoteExecuteDto.StatusCode.FEVER_END:
                            HeaderBuildHelper.Update();
                            PopupBuildHelper.CreateCommonOKPopup(Message.HappyHourTimeOut);
                            break;
                        default:
                            PopupBuildHelper.CreateCommonOKPopup(Message.VoteFailed);
                            break;
                    }
                });
                voteDao.Execute();
            });
        };
        return builder;
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    static IVFGameObjectBuilder CreateCloseButtonBuilder(Action action)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = StoryMapDoubtEndExplainAtlas.CloseButton;
        builder.LocalPosition = new VFPosition(5, -342, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        // Runs the close action from CreatePanel, which makes IsDestroy true and removes the
        // panel.
        builder.OnClick += action;
        return builder;
    }

    /// <summary>
    /// フィーバータイム インジケート背景
    /// </summary>
    static IVFGameObjectBuilder CreateFeverIconBadgeOffBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FeverOff;
        builder.LocalPosition = new VFPosition(68, -37, 0);
        builder.Texture = JudgeMypageTexture.HappyHour1;
        builder.HasBoxCollider = false;

        // The blinking badge is a child of the static one, so it follows the static badge's
        // position.
        builder.Children.Add(CreateFeverIconBadgeOnBuilder());
        return builder;
    }
    
    /// <summary>
    /// フィーバータイム インジケート点滅している方
    /// </summary>
    static IVFGameObjectBuilder CreateFeverIconBadgeOnBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FeverOn;
        builder.Texture = JudgeMypageTexture.HappyHour2;
        builder.HasBoxCollider = false;
        builder.AddSetting += (gameObject) => 
        {
            // Alpha runs from 1 to 0 in 0.8 seconds and back again with PingPong, repeatedly, so
            // the badge blinks over the static one.
            var tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.8f;
            tweenAlpha.from = 1f;
            tweenAlpha.to = 0f;
            tweenAlpha.style = UITweener.Style.PingPong;
        };
        return builder;
    }

    /// <summary>
    /// 投票結果ポップアップのCallback
    /// </summary>
    static void JudgeVoteResultPopupCallback(Action close = null)
	{
        // The close argument is not used; control always passes to the campaign step.
        VoteCampaignPopupCallback();
	}

	/// <summary>
	/// 投票キャンペーンポップアップ
	/// </summary>
	static void VoteCampaignPopupCallback()
	{
        //投票キャンペーンスタンプ取得成功時のポップアップ
        if (SessionManager.Judge.VoteCampaign.GetStampList != null)
        {
            // A non-null stamp list means a campaign popup is shown, and its callback starts the
            // character-file chain, which itself moves to the vote scene when its list is empty.
            var campaignBuildHelper = new JudgeVoteCampaignGetPopupBuildHelper();
            campaignBuildHelper.Create(SessionManager.Judge.VoteCampaign, () =>
            {
                EarlyBonusCharaFilePopupCallback();
            });
        }else if (SessionManager.Judge.EarlyBonusCharaFilePopupList.Count > 0)
        {
			EarlyBonusCharaFilePopupCallback();
        }
        else
        {
			// With no stamps and no files the vote scene is entered straight away.
			Scene.JudgeVote.Move();
		}
    }

    /// <summary>
    /// チャレンジボーナス達成時のキャラファイルゲットポップアップCallback
    /// </summary>
    static void EarlyBonusCharaFilePopupCallback()
    {
        // Shows the file at EarlyBonusCharaFilePopupIndex, and each popup's callback advances the
        // index and calls this method again. With two files: index 0 is shown, becomes 1 and is
        // shown, then becomes 2, which equals Count, so the vote scene is entered.
        if (SessionManager.Judge.EarlyBonusCharaFilePopupList.Count > 0)
        {
            var charaFileGainPopup = new CharaFileGainPopup();
            charaFileGainPopup.Dto = SessionManager.Judge.EarlyBonusCharaFilePopupList[SessionManager.Judge.EarlyBonusCharaFilePopupIndex];
            charaFileGainPopup.Create(() =>
            {
                SessionManager.Judge.EarlyBonusCharaFilePopupIndex = SessionManager.Judge.EarlyBonusCharaFilePopupIndex + 1;
                //リストの中にあるキャラ分ポップアップ表示が終わったら投票完了画面へ遷移する
                //リストの数の場合は配列の数を超えてしまうための調整。
                if (SessionManager.Judge.EarlyBonusCharaFilePopupIndex < SessionManager.Judge.EarlyBonusCharaFilePopupList.Count)
                {
                    EarlyBonusCharaFilePopupCallback();
                }
                else
                {
                    Scene.JudgeVote.Move();
                }
            });
        }
        else
        {
            // An empty list goes straight to the vote scene.
            Scene.JudgeVote.Move();
        }
    }
}
