/*
 * Turns the story-map response for the doubt part into a list of StoryMapDoubtDto entries, and
 * passes the constructor's callback on to the base class. GetTabData stores the round-play warning
 * message in SessionManager.StoryMap and then builds the list: an empty placeholder first, one
 * entry per episode, and an optional clear-animation marker last. CreateStoryMapDoubtDto fills
 * each episode entry. It uses CreateScoreMessage for the score texts and CreateMapDoubtEndDto for
 * each nested epilogue. Most scalar fields fall back to 0, false or an empty string when their key
 * is absent.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

// 疑惑パートストーリーマップ情報 一括取得CGIのDao
public class DoubtTwoStoryMapDoubtDao : AbstractStoryMapDao<IList<StoryMapDoubtDto>> {
    /// <summary>
    /// The callback takes a StoryMapDto typed over the same list type that GetTabData returns; the
    /// constructor only forwards it to the base constructor.
    /// </summary>
    public DoubtTwoStoryMapDoubtDao(System.Action<StoryMapDto<IList<StoryMapDoubtDto>>> callback) : base(callback) {}

    protected override IVFCgi Cgi { get { return WebCgi.DoubtTwoStoryMapDoubt; } }

    /// <summary>
    /// The list has a fixed order: index 0 is an empty StoryMapDoubtDto, and episodes follow in
    /// SortedKeys order from index 1. When doubt_part_clear_flag is true, a dto with
    /// IsClearAnimation set is appended last. For example, three episodes plus the clear flag give
    /// five entries, with the episodes at indices 1 to 3.
    /// </summary>
    protected override IList<StoryMapDoubtDto> GetTabData(VFJsonDictionary result) {
        IList<StoryMapDoubtDto> list = new List<StoryMapDoubtDto>();

        VFJsonDictionary episodeInfoDictionary = result.GetJsonDic(JsonKey.episode);
        // The warning text goes to the session, not into the returned list, and is overwritten
        // with an empty string when the response lacks it.
        SessionManager.StoryMap.RoundPlayWarningMessage = result.GetString(JsonKey.round_play_warning_message, string.Empty);
        list.Add(new StoryMapDoubtDto());
        // The episode dictionary is iterated without a null check, so this step depends on the
        // response containing it.
        foreach (string key in episodeInfoDictionary.SortedKeys) {
            list.Add(this.CreateStoryMapDoubtDto(episodeInfoDictionary.GetJsonDic(key)));
        }
        if (result.GetBool(JsonKey.doubt_part_clear_flag, false)) {
            list.Add(CreateClearAnimationDto());
        }

        return list;
    }

    /// <summary>
    /// Maps one episode object to a dto. Scalar fields default to 0, false or an empty string, and
    /// texture fields wrap whatever file name comes back, even an empty one.
    /// </summary>
    private StoryMapDoubtDto CreateStoryMapDoubtDto(VFJsonDictionary json) {
        StoryMapDoubtDto dto = new StoryMapDoubtDto();

        // ID
        dto.EpisodeId = json.GetInt(JsonKey.m_episode_id, 0);
        // エピソード名
        dto.EpisodeName = json.GetString(JsonKey.m_episode_name, string.Empty);
        // ストーリーID
        dto.StoryId = json.GetInt(JsonKey.m_story_id, 0);
        // チェスの駒（ON）
        dto.ChessPieceOn = new DlTexture(json.GetString(JsonKey.icon_file_name_on, string.Empty));
        // チェスの駒（OFF）
        dto.ChessPieceOff = new DlTexture(json.GetString(JsonKey.icon_file_name_off, string.Empty));
        // 疑惑を読むボタン
        dto.ReadDoubtButton = new DlTexture(json.GetString(JsonKey.read_doubt_button_file_name, string.Empty));
        // TRUE END 解放済みフラグ
        dto.IsTrueEndRelease = json.GetBool(JsonKey.true_end_release_flag, false);
        // SECRET END 解放済みフラグ
        dto.IsSecretEndRelease = json.GetBool(JsonKey.secret_end_release_flag, false);
        // LOVE END 解放済みフラグ
        dto.IsLoveEndRelease = json.GetBool(JsonKey.love_end_release_flag, false);
        // DAMEO END 解放済みフラグ
        dto.IsDameoEndRelease = json.GetBool(JsonKey.dameo_end_release_flag, false);
        // 既読数
        dto.ReadChapter = json.GetInt(JsonKey.read_chapter, 0);
        // 全話数
        dto.TotalChapter = json.GetInt(JsonKey.total_chapter, 0);
        // 疑惑パート評価
        foreach (AchievementRank v in Enum.GetValues(typeof(AchievementRank))) {
            // Rank is assigned only when achievement_rank equals the int value of an
            // AchievementRank member; with no match, the dto keeps its initial Rank. The key is
            // re-read on every iteration but gives the same number each time.
            if (json.GetInt(JsonKey.achievement_rank, 0) == (int)v) {
                dto.Rank = v;
            }
        }
        // ラウンド疑惑ミルメ点
        dto.DoubtMilumeScore = this.CreateScoreMessage(json, JsonKey.doubt_milume_score, false);
        // ラウンド早期クリアボーナス
        dto.EarlyClearBonus = this.CreateScoreMessage(json, JsonKey.early_clear_bonus, false);
        // ラウンドアプリボーナス
        dto.AppliInsentiveBonus = this.CreateScoreMessage(json, JsonKey.appli_insentive_bonus, false);
        // ヒロイン好感度
        dto.MilumeScore = this.CreateScoreMessage(json, JsonKey.milume_score, true);
        // 播磨くん好感度
        dto.MotedoScore = this.CreateScoreMessage(json, JsonKey.motedo_score, true);
        // 番号
        dto.DoubtNumberImage = new DlTexture(json.GetString(JsonKey.doubt_number_file_name, string.Empty));
        // 疑惑評価画像、評価画像
        switch (dto.Rank) {
        // Chooses the map icon and the popup image from the Rank resolved by the loop above, so
        // this switch has to run after that loop.
        case (AchievementRank.S):
            dto.RankImage = StoryMapDoubtPartTexture.RankS;
            dto.AchievementPopupImage = AchievementDetailTexture.SRank;
            break;
        case AchievementRank.A:
            dto.RankImage = StoryMapDoubtPartTexture.RankA;
            dto.AchievementPopupImage = AchievementDetailTexture.ARank;
            break;
        case AchievementRank.B:
            dto.RankImage = StoryMapDoubtPartTexture.RankB;
            dto.AchievementPopupImage = AchievementDetailTexture.BRank;
            break;
        case AchievementRank.C:
            dto.RankImage = StoryMapDoubtPartTexture.RankC;
            dto.AchievementPopupImage = AchievementDetailTexture.CRank;
            break;
        // Any rank other than S, A, B or C leaves RankImage unassigned, while the popup still uses
        // the C-rank image.
        default:
            dto.AchievementPopupImage = AchievementDetailTexture.CRank;
            break;
        }

        // プレイ可能フラグ
        dto.IsPlayable = json.GetBool(JsonKey.playable_flag, false);
        // 攻略中フラグ
        dto.IsPlaying = json.GetBool(JsonKey.playing_flag, false);
        // クリア済みフラグ
        dto.IsCleared = json.GetBool(JsonKey.cleared_flag, false);

        // エピローグポップアップヘッダー
        dto.EndPopupHeader = new DlTexture(json.GetString(JsonKey.end_popup_header_file_name, string.Empty));
        // エピローグセットEPILOGUE BOO!占い率ID
        dto.EpilogueSetRateId = json.GetInt(JsonKey.epilogue_set_rate_id, 0);
        // エピローグセット通常価格
        dto.EndSetRegularPrice = json.GetInt(JsonKey.end_set_regular_price, 0);
        // エピローグセット価格
        dto.EndSetPrice = json.GetInt(JsonKey.end_set_price, 0);
        // エピローグセット表示フラグ
        dto.IsEndSetAvailable = json.GetBool(JsonKey.end_set_available_flag, false);
        // エピローグセット購入済みフラグ
        dto.IsEndSetPurchased = json.GetBool(JsonKey.end_set_purchased_flag, false);
        // エピローグセットボタンラベル
        dto.EndSetButtonLabel = new VFMessage("END SET " + dto.EndSetPrice + "コイン");
        // エピローグセット概略タイトル
        dto.EndSetName = json.GetString(JsonKey.end_set_name, string.Empty);
        // バッドエンドストーリーID
        dto.BadEndStoryId = json.GetInt(JsonKey.bad_end_story_id, 0);
        // 未読エピローグあり（BOO!占い結果アイコン表示制御用）
        dto.HasUnreadEnd = json.GetBool(JsonKey.has_unread_end_flag, false);

        // 【EPILOGUE】
        List<StoryMapDoubtEndDto> endDtoList = new List<StoryMapDoubtEndDto>();
        // The epilogue block is optional. When it is absent, EndDtoList is still assigned an empty
        // list at the end, so the dto never holds null there.
        VFJsonDictionary endDictionary = json.GetJsonDic(JsonKey.epilogue);
        if (endDictionary != null) {
            foreach (string key in endDictionary.SortedKeys) {
                endDtoList.Add(this.CreateMapDoubtEndDto(endDictionary.GetJsonDic(key)));
            }
        }
        dto.EndDtoList = endDtoList;

        return dto;
    }

    /// <summary>
    /// Builds display text for one score field. The key is first read as an int with -1 as the
    /// default. When that gives -1, the same key is read as a string and wrapped unchanged in a
    /// VFMessage. Otherwise the number is formatted, in bold when isBold is true; the callers pass
    /// true only for milume_score and motedo_score. For example, 1500 with isBold false goes
    /// through GetFormatNumberMessage. A real score of -1 also takes the string path.
    /// </summary>
    private IVFMessage CreateScoreMessage(VFJsonDictionary json, JsonKey key, bool isBold) {
        int score = json.GetInt(key, -1);
        if (score == -1) {
            return new VFMessage(json.GetString(key, string.Empty));
        } else {
            if (isBold) {
                return StringUtil.GetBoldAndFormatNumberMessage(score);
            } else {
                return StringUtil.GetFormatNumberMessage(score);
            }
        }
    }

    /// <summary>
    /// Maps one epilogue entry. epilogue_type is cast straight to EpilogueType with no range check,
    /// and the switch below then picks the button art and label from it.
    /// </summary>
    private StoryMapDoubtEndDto CreateMapDoubtEndDto(VFJsonDictionary json) {
        StoryMapDoubtEndDto dto = new StoryMapDoubtEndDto();

        // Epilogue判定占い結果ID
        dto.EpilogueRateId = json.GetInt(JsonKey.epilogue_rate_id, 0);
        // EPILOGUE種別
        dto.EpilogueType = (EpilogueType)json.GetInt(JsonKey.epilogue_type, 0);
        // ストーリーID
        dto.StoryId = json.GetInt(JsonKey.epilogue_story_id, 0);
        // エピソード名、概要
        dto.Summary = new DlTexture(json.GetString(JsonKey.summary_file_name, string.Empty));
        // プレイ可能フラグ
        dto.IsAvailable = json.GetBool(JsonKey.available_flag, false);
        // 購入済みフラグ
        dto.IsPurchased = json.GetBool(JsonKey.purchased_flag, false);
        // 価格
        dto.Price = json.GetInt(JsonKey.price, 0);
        // 個別エンド名
        dto.EndName = json.GetString(JsonKey.end_name, string.Empty);

        // The label depends on purchase state. An unpurchased end shows its name and price, so
        // Price 300 gives "TRUE END 300コイン"; a purchased end shows the read label instead.
        // DameoEnd uses the DAMEMBER wording. A type with no case leaves Button and ButtonLabel
        // unassigned.
        switch (dto.EpilogueType) {
        case EpilogueType.TrueEnd:
            dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonTrueEnd;
            dto.ButtonLabel = dto.IsPurchased == false ? new VFMessage("TRUE END " + dto.Price + "コイン") : new VFMessage("TRUE ENDを読む");
            break;
        case EpilogueType.SecretEnd:
            dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonSecretEnd;
            dto.ButtonLabel = dto.IsPurchased == false ? new VFMessage("SECRET END " + dto.Price + "コイン") : new VFMessage("SECRET ENDを読む");
            break;
        case EpilogueType.LoveEnd:
            dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonLoveEnd;
            dto.ButtonLabel = dto.IsPurchased == false ? new VFMessage("LOVE END " + dto.Price + "コイン") : new VFMessage("LOVE ENDを読む");
            break;
        case EpilogueType.DameoEnd:
            dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonDameoEnd;
            dto.ButtonLabel = dto.IsPurchased == false ? new VFMessage("DAMEMBER END " + dto.Price + "コイン") : new VFMessage("DAMEMBER ENDを読む");
            break;
        default: break;
        }

        return dto;
    }

    /// <summary>
    /// A marker entry with no episode data, only IsClearAnimation set; GetTabData appends it last
    /// when the clear flag is true.
    /// </summary>
    private StoryMapDoubtDto CreateClearAnimationDto() {
        StoryMapDoubtDto dto = new StoryMapDoubtDto();
        dto.IsClearAnimation = true;
        return dto;
    }

    /// <summary>
    /// Members are passed directly as lookup keys to the VFJsonDictionary getters, and each name
    /// matches a response field.
    /// </summary>
    private enum JsonKey {
        // 疑惑パート終了フラグ
        doubt_part_clear_flag,
        // 播磨くんプレイラウンド数超過時警告メッセージ
        round_play_warning_message,
        // 【episode】
        episode,
        // ID
        m_episode_id,
        // タイトル
        m_episode_name,
        // ストーリーID
        m_story_id,
        // チェスの駒（ON）
        icon_file_name_on,
        // チェスの駒（OFF）
        icon_file_name_off,
        // 疑惑を読むボタン
        read_doubt_button_file_name,
        // TRUE END 解放済みフラグ
        true_end_release_flag,
        // SECRET END 解放済みフラグ
        secret_end_release_flag,
        // LOVE END 解放済みフラグ
        love_end_release_flag,
        // DAMEO END 解放済みフラグ
        dameo_end_release_flag,
        // 既読数
        read_chapter,
        // 全話数
        total_chapter,
        // 疑惑パート評価
        achievement_rank,
        // ラウンド疑惑ミルメ点
        doubt_milume_score,
        // ラウンド早期クリアボーナス
        early_clear_bonus,
        // ラウンドアプリボーナス
        appli_insentive_bonus,
        // ヒロイン好感度
        milume_score,
        // 播磨くん好感度
        motedo_score,
        // 番号
        doubt_number_file_name,
        // プレイ可能フラグ
        playable_flag,
        // 攻略中フラグ
        playing_flag,
        // クリア済みフラグ
        cleared_flag,
        // エピローグセットEPILOGUE BOO!占い率ID
        epilogue_set_rate_id,
        // エピローグセットポップアップヘッダー
        end_popup_header_file_name,
        // エピローグセット通常価格
        end_set_regular_price,
        // エピローグセットサブタイトル
        end_set_name,
        // エピローグセット価格
        end_set_price,
        // エピローグセット表示フラグ
        end_set_available_flag,
        // エピローグセット購入済みフラグ
        end_set_purchased_flag,
        // BADENDストーリーID
        bad_end_story_id,
        // 未読エピローグあり（BOO!占い結果アイコン表示制御用）
        has_unread_end_flag,
        // 【epilogue】
        epilogue,
        // Epilogue判定占い結果ID
        epilogue_rate_id,
        // EPILOGUE種別
        epilogue_type,
        // ストーリーID
        epilogue_story_id,
        // エピソード名、概要
        summary_file_name,
        // プレイ可能フラグ
        available_flag,
        // 購入済みフラグ
        purchased_flag,
        // 価格
        price,
        // 個別エンド名
        end_name,
    }

}
