/*
 * Builds the doubt-part tab of the story map from the StoryMapDoubt response. GetTabData, the hook
 * overridden from AbstractStoryMapDao, first copies two page-level values into
 * SessionManager.StoryMap. It then turns each entry of the episode dictionary into a
 * StoryMapDoubtDto through CreateStoryMapDoubtDto. That method reads scores through
 * CreateScoreMessage, picks rank textures with a switch, and builds each epilogue through
 * CreateMapDoubtEndDto. When the clear flag is set, one extra marker dto from
 * CreateClearAnimationDto is appended after the episodes.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// 容疑パートの情報を取得する
public class StoryMapDoubtDao : AbstractStoryMapDao<IList<StoryMapDoubtDto>>
{
    /// <summary>
    /// Keys for the response fields, grouped as page-level values, per-episode values, end-set
    /// values and per-epilogue values; each member is handed straight to the dictionary getters as
    /// the field key.
    /// </summary>
    private enum JsonKey
    {
        doubt_part_clear_flag,          // 容疑パートクリア済みフラグ
        round_play_warning_message,     // 周回プレイで実績判定されない時のメッセージ
        love_part_new_flag,             // ラブパートNEWバナー表示フラグ

        episode,                        // エピソードリスト
        m_episode_id,                   // エピソードID
        m_episode_name,                 // エピソード名
        m_story_id,                     // ストーリーID
        icon_file_name_on,              // チェスコマ(ON)画像ファイル名
        icon_file_name_off,             // チェスコマ(OFF)画像ファイル名
        read_doubt_button_file_name,    // 容疑を読むボタン画像ファイル名
        true_end_release_flag,          // トゥルーエンド解放フラグ
        secret_end_release_flag,        // シークレットエンド解放フラグ
        love_end_release_flag,          // ラブエンド解放フラグ
        dameo_end_release_flag,         // ダメ男エンド解放フラグ
        read_chapter,                   // 読了チャプター数
        total_chapter,                  // 全チャプター数
        achievement_rank,               // 評価ランク
        doubt_milume_score,             // 容疑獲得ミルミスコア
        early_clear_bonus,              // 早解きボーナス
        appli_insentive_bonus,          // アプリインセンティブボーナス
        milume_score,                   // ミルミスコア
        motedo_score,                   // モテ度スコア
        doubt_number_file_name,         // 実績ナンバー画像ファイル名
        playable_flag,                  // プレイ可能フラグ
        playing_flag,                   // プレイ中フラグ
        cleared_flag,                   // クリア済みフラグ

        epilogue_set_rate_id,           // エピローグセットレートID
        end_popup_header_file_name,     // エンドポップアップヘッダー画像ファイル名
        end_set_regular_price,          // エンドセット通常価格
        end_set_name,                   // エンドセット名称
        end_set_price,                  // エンドセット購入価格
        end_set_available_flag,         // エンドセット購入可能フラグ
        end_set_purchased_flag,         // エンドセット購入済みフラグ
        bad_end_story_id,               // バッドエンドストーリーID
        has_unread_end_flag,            // 未読エンド有りフラグ
        end_info_enable_flag,           // エンド購入案内を表示可能か
        epilogue,                       // エピローグ

        epilogue_rate_id,               // エピローグレートID
        epilogue_type,                  // エピローグタイプ
        epilogue_story_id,              // エピローグストーリーID
        summary_file_name,              // あらすじ画像ファイル名
        available_flag,                 // 購入可能フラグ
        purchased_flag,                 // 購入済みフラグ
        price,                          // 価格
        end_name,                       // エンド別名称
    }

    /// <summary>
    /// The callback goes to the base class unchanged; its parameter type fixes the tab data to a
    /// list of doubt dtos.
    /// </summary>
    public StoryMapDoubtDao(Action<StoryMapDto<IList<StoryMapDoubtDto>>> callback) : base(callback)
    {
    }

    /// <summary>
    /// Selects the StoryMapDoubt endpoint for this dao.
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryMapDoubt; }
    }

    /// <summary>
    /// Returns the episodes in SortedKeys order, followed by the clear-animation marker when
    /// doubt_part_clear_flag is true; with no episodes and the flag false the list is empty.
    /// </summary>
    protected override IList<StoryMapDoubtDto> GetTabData(VFJsonDictionary result)
    {
        // Both session values are overwritten on every call, so an absent flag resets the popup
        // state to false and an absent message resets the warning to an empty string.
        var isDisplayLovePartReleasePopup = result.GetBool(JsonKey.love_part_new_flag, false);
        SessionManager.StoryMap.IsDisplayLovePartReleasePopup = isDisplayLovePartReleasePopup;

        IList<StoryMapDoubtDto> storyMapDoubtInfo = new List<StoryMapDoubtDto>();

        var episodes = result.GetJsonDic(JsonKey.episode);
        var roundPlayWarningMessage = result.GetString(JsonKey.round_play_warning_message, string.Empty);
        SessionManager.StoryMap.RoundPlayWarningMessage = roundPlayWarningMessage;

        // SortedKeys fixes the order of the episodes; each value is a nested dictionary describing
        // one episode.
        foreach (string key in episodes.SortedKeys)
        {
            storyMapDoubtInfo.Add(CreateStoryMapDoubtDto(episodes.GetJsonDic(key)));
        }

        // The marker goes after every real episode and carries only IsClearAnimation set to true,
        // so code walking the list has to check that flag before reading episode fields.
        var isClearAnimation = result.GetBool(JsonKey.doubt_part_clear_flag, false);
        if (isClearAnimation)
        {
            storyMapDoubtInfo.Add(CreateClearAnimationDto());
        }

        return storyMapDoubtInfo;
    }

    /// <summary>
    /// Maps one episode dictionary onto a dto; fields use the fallbacks 0, false or an empty
    /// string, and every file name, even an empty one, is wrapped in a new DlTexture.
    /// </summary>
    private StoryMapDoubtDto CreateStoryMapDoubtDto(VFJsonDictionary json)
    {
        var dto = new StoryMapDoubtDto();
        dto.EpisodeId = json.GetInt(JsonKey.m_episode_id, 0);
        dto.EpisodeName = json.GetString(JsonKey.m_episode_name, string.Empty);
        dto.StoryId = json.GetInt(JsonKey.m_story_id, 0);
        dto.ChessPieceOn = new DlTexture(json.GetString(JsonKey.icon_file_name_on, string.Empty));
        dto.ChessPieceOff = new DlTexture(json.GetString(JsonKey.icon_file_name_off, string.Empty));
        dto.ReadDoubtButton = new DlTexture(json.GetString(JsonKey.read_doubt_button_file_name, string.Empty));
        dto.IsTrueEndRelease = json.GetBool(JsonKey.true_end_release_flag, false);
        dto.IsSecretEndRelease = json.GetBool(JsonKey.secret_end_release_flag, false);
        dto.IsLoveEndRelease = json.GetBool(JsonKey.love_end_release_flag, false);
        dto.IsDameoEndRelease = json.GetBool(JsonKey.dameo_end_release_flag, false);
        dto.ReadChapter = json.GetInt(JsonKey.read_chapter, 0);
        dto.TotalChapter = json.GetInt(JsonKey.total_chapter, 0);

        // Walks every AchievementRank member and keeps the one whose integer value equals
        // achievement_rank; if none matches, Rank keeps whatever value the new dto already held.
        foreach (AchievementRank rank in Enum.GetValues(typeof(AchievementRank)))
        {
            if (json.GetInt(JsonKey.achievement_rank, 0) == (int)rank)
            {
                dto.Rank = rank;
            }
        }

        // Score fields may arrive as numbers or as text; the two overall scores are rendered bold,
        // the three breakdown values plain.
        dto.DoubtMilumeScore = CreateScoreMessage(json, JsonKey.doubt_milume_score, false);
        dto.EarlyClearBonus = CreateScoreMessage(json, JsonKey.early_clear_bonus, false);
        dto.AppliInsentiveBonus = CreateScoreMessage(json, JsonKey.appli_insentive_bonus, false);
        dto.MilumeScore = CreateScoreMessage(json, JsonKey.milume_score, true);
        dto.MotedoScore = CreateScoreMessage(json, JsonKey.motedo_score, true);
        dto.DoubtNumberImage = new DlTexture(json.GetString(JsonKey.doubt_number_file_name, string.Empty));

        // Maps the rank to its story map icon and its achievement popup texture.
        switch (dto.Rank)
        {
            case AchievementRank.S:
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
            // Any rank outside S, A, B and C still gets the C popup image but leaves RankImage
            // unset.
            default:
                dto.AchievementPopupImage = AchievementDetailTexture.CRank;
                break;
        }

        dto.IsPlayable = json.GetBool(JsonKey.playable_flag, false);
        dto.IsPlaying = json.GetBool(JsonKey.playing_flag, false);
        dto.IsCleared = json.GetBool(JsonKey.cleared_flag, false);

        // Endinfo
        dto.EndPopupHeader = new DlTexture(json.GetString(JsonKey.end_popup_header_file_name, string.Empty));
        dto.EpilogueSetRateId = json.GetInt(JsonKey.epilogue_set_rate_id, 0);
        dto.EndSetRegularPrice = json.GetInt(JsonKey.end_set_regular_price, 0);
        dto.EndSetPrice = json.GetInt(JsonKey.end_set_price, 0);
        dto.IsEndSetAvailable = json.GetBool(JsonKey.end_set_available_flag, false);
        dto.IsEndSetPurchased = json.GetBool(JsonKey.end_set_purchased_flag, false);
        // Built after EndSetPrice is read and from the purchase price, not the regular price: a
        // price of 300 gives END SET 300コイン, and an absent price gives END SET 0コイン.
        dto.EndSetButtonLabel = new VFMessage("END SET " + dto.EndSetPrice + "コイン");
        dto.EndSetName = json.GetString(JsonKey.end_set_name, string.Empty);
        dto.BadEndStoryId = json.GetInt(JsonKey.bad_end_story_id, 0);
        dto.HasUnreadEnd = json.GetBool(JsonKey.has_unread_end_flag, false);
        dto.IsEndInfoEnabled = json.GetBool(JsonKey.end_info_enable_flag, false);

        // エピローグ
        List<StoryMapDoubtEndDto> endDtoList = new List<StoryMapDoubtEndDto>();
        // Epilogues are kept in SortedKeys order; each entry becomes one StoryMapDoubtEndDto with
        // its own purchase button.
        VFJsonDictionary epilogueJson = json.GetJsonDic(JsonKey.epilogue);
        foreach (string key in epilogueJson.SortedKeys)
        {
            endDtoList.Add(CreateMapDoubtEndDto(epilogueJson.GetJsonDic(key)));
        }
        dto.EndDtoList = endDtoList;

        return dto;
    }

    /// <summary>
    /// Formats a score field as a message. The integer read uses -1 as its fallback, and any field
    /// whose integer read yields -1, including a real -1, is re-read with GetString. Otherwise
    /// isBold chooses between the bold and plain StringUtil number formatters; for example 1200
    /// with isBold true goes through GetBoldAndFormatNumberMessage.
    /// </summary>
    private IVFMessage CreateScoreMessage(VFJsonDictionary json, JsonKey key, bool isBold)
    {
        int intValue = json.GetInt(key, -1);
        if (intValue == -1)
        {
            return new VFMessage(json.GetString(key, string.Empty));
        }
        else if (isBold)
        {
            return StringUtil.GetBoldAndFormatNumberMessage(intValue);
        }
        else
        {
            return StringUtil.GetFormatNumberMessage(intValue);
        }
    }

    /// <summary>
    /// Maps one epilogue dictionary to a dto and picks its purchase button art and label from the
    /// epilogue type.
    /// </summary>
    private StoryMapDoubtEndDto CreateMapDoubtEndDto(VFJsonDictionary json)
    {
        var dto = new StoryMapDoubtEndDto();
        dto.EpilogueRateId = json.GetInt(JsonKey.epilogue_rate_id, 0);
        // The raw integer is cast without a range check, so a number outside EpilogueType falls
        // through the switch below and leaves Button and ButtonLabel unset.
        dto.EpilogueType = (EpilogueType)json.GetInt(JsonKey.epilogue_type, 0);
        dto.StoryId = json.GetInt(JsonKey.epilogue_story_id, 0);
        dto.Summary = new DlTexture(json.GetString(JsonKey.summary_file_name, string.Empty));
        dto.IsAvailable = json.GetBool(JsonKey.available_flag, false);
        dto.IsPurchased = json.GetBool(JsonKey.purchased_flag, false);
        dto.Price = json.GetInt(JsonKey.price, 0);
        dto.EndName = json.GetString(JsonKey.end_name, string.Empty);

        switch (dto.EpilogueType)
        {
            case EpilogueType.TrueEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonTrueEnd;
                // An unpurchased end shows a price label, so a price of 500 gives TRUE END 500コイン;
                // once purchased the label becomes TRUE ENDを読む. The other three cases follow the
                // same pattern.
                dto.ButtonLabel = (!dto.IsPurchased) ? 
                    new VFMessage("TRUE END " + dto.Price + "コイン") : 
                    new VFMessage("TRUE ENDを読む");
                break;
            case EpilogueType.SecretEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonSecretEnd;
                dto.ButtonLabel = (!dto.IsPurchased) ? 
                    new VFMessage("SECRET END " + dto.Price + "コイン") : 
                    new VFMessage("SECRET ENDを読む");
                break;
            case EpilogueType.LoveEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonLoveEnd;
                dto.ButtonLabel = (!dto.IsPurchased) ? 
                    new VFMessage("LOVE END " + dto.Price + "コイン") : 
                    new VFMessage("LOVE ENDを読む");
                break;
            case EpilogueType.DameoEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonDameoEnd;
                dto.ButtonLabel = (!dto.IsPurchased) ? 
                    new VFMessage("DAMEO END " + dto.Price + "コイン") : 
                    new VFMessage("DAMEO ENDを読む");
                break;
        }

        return dto;
    }

    /// <summary>
    /// Marker entry with no episode data, recognised only by IsClearAnimation being true.
    /// </summary>
    private StoryMapDoubtDto CreateClearAnimationDto()
    {
        var dto = new StoryMapDoubtDto();
        dto.IsClearAnimation = true;
        return dto;
    }
}
