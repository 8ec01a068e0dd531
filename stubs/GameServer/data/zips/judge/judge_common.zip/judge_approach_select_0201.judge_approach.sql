-- Judge approach selection master (the judge story start's judge_story_selection_episode_script_file_name): four approaches and the last, fixed "back" choice.
CREATE TABLE `m_judge_approach_selection` (`background_image_file_name` TEXT, `theme_image_file_name` TEXT, `chara_lineup_image_file_name` TEXT, `del_flag` INTEGER);
INSERT INTO `m_judge_approach_selection` VALUES ('judge_approach_bg_0201.png', 'judge_approach_theme_0201.png', 'judge_approach_lineup_0201.png', 0);
CREATE TABLE `m_judge_approach_selection_choice` (`m_judge_approach_selection_choice_id` INTEGER, `choice_button_file_name` TEXT, `chara_standing_pose_file_name` TEXT, `chara_name_file_name` TEXT, `chara_color_code` TEXT, `sort_number` INTEGER, `del_flag` INTEGER);
INSERT INTO `m_judge_approach_selection_choice` VALUES (1, 'button_judge_approach_choice_a.png', 'judge_approach_chara_01.png', 'judge_approach_name_01.png', 'FF6699', 1, 0);
INSERT INTO `m_judge_approach_selection_choice` VALUES (2, 'button_judge_approach_choice_b.png', 'judge_approach_chara_02.png', 'judge_approach_name_02.png', '6699FF', 2, 0);
INSERT INTO `m_judge_approach_selection_choice` VALUES (3, 'button_judge_approach_choice_c.png', 'judge_approach_chara_03.png', 'judge_approach_name_03.png', '66CC66', 3, 0);
INSERT INTO `m_judge_approach_selection_choice` VALUES (4, 'button_judge_approach_choice_d.png', 'judge_approach_chara_04.png', 'judge_approach_name_04.png', 'FFCC33', 4, 0);
INSERT INTO `m_judge_approach_selection_choice` VALUES (5, 'button_approach_off.png', '', '', '', 5, 0);
